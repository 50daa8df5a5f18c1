/*
 * Runs a summoner card's skill. Init records the skill type and speed on the card's
 * SoldierParmManager and plays "attack". On completion, a sound is chosen by type and a summon is
 * dispatched. Types 1 and 2 send a summon straight along the card's column to the first live enemy
 * found from row 3 down. Type 3 sends an eagle, rotated toward a random enemy. Each summon is a
 * pooled effect with its own SoldierParmManager carrying the damage cells, the verify id and the
 * owning card. iTween moves it linearly for distance divided by skillSpeed, and its callback deals
 * the damage. A ClearSoldier coroutine with the same delay removes the card, resets its grid
 * colour and refills the board.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

//召唤师
public class effect7 : MonoBehaviour
{
    public static effect7 s_Instance;
    /// <summary>
    /// Prefix for the per-type summon keys; "Summon_00" plus the type gives "Summon_001" to
    /// "Summon_003".
    /// </summary>
    private string soundUrl = "Summon_00";
    void Awake()
    {
        s_Instance = this;
    }

    /// <summary>
    /// 召唤出召唤兽
    /// </summary>
    /// <param name="soldier">我们橙色的人物自己</param>
    /// <param name="type">召唤兽种类</param>
    public void Init(SoldierItemModel soldier, int type)
    {
        int _skillType = type;
        GameObject playerBall = soldier.m_Model;
        // Returns without attacking when the card has no model.
        if (playerBall == null || soldier == null)
        {
            return;
        }
        SoldierParmManager soldierParmManager = playerBall.GetComponent<SoldierParmManager>();
        if (soldierParmManager == null)
        {
            // AddComponent returns the new component, so it is used directly.
            soldierParmManager = playerBall.AddComponent<SoldierParmManager>();
        }

        soldierParmManager.modelItem = soldier;
        soldierParmManager.skillType = _skillType;
        // speed is copied from the card's info; bearAttack and eagleAttack set their own speed on
        // the summon's component from skillSpeed.
        soldierParmManager.speed = soldier.GetsoldierItemInfoVo.speed;
        //原地动作
        soldier.animation2D.AddEventListener(Soldier2D.SoldierComplete, effect7Handler);
        soldier.animation2D.Play("attack");
    }


    private void effect7Handler(object obj, ClientEventArgs ca)
    {
        int skillType = 0;
        Soldier2D abcSoldier = obj as Soldier2D;
        abcSoldier.RemoveEventListener(Soldier2D.SoldierComplete, effect7Handler);
        // The animation child's parent is the card model that holds the SoldierParmManager written
        // in Init.
        GameObject soldierModel = abcSoldier.gameObject.transform.parent.gameObject;
        SoldierParmManager soldierParmManager = soldierModel.GetComponent<SoldierParmManager>();
        SoldierItemModel soldierItemModel = soldierParmManager.modelItem as SoldierItemModel;
        skillType = soldierParmManager.skillType;

        // The sound key is the prefix plus the type; type 2 gives "Summon_002", the same key that
        // is passed to bearAttack below.
        FightSoundManager.Instance.PlaySound(XMLManager._self.HitEffectXmlClass.GetText(soundUrl + skillType).sound, 0);
        // For any skillType other than 1, 2 or 3, only the sound plays and no summon or card
        // removal starts.
        switch (skillType)
        {
            case 1:
                bearAttack(soldierItemModel, 1, "Summon_001");
                break;
            case 2:
                bearAttack(soldierItemModel, 2, "Summon_002");
                break;
            case 3:
                eagleAttack(soldierItemModel, 3, "Summon_003");
                break;
        }
    }
    //熊 精灵
    private void bearAttack(SoldierItemModel soldier, int type, string urlStr)
    {
        List<EnemyItemModel> enemyArr = new List<EnemyItemModel>();
        EnemyItemModel enemyItemModel = null;
        Vector3 startPoint = soldier.m_Model.transform.position;
        int hitFps = XMLManager._self.HitEffectXmlClass.GetText(urlStr).hitFps;
        // The summon prefab path is the fightSkill folder plus the key, and hitFps comes from that
        // key's table entry.
        GameObject bearModel = CreateEffect.s_Instance.createEffect(1, startPoint, "AssetBundle/FightSoldier/fightSkill/" + urlStr, DDPLogic.s_Instance.gameObject, hitFps, "skill");
        SoldierParmManager soldierParmManager = soldier.m_Model.GetComponent<SoldierParmManager>();
        //得到怪兽)
        enemyArr = this.getAimObj(soldier._col);

        Vector3 pointC;
        SoldierParmManager soldierManager = bearModel.GetComponent<SoldierParmManager>();
        if (soldierManager == null)
        {
            soldierManager = bearModel.AddComponent<SoldierParmManager>();
        }
        // With no enemy in the column, the summon flies to the card's x and z at
        // EnemyItemManager's height and is only pooled on arrival.
        if (enemyArr.Count == 0)
        {
            pointC = new Vector3(soldier.m_Model.transform.position.x, EnemyItemManager.m_Instence.gameObject.transform.position.y, soldier.m_Model.transform.position.z);
            soldierManager.AttackEnemy = false;
        }
        else
        {
            enemyItemModel = enemyArr[0];
            // The key uses the enemy's row with the card's column; when BossPointList has an entry
            // for it, that point replaces the enemy's own position as the destination.
            string pointStr = enemyItemModel._row + "_" + soldier._col;
            //把攻打指定怪兽的点传过去
            if (EnemyItemManager.m_Instence._attackSceneView.BossPointList.ContainsKey(pointStr))
            {
                pointC = EnemyItemManager.m_Instence._attackSceneView.BossPointList[pointStr];
            }
            else
            {
                pointC = enemyItemModel.m_Model.transform.position;
            }
            //伤害点
            string rangeStr = XMLManager._self.HitEffectXmlClass.GetText(urlStr).Range;
            // Damage cells are the enemy's cell plus the Range offsets for this summon's key.
            soldierManager.listPoint = this.getAttackPoint(enemyItemModel._row, enemyItemModel._col, rangeStr);
            soldierManager.AttackEnemy = true;
        }
        //妖精飞行速度
        soldierManager.speed = XMLManager._self.HitEffectXmlClass.GetText(urlStr).skillSpeed;
        // skillType is copied from the card's component; onMoveAim7 uses it to pick the arrival
        // sound.
        soldierManager.skillType = soldierParmManager.skillType;
        soldierManager.mVerifyId = soldier.mVerifyId.ToString();
        soldierManager.modelItem = soldier;
        soldierManager.model = bearModel;
        // Flight time is distance divided by skillSpeed; for example, 8 units at speed 4 is 2
        // seconds.
        float h = Vector3.Distance(bearModel.transform.position, pointC) / soldierManager.speed;
        //卡片消失
        StartCoroutine(ClearSoldier(soldier, h));
        // iTween calls onMoveAim7 by name on this.gameObject, passing the summon object as its
        // argument.
        iTween.MoveTo(bearModel, iTween.Hash("time", h, "position", pointC,
              "oncomplete", "onMoveAim7", "oncompletetarget", this.gameObject, "oncompleteparams", bearModel, "easeType", iTween.EaseType.linear));
    }
    private void onMoveAim7(GameObject bearModel)
    {
        SoldierParmManager soldierParmManager = bearModel.GetComponent<SoldierParmManager>();
        SoldierItemModel soldierItemModel = soldierParmManager.modelItem as SoldierItemModel;
        GameObject bearModel1 = soldierParmManager.model;
        List<string> listPonit = soldierParmManager.listPoint;

        // The summon must have a child named "son" with a Soldier2D. BearAttackHandler takes that
        // child's parent, which is the summon itself, to reach its SoldierParmManager.
        GameObject bearSKill = bearModel.transform.FindChild("son").gameObject;
        Soldier2D bearSkillAnimation = bearSKill.GetComponent<Soldier2D>();
        FightSoundManager.Instance.PlaySound(XMLManager._self.HitEffectXmlClass.GetText(soundUrl + soldierParmManager.skillType).sound1, 0);
        //是否伤害
        if (soldierParmManager.AttackEnemy)
        {
            bearSkillAnimation.AddEventListener(Soldier2D.SoldierComplete, BearAttackHandler);
            bearSkillAnimation.Play("attack");
        }
        else
        {
            // Without a target, the summon is pooled at once with no animation or damage.
            ClearModel(bearModel1);
        }
    }




    private void BearAttackHandler(object obj, ClientEventArgs ca)
    {
        Soldier2D abcSoldier = obj as Soldier2D;
        abcSoldier.RemoveEventListener(Soldier2D.SoldierComplete, BearAttackHandler);
        GameObject soldierModel = abcSoldier.gameObject.transform.parent.gameObject;
        SoldierParmManager soldierParmManager = soldierModel.GetComponent<SoldierParmManager>();
        SoldierItemModel modelItem = soldierParmManager.modelItem as SoldierItemModel;
        List<string> listpoint = soldierParmManager.listPoint;
        string mVerifyId = soldierParmManager.mVerifyId;
        string verifyBuf = modelItem.soldierPro.GetVerifyBufInfo();

        // The summon is pooled first; the owner, cell list and verify id were already read into
        // locals.
        ClearModel(soldierModel);

        // Cells with no enemy, or with an enemy that is not moving or has no model, are skipped;
        // every other enemy in the list plays Jump before damage is applied.
        for (int i = 0; i < listpoint.Count; i++)
        {
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(listpoint[i]))
            {
                continue;
            }
            EnemyItemModel enemyMode = EnemyItemManager.m_Instence._enemyObj[listpoint[i]];
            if (!enemyMode.statusMove || enemyMode.m_Model == null)
            {
                continue;
            }
            enemyMode.Jump();
        }
        //加成后的攻击力和防御系数
        Dictionary<string, float> DicaddAttack = DDPLogic.s_Instance.changeAdditionAttack(modelItem.soldierPro.addAttack,
                                                                                                      modelItem.soldierPro.DicaddAttackPra,
                                                                                                      SoldierEffectHpManager.s_Instance.getSoldierAttack(modelItem.GetsoldierItemInfoVo.type, modelItem.GetsoldierItemInfoVo.attack));
        // Damage goes to every cell in listpoint using the owning card's attack, defence
        // multiplier and bonus values.
        SoldierEffectHpManager.s_Instance.HurtSoloderHpMuls(mVerifyId, verifyBuf, listpoint, modelItem.GetsoldierItemInfoVo.attack, modelItem.GetsoldierItemInfoVo.defmul, DicaddAttack, modelItem.soldierPro.adddefense, modelItem.GetsoldierItemInfoVo.pausetime);

    }



    /// <summary>
    /// 老鹰
    /// </summary>
    private void eagleAttack(SoldierItemModel soldier, int type, string urlStr)
    {
        EnemyItemModel enemyItemMode;
        Vector3 startPoint = soldier.m_Model.transform.position;
        //源特效 创建特效
        int hitFps = XMLManager._self.HitEffectXmlClass.GetText(urlStr).hitFps;
        // The eagle is created before a target is known, so the no-target branch below has to pool
        // it.
        GameObject eagleModel1 = CreateEffect.s_Instance.createEffect(1, startPoint, "AssetBundle/FightSoldier/fightSkill/" + urlStr, DDPLogic.s_Instance.gameObject, hitFps, "skill");


        // With no live target, the card is cleared after 0.1 s and the eagle is pooled straight
        // away.
        enemyItemMode = EnemyItemManager.m_Instence.randomAimPoint();
        if (enemyItemMode == null || enemyItemMode.m_Model == null)
        {
            StartCoroutine(ClearSoldier(soldier, 0.1f));
            ClearModel(eagleModel1);
            return;
        }
        SoldierParmManager soldierParmManager = soldier.m_Model.GetComponent<SoldierParmManager>();

        Vector3 enemyP = enemyItemMode.m_Model.transform.position;
        SoldierParmManager eagleManager = eagleModel1.GetComponent<SoldierParmManager>();
        if (eagleManager == null)
        {
            eagleManager = eagleModel1.AddComponent<SoldierParmManager>();
        }
        //老鹰飞行速度
        eagleManager.speed = XMLManager._self.HitEffectXmlClass.GetText(urlStr).skillSpeed;
        eagleManager.skillType = soldierParmManager.skillType;
        eagleManager.mVerifyId = soldier.mVerifyId.ToString();
        // a and b form the vector from the enemy's m_position to the eagle. For example, an eagle
        // straight above the enemy gives a = 0 and b > 0, an angle of 90°, and a z rotation of
        // 180°.
        float a = eagleModel1.transform.position.x - enemyItemMode.m_position.x;
        float b = eagleModel1.transform.position.y - enemyItemMode.m_position.y;
        float roate = Mathf.Atan2(b, a);
        eagleModel1.transform.localEulerAngles = new Vector3(0, 0, roate * Mathf.Rad2Deg + 90);


        string str = XMLManager._self.HitEffectXmlClass.GetText(urlStr).Range;
        // Damage cells are the enemy's cell plus the Range offsets for "Summon_003".
        eagleManager.listPoint = this.getAttackPoint(enemyItemMode._row, enemyItemMode._col, str);
        eagleManager.modelItem = soldier;
        eagleManager.model = eagleModel1;
        // The flight goes to the enemy's transform position, which is captured above before the
        // tween starts.
        float h = Vector3.Distance(eagleModel1.transform.position, enemyP) / eagleManager.speed;
        //卡片消失
        StartCoroutine(ClearSoldier(soldier, h));
        // iTween calls onMoveAim8 by name with the eagle object once the flight ends.
        iTween.MoveTo(eagleModel1, iTween.Hash("time", h, "position", enemyP,
              "oncomplete", "onMoveAim8", "oncompletetarget", this.gameObject, "oncompleteparams", eagleModel1, "easeType", iTween.EaseType.linear));
    }




    private void onMoveAim8(GameObject eagleModel)
    {
        SoldierParmManager soldierParmManager = eagleModel.GetComponent<SoldierParmManager>();
        SoldierItemModel soldierItemModel = soldierParmManager.modelItem as SoldierItemModel;
        FightSoundManager.Instance.PlaySound(XMLManager._self.HitEffectXmlClass.GetText(soundUrl + soldierParmManager.skillType).sound1, 0);
        GameObject eagleModel1 = soldierParmManager.model;
        List<string> listPonit = soldierParmManager.listPoint;
        // The eagle is pooled before the damage call, which uses only values held in its component
        // and the owning card.
        ClearModel(eagleModel);
        //老鹰大炮的伤害
        //加成后的攻击力和防御系数
        Dictionary<string, float> DicaddAttack = DDPLogic.s_Instance.changeAdditionAttack(soldierItemModel.soldierPro.addAttack,
                                                                                                      soldierItemModel.soldierPro.DicaddAttackPra,
                                                                                                      SoldierEffectHpManager.s_Instance.getSoldierAttack(soldierItemModel.GetsoldierItemInfoVo.type, soldierItemModel.GetsoldierItemInfoVo.attack));
        SoldierEffectHpManager.s_Instance.HurtSoloderHpMuls(soldierParmManager.mVerifyId, soldierItemModel.soldierPro.GetVerifyBufInfo(), listPonit, soldierItemModel.GetsoldierItemInfoVo.attack, soldierItemModel.GetsoldierItemInfoVo.defmul, DicaddAttack, soldierItemModel.soldierPro.adddefense, soldierItemModel.GetsoldierItemInfoVo.pausetime);
    }
    //得到被点中的所有怪兽
    public List<EnemyItemModel> getAimObj(int col)
    {
        List<EnemyItemModel> enemyArr = new List<EnemyItemModel>();
        {
            // Checks rows 0 to 3 of the column and keeps enemies that are moving and have an
            // active model.
            for (int i = 0; i < 4; i++)
            {
                string dataPoint = i + "_" + col;

                if (EnemyItemManager.m_Instence._enemyObj.ContainsKey(dataPoint))
                {
                    EnemyItemModel enemyItem = EnemyItemManager.m_Instence._enemyObj[i + "_" + col];
                    if (enemyItem.statusMove && enemyItem.m_Model != null && enemyItem.m_Model.activeSelf)
                    {
                        enemyArr.Add(enemyItem);
                    }
                }
            }
        }

        // The reverse puts the highest row first, which bearAttack relies on when it takes element
        // 0.
        enemyArr.Reverse();
        return enemyArr;
    }

    public List<string> getAttackPoint(int r, int c, string listStr)
    {
        List<string> listRow = new List<string>();
        listRow.Add(r + "_" + c);

        // An empty Range string returns just the centre cell.
        if (listStr == string.Empty)
        {
            return listRow;
        }
        //取得点
        string[] strParArr = listStr.Split(',');
        int num = strParArr.Length;
        //得到要加层的伤害值
        int aimRow = 0;
        int aimlCol = 0;
        string pointStr = string.Empty;
        // Each "row_col" offset is added to r and c with no range check; r = 1, c = 2 and
        // "0_1,1_0" give ["1_2","1_3","2_2"].
        for (int i = 0; i < num; i++)
        {
            string[] rowAndcow = strParArr[i].Split('_');
            aimRow = r + int.Parse(rowAndcow[0]);
            aimlCol = c + int.Parse(rowAndcow[1]);
            pointStr = aimRow + "_" + aimlCol;
            listRow.Add(pointStr);

        }
        return listRow;
    }

    //卡牌消失
    IEnumerator ClearSoldier(SoldierItemModel _playerBall, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (_playerBall.m_Model != null && _playerBall.m_Model.activeSelf)
        {
            AttackEffect.m_This.awayEffect("Effect_Die", _playerBall.soldierPar, _playerBall.m_Model, 2);
        }
        // The card's colour and its grid cell in DDPLogic.objArray are both reset to 0 before the
        // card is destroyed and fillMap runs.
        _playerBall.ballColor = 0;
        DDPLogic.s_Instance.objArray[_playerBall._row][_playerBall._col]._ballColor = 0;
        _playerBall.DestroyGameObject();
        DDPLogic.s_Instance.fillMap();
    }
    /// <summary>
    /// Returns the object to ObjectPool for reuse.
    /// </summary>
    void ClearModel(GameObject m_Model)
    {
        ObjectPool.Instance.AddPool(m_Model);
    }













    void OnDestroy()
    {
        s_Instance = null;
    }
}
