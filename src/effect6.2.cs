/*
 * Runs a multi-hit soldier attack on one random enemy. Init stores the soldier, the target, the
 * target's cell key and position in a SoldierParmManager on the soldier model, then plays
 * "attack". A chain of SoldierComplete handlers follows. First a sound plays and the model is
 * hidden. After 0.1 s it reappears at the stored position and attacks again, and the next
 * completion spends one combo. From then on, each completion deals damage to the stored cell and
 * plays a hit effect until combo reaches zero, when the soldier is destroyed. The handlers find
 * SoldierParmManager on the parent of the object that raised the event, so the Soldier2D must sit
 * on a child of the model holding that component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class effect6 : MonoBehaviour
{
    public static effect6 s_Instance;

    void Awake()
    {
        s_Instance = this;
    }

    void Start()
    {
    }

    public void Init(SoldierItemModel soldier)
    {

        // Nothing happens when the soldier has no model.
        if (soldier.m_Model == null)
        {
            return;
        }
        GameObject playerBall = soldier.m_Model;
        //获取怪
        EnemyItemModel enemyModel = EnemyItemManager.m_Instence.randomAimPoint();

        // With no live target, the soldier is destroyed at once and an error is logged.
        if (enemyModel == null || enemyModel.m_Model == null)
        {
            soldier.DestroyGameObject();
            UnityEngine.Debug.LogError("对象没了");
            return;
        }

        SoldierParmManager soldierParmManager = playerBall.GetComponent<SoldierParmManager>();
        // The component may already exist on a reused model, so it is added only when missing and
        // fetched again afterwards.
        if (soldierParmManager == null)
        {
            playerBall.AddComponent<SoldierParmManager>();
        }
        soldierParmManager = playerBall.GetComponent<SoldierParmManager>();

        soldierParmManager.modelItem = soldier;
        soldierParmManager.enemyItem = enemyModel;
        // The list is cleared because a reused component can still hold cells from an earlier
        // attack.
        soldierParmManager.listPoint.Clear();
        soldierParmManager.listPoint.Add(enemyModel._row + "_" + enemyModel._col);
        // Vector3 is a value type, so this stores a copy of the target's position at this moment;
        // later steps use this copy.
        soldierParmManager.attackPoint = enemyModel.m_Model.transform.position;

        soldier.animation2D.AddEventListener(Soldier2D.SoldierComplete, DieAwayHandler);
        soldier.animation2D.Play("attack");

    }


    void DieAwayHandler(object obj, ClientEventArgs ca)
    {
        Soldier2D soldier = obj as Soldier2D;
        soldier.RemoveEventListener(Soldier2D.SoldierComplete, DieAwayHandler);
        // The event comes from the child Soldier2D; its parent carries the SoldierParmManager set
        // up in Init.
        GameObject soldierModel = soldier.gameObject.transform.parent.gameObject;
        SoldierParmManager soldierParmManager = soldierModel.GetComponent<SoldierParmManager>();
        SoldierItemModel soldierItemModel = soldierParmManager.modelItem as SoldierItemModel;
        EnemyItemModel enemyItemModel = soldierParmManager.enemyItem as EnemyItemModel;
        Vector3 point3 = soldierParmManager.attackPoint;

        FightSoundManager.Instance.PlaySound(XMLManager._self.HitEffectXmlClass.GetText(soldierItemModel.GetsoldierItemInfoVo.freeType).sound1, 0);
        // The model is hidden here and shown again by Path11Effect after 0.1 seconds.
        soldierModel.SetActive(false);
        //变怪兽
        StartCoroutine(Path11Effect(0.1f, soldierItemModel, point3));
    }

    IEnumerator Path11Effect(float time, SoldierItemModel soldierItemModel, Vector3 point3)
    {
        yield return new WaitForSeconds(time);
        soldierItemModel.m_Model.SetActive(true);
        ////设置位置
        soldierItemModel.m_Model.transform.position = point3 + new Vector3(0f, 0f, -5f);
        soldierItemModel.animation2D.AddEventListener(Soldier2D.SoldierComplete, onMoveAimSolider6);
        ////soldier大招
        soldierItemModel.animation2D.Play("attack");
    }

    //击中目标主角少女获得伤害值
    private void onMoveAimSolider6(object obj, ClientEventArgs ca)
    {
        Soldier2D soldier = obj as Soldier2D;
        soldier.RemoveEventListener(Soldier2D.SoldierComplete, onMoveAimSolider6);
        GameObject soldierModel = soldier.gameObject.transform.parent.gameObject;
        SoldierParmManager soldierParmManager = soldierModel.GetComponent<SoldierParmManager>();
        SoldierItemModel soldierItemModel = soldierParmManager.modelItem as SoldierItemModel;
        EnemyItemModel enemyItemModel = soldierParmManager.enemyItem as EnemyItemModel;
        // Combo is spent once here and once before every repeat in soldierEffect6Handler, so hits
        // equal combo when it starts at 1 or more. Starting at 3 gives 2 here, then 1 and 0 on the
        // repeats, and the third hit destroys the soldier.
        soldierItemModel.GetsoldierItemInfoVo.combo -= 1;
        // This listener stays attached across repeats and is removed only when the combo runs out.
        soldierItemModel.animation2D.AddEventListener(Soldier2D.SoldierComplete, soldierEffect6Handler);
        soldierItemModel.animation2D.Play("attack");
    }

    private void soldierEffect6Handler(object obj, ClientEventArgs ca)
    {
        List<string> listPoint;
        Soldier2D abcSoldier = obj as Soldier2D;
        GameObject soldierModel = abcSoldier.gameObject.transform.parent.gameObject;
        SoldierParmManager soldierParmManager = soldierModel.GetComponent<SoldierParmManager>();
        EnemyItemModel enemyItemModel = soldierParmManager.enemyItem as EnemyItemModel;
        SoldierItemModel soldierItemModel = soldierParmManager.modelItem as SoldierItemModel;
        listPoint = soldierParmManager.listPoint;

        //加成后的攻击力和防御系数
        Dictionary<string, float> DicaddAttack = DDPLogic.s_Instance.changeAdditionAttack(soldierItemModel.soldierPro.addAttack,
                                                                                                      soldierItemModel.soldierPro.DicaddAttackPra,
                                                                                                      SoldierEffectHpManager.s_Instance.getSoldierAttack(soldierItemModel.GetsoldierItemInfoVo.type, soldierItemModel.GetsoldierItemInfoVo.attack));
        //根据列表确定哪些要杀死
        SoldierEffectHpManager.s_Instance.HurtSoloderHpMuls(soldierItemModel.mVerifyId.ToString(), soldierItemModel.soldierPro.GetVerifyBufInfo(), listPoint, soldierItemModel.GetsoldierItemInfoVo.attack, soldierItemModel.GetsoldierItemInfoVo.defmul, DicaddAttack, soldierItemModel.soldierPro.adddefense,soldierItemModel.GetsoldierItemInfoVo.pausetime);

        string freeTypeStr = soldierItemModel.GetsoldierItemInfoVo.freeType;
        string effectStr = XMLManager._self.HitEffectXmlClass.GetText(freeTypeStr).effect;
        //播放特效
        AttackEffect.m_This.attackEffect(effectStr, enemyItemModel.enemyPar, enemyItemModel, 30);
        if (soldierItemModel.GetsoldierItemInfoVo.combo <= 0)
        {
            // The listener is removed before destruction so this handler does not run again for
            // this soldier.
            soldierItemModel.animation2D.RemoveEventListener(Soldier2D.SoldierComplete, soldierEffect6Handler);
            soldierItemModel.DestroyGameObject();
        }
        else
        {
            soldierItemModel.GetsoldierItemInfoVo.combo -= 1;
            soldierItemModel.animation2D.Play("attack");
        }

    }
    //以自己点为中心，前后两格
    List<string> getAttackPoint(int row, int col)
    {
        List<string> listRowPar = new List<string>();
        //自己点
        string centerData = row + "_" + col;
        //前面点
        string headData = row + "_" + (col - 1);
        //先把自己加入
        listRowPar.Add(centerData);
        listRowPar.Add(headData);
        return listRowPar;
    }
    //得到被点中的所有怪兽
    public List<BaseItemModel> getAimObj(int row, int col)
    {
        List<BaseItemModel> enemyArr = new List<BaseItemModel>();

        // Scans rows 0 up to row minus 1 in the given column and keeps enemies that are moving and
        // have an active model. For example, row 3 and column 2 check 0_2, 1_2 and 2_2.
        for (int i = 0; i < row; i++)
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
        // After the reverse, the enemy with the highest row comes first.
        enemyArr.Reverse();
        return enemyArr;
    }








    void OnDestroy()
    {
        s_Instance = null;
    }
}
