/*
 * Runs the melee strikes of the lead soldier a FighterCol attaches it to, then restarts the
 * column's movement. attackObject raises the soldier, reverses the shared target list and calls
 * attacskLine. attacskLine builds one step for the first target found at its cell, using dieEnemys
 * to predict how many combo hits are needed and whether the soldier or the target runs out first.
 * StartAtt plays the attack animation and subscribes SoldierAttackHandler, which applies real
 * damage to every enemy in the hit range on each completion and replays until the counted hits are
 * spent. Every exit path ends by creating a new FighterCol with a row and the remaining soldiers,
 * which moves the column on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 接近战的攻击逻辑
/// </summary>
public class FighterLogic : MonoBehaviour
{

    private SoldierItemModel _playball;
    private EnemyItemModel _enemyItemModel;
    private int _speed = 20;
    private int soldierAlive;
    private List<BaseItemModel> _arrObj = new List<BaseItemModel>();
    private Dictionary<string, object> _stepObj = new Dictionary<string, object>();
    /// <summary>
    /// Attack steps built by attacskLine, each a dictionary with the keys attObj, arrListObj,
    /// attCount, heroID, die and mine. Only the entry at _step is read.
    /// </summary>
    private List<Dictionary<string, object>> _stepArr = new List<Dictionary<string, object>>();
    /// <summary>
    /// Never changed after the constructor, so step 0 is the only one used.
    /// </summary>
    private int _step;
    private int valueHp;
    private FighterCol _fighterCol;
    private int soldierDie = 1;
    /// <summary>
    /// The column's soldier list, the same list object FighterCol passed in. Soldiers removed here
    /// are gone from that column too, and the list is handed to each new FighterCol.
    /// </summary>
    private List<BaseItemModel> _soldierArr = new List<BaseItemModel>();
    public FighterLogic()
    {
        _step = 0;
    }

    /// <summary>
    /// 攻击交换排序输出
    /// </summary>
    /// <param name="playball">标记，行、列</param>
    /// <param name="arrObj">可以被攻击的物体</param>
    public void attackObject(SoldierItemModel playball, List<BaseItemModel> arr, List<BaseItemModel> arrObj)
    {
        _playball = playball;
        // Lifts the soldier 30 units and moves z by 1. If z is then -10 or more, it is pushed 10
        // further back: z 0 becomes 1, then -9, while z -20 becomes -19 and stays.
        playball.m_Model.transform.position += new Vector3(0, 30, 1);

        float _soldierZ = _playball.m_Model.transform.position.z;
       
        if (_soldierZ >= -10)
        {
            _playball.m_Model.transform.position += new Vector3(0, 0, -10);
        }
        playball.setDepth(0);
        _soldierArr = arr;
        _arrObj = arrObj;

        // Reverses the caller's list in place, putting the highest-row enemy, which is Init's
        // target, first.
        _arrObj.Reverse();
        attacskLine();
    }
    /// <summary>
    /// 攻击队列
    /// </summary>
    private void attacskLine()
    {
        _stepArr.Clear();
        Dictionary<string, object> dirArr = new Dictionary<string, object>();
        List<EnemyItemModel> arr = new List<EnemyItemModel>();
        List<EnemyItemModel> arrDie = new List<EnemyItemModel>();
        // Every path through the body returns or skips, so only the first target with an enemy at
        // its cell becomes a step.
        for (int i = 0; i < _arrObj.Count; i++)
        {
            _enemyItemModel = _arrObj[i] as EnemyItemModel;
            SoldierItemInfoVo _soldierItemInfoVo = _playball.GetsoldierItemInfoVo;
            // combo is read before the subtraction below, so the count == combo test compares
            // against the value before this step.
            int combo = _soldierItemInfoVo.combo;
            // Both checks destroy the soldier and restart the column with a new FighterCol when
            // they fail.
            if (!DetectionSoldier())
            {
                return;
            }
            if (!DetectionEnemy())
            {
                return;
            }
            // Range is the hit-area offset list for the soldier's freeType. See AddAttackObj.
            string str1 = XMLManager._self.HitEffectXmlClass.GetText(_playball.GetsoldierItemInfoVo.freeType).Range;
            arr = AddAttackObj(str1, _enemyItemModel._row, _enemyItemModel._col);
            if (arr == null)
            {
                continue;
            }
            dirArr["attObj"] = arr[0];
            dirArr["arrListObj"] = arr;
            // This damage only predicts the hit count. The HP actually taken is recomputed per hit
            // in SoldierAttackHandler with the extra attack bonuses.
            valueHp = BattleValue.Instence.soldierAttack(_playball.GetsoldierItemInfoVo.attack, _enemyItemModel.enemyItemvo.defense, _playball.GetsoldierItemInfoVo.defmul, _playball.soldierPro.addAttack, _enemyItemModel.enemyPro.adddefense);
            int count = dieEnemys(arr, valueHp, combo);
            _soldierItemInfoVo.combo -= count;
            dirArr["attCount"] = count;
            dirArr["heroID"] = _soldierItemInfoVo.heroID;
            // Using all combo hits marks the soldier (mine) for removal after the strikes. Fewer
            // hits means the target should fall first, and the empty arrDie list serves only as
            // the die marker. For example, combo 3 with HP 100 and damage 40 needs 3 hits, so mine
            // is set; damage 60 needs 2, so die is set.
            if (count == combo)
            {
                dirArr["die"] = null; dirArr["mine"] = _playball;
                _stepArr.Add(dirArr);
                StartAtt();
            }
            else
            {
                dirArr["die"] = arrDie;
                dirArr["mine"] = null;
                _stepArr.Add(dirArr);
                StartAtt();
            }
            return;
        }
    }
    /// <summary>
    /// 开始攻击
    /// </summary>
    private void StartAtt()
    {
        if (_stepArr.Count > 0)
        {
            Dictionary<string, object> dirArr = _stepArr[_step];
            EnemyItemModel enemyModel = dirArr["attObj"] as EnemyItemModel;
            // A vanished target ends the attack at once: a new FighterCol at the target's row
            // takes the same soldiers, and this soldier is not removed.
            if (enemyModel.m_Model != null && enemyModel.statusMove && enemyModel.m_Model.activeSelf)
            {
                _playball.animation2D.Play("attack");
                int attCount = (int)dirArr["attCount"];
                // The play started here uses one hit. attCount 3 gives three plays and three
                // damage rounds: one play started here, two from the handler, and the third
                // handler call finishes the attack.
                attCount--;
                dirArr["attCount"] = attCount;
                _playball.m_Model.transform.localPosition += new Vector3(0, 0, -2);
                // The handler runs on each SoldierComplete event and is removed only once the hits
                // run out.
                _playball.animation2D.AddEventListener(Soldier2D.SoldierComplete, new EventHandler<ClientEventArgs>(SoldierAttackHandler));

            }
            else
            {
                FighterCol fighterCol = new FighterCol();
                fighterCol.row = enemyModel._row;
                fighterCol.fightCol = _soldierArr;
            }
        }
        else
        {
            Debug.LogError("我不动了");
        }
    }

    private void SoldierAttackHandler(object obj, ClientEventArgs ca)
    {
        // Only this soldier's own animation completion is handled.
        if (_playball.animation2D == obj)
        {
            Dictionary<string, object> dirArr = _stepArr[_step];
            EnemyItemModel enemyModel = dirArr["attObj"] as EnemyItemModel;
            List<EnemyItemModel> arrdirArr = dirArr["arrListObj"] as List<EnemyItemModel>;

            string _str = string.Empty;

            // attCount is read before this round's damage and counts the plays still left after
            // the one that just ended.
            int attCount = (int)dirArr["attCount"];
            int _soldierHeroID = (int)dirArr["heroID"];


            // The hit sound plays once per round, not once per enemy hit.
            FightSoundManager.Instance.PlaySound(XMLManager._self.HitEffectXmlClass.GetText(_playball.GetsoldierItemInfoVo.freeType).sound1, 0);

            for (int i = 0; i < arrdirArr.Count; i++)
            {
                EnemyItemModel _enemyItemModel = arrdirArr[i];
                _str = _enemyItemModel._row + "_" + _enemyItemModel._col;

                // Each enemy in the range, with arr[0] as the main target, must still be active
                // and registered under its row_col key to be hit.
                if (_enemyItemModel.m_Model != null && _enemyItemModel.statusMove && _enemyItemModel.m_Model.activeSelf && EnemyItemManager.m_Instence._enemyObj.ContainsKey(_str))
                {
                    if (_stepArr.Count <= 0)
                    {
                        Debug.LogError("_playball.GetsoldierItemInfoVo");
                        FighterCol _fighterColStepArr = new FighterCol();
                        _fighterColStepArr.row = this._enemyItemModel._row;
                        _fighterColStepArr.fightCol = _soldierArr;
                        return;
                    }
                    // Enemies with a dark shield take no damage and show no effects this round.
                    if (!_enemyItemModel.HasDarkShield())
                    {
                        showEnemyAttack(_enemyItemModel, _playball);

                        // The base attack comes from SoldierEffectHpManager for the soldier's
                        // type, and the bonus dictionary from changeAdditionAttack. Damage can
                        // therefore differ from the prediction made in attacskLine.
                        Dictionary<string, float> dicaddAttack = DDPLogic.s_Instance.changeAdditionAttack(this._playball.soldierPro.addAttack, this._playball.soldierPro.DicaddAttackPra, SoldierEffectHpManager.s_Instance.getSoldierAttack(_playball.GetsoldierItemInfoVo.type, _playball.GetsoldierItemInfoVo.attack));
                        int _backstr = BattleValue.Instence.soldierAttack(SoldierEffectHpManager.s_Instance.getSoldierAttack(_playball.GetsoldierItemInfoVo.type, _playball.GetsoldierItemInfoVo.attack), _enemyItemModel.enemyItemvo.defense, _playball.GetsoldierItemInfoVo.defmul, dicaddAttack, _enemyItemModel.enemyPro.adddefense);
                        _enemyItemModel.enemyItemvo.hp -= _backstr;
                        _enemyItemModel.HasDarkMi(_backstr, _playball.GetsoldierItemInfoVo.heroID);

                        if (this._playball.GetsoldierItemInfoVo.freeType == "Vampire_003")
                        {
                            // Healing is damage times SuckMul, raised to at least 1. For example,
                            // 30 damage with SuckMul 0.1 heals 3, while 5 damage gives 0.5, which
                            // is raised to 1.
                            float _mAddHp = _backstr * _playball.GetsoldierItemInfoVo.SuckMul;
                            if (_mAddHp < 1)
                            {
                                _mAddHp = 1;
                            }
                            if ((int)_mAddHp > 0)
                            {
                                VampireBloodData _bloodData = new VampireBloodData();
                                _bloodData.mVerifyId = this._playball.mVerifyId;
                                _bloodData.mAddString = "soldier";
                                _bloodData.mAddHp = (int)_mAddHp;
                                _bloodData.heroID = _soldierHeroID;
                                _bloodData.mStartPos = _playball.m_Model.transform.position;
                                SoldierEffectManager.s_Instance.DoVampireEffect(_bloodData);
                            }
                        }

                        if (_enemyItemModel.m_Model != null && _enemyItemModel.m_Model.activeSelf)
                        {
                            // The floating number and HP bars update only while the enemy's model
                            // is active. enemyType 2 also feeds the boss HP display.
                            _enemyItemModel.ShowFlyingNum(_backstr, _playball.GetsoldierItemInfoVo.pausetime);
                            if (_enemyItemModel.bars != null)
                            {
                                HpMpBarControl _hpMpBarControl = _enemyItemModel.bars.GetComponent<HpMpBarControl>();
                                _hpMpBarControl.m_HpBar.UpdateBarData(_enemyItemModel.enemyItemvo.hp);

                                if (_enemyItemModel.enemyItemvo.enemyType == 2)
                                {
                                    BossHPControl.Instance.ChangeNPC(_enemyItemModel.enemyItemvo.hp);
                                }
                            }

                        }
                        // A surviving enemy's HP triggers, as NpcChange fires them for the other hits.
                        if (_enemyItemModel.enemyItemvo.hp > 0)
                        {
                            EnemyItemManager.m_Instence.Hurt(_enemyItemModel);
                        }
                        // A killed enemy plays the death effect and is passed to changeEnemy with
                        // false. enemyType 2 also hides the top boss HP display.
                        if (_enemyItemModel.enemyItemvo.hp <= 0 && _enemyItemModel.m_Model != null && _enemyItemModel.m_Model.activeSelf && _enemyItemModel.statusMove)
                        {
                            EnemyEffect("", _enemyItemModel);
                            if (_enemyItemModel.enemyItemvo.enemyType == 2)
                            {
                                TopHpInfoManager.Instance.SetBossShow(false);
                            }
                            EnemyItemManager.m_Instence.changeEnemy(_enemyItemModel._row, _enemyItemModel._col, _enemyItemModel, false);
                        }
                    }
                }
            }
            // If plays remain, the animation replays and the count drops by one, while the
            // listener stays registered for the next completion.
            if (attCount > 0)
            {
                _playball.animation2D.Play("attack");
                attCount--;
                dirArr["attCount"] = attCount;
            }else
            {
                int _foughtRow = 0;
                _playball.animation2D.RemoveEventListener(Soldier2D.SoldierComplete, new EventHandler<ClientEventArgs>(SoldierAttackHandler));
                // A null die with mine set means the soldier's combo ran out, so it is destroyed
                // and the column resumes one row past the target.
                if ((dirArr["mine"] is SoldierItemModel) && !(dirArr["die"] is List<EnemyItemModel>))
                {//子弹打完 怪物活着
                    _foughtRow = enemyModel._row + 1;
                    SoldierEffect("", dirArr["mine"] as SoldierItemModel);
                    (dirArr["mine"] as SoldierItemModel).DestroyGameObject();
                    if (_soldierArr.Count > 0)
                    {
                        _soldierArr.Remove((dirArr["mine"] as SoldierItemModel));
                    }
                }
                else if ((dirArr["mine"] is SoldierItemModel) && dirArr["die"] is List<EnemyItemModel>)
                {//子弹打完 怪物死亡
                    // With both set, the soldier is still destroyed, but the column resumes at the
                    // target's row.
                    _foughtRow = enemyModel._row;
                    SoldierEffect("", dirArr["mine"] as SoldierItemModel);
                    (dirArr["mine"] as SoldierItemModel).DestroyGameObject();
                    if (_soldierArr.Count > 0)
                    {
                        _soldierArr.Remove((dirArr["mine"] as SoldierItemModel));
                    }
                }
                else if (!(dirArr["mine"] is SoldierItemModel) && dirArr["die"] is List<EnemyItemModel>)
                {//士兵活着 怪物死亡
                    // The soldier survives and the column resumes at the target's row. If neither
                    // pattern matches, _foughtRow stays 0.
                    _foughtRow = enemyModel._row;
                }


                // row must be set before fightCol, because the setter runs Init, which reads row.
                // The new instance's own list starts empty, so nothing is destroyed when
                // _soldierArr is stored.
                FighterCol fighterCol = new FighterCol();
                fighterCol.row = _foughtRow;
                fighterCol.fightCol = _soldierArr;
            }
        }
    }
    /// <summary>
    /// 怪物被攻击
    /// </summary>
    private void showEnemyAttack(EnemyItemModel gamePar, SoldierItemModel soldier)
    {
        // Plays the freeType hit effect on the enemy, passing hitFps from the same XML entry.
        // Without a model it does nothing.
        if (gamePar.m_Model != null)
        {
            int _effectFps1 = XMLManager.getInstance().HitEffectXmlClass.GetText(soldier.GetsoldierItemInfoVo.freeType).hitFps;
            AttackEffect.m_This.attackEffect(soldier.GetsoldierItemInfoVo.freeType,gamePar.enemyPar, gamePar, _effectFps1);
        }
    }
    /// <summary>
    /// 怪物死亡特效
    /// </summary>
    private void EnemyEffect(string url, EnemyItemModel gamePar)
    {
        if (gamePar.m_Model != null)
        {
            AttackEffect.m_This.awayEffect("Effect_Die", gamePar.enemyPar, gamePar.m_Model);
        }
    }

    /// <summary>
    /// 士兵死亡特效
    /// </summary>
    private void SoldierEffect(string url, SoldierItemModel gamePar)
    {
        if (gamePar.m_Model != null)
        {
            // Without a ShootArrowLogic instance, the soldier is destroyed at once instead of
            // playing the death effect.
            if (ShootArrowLogic.Instance != null)
            {
                AttackEffect.m_This.awayEffect("Effect_Die", gamePar.soldierPar, gamePar.m_Model, 2);
            }
            else
            {
                gamePar.DestroyGameObject();
            }
        }
    }
    /// <summary>
    /// 攻击多个怪物后，死的怪物集体返回
    /// </summary>
    /// <param name="arr"></param>
    /// <returns></returns>
    private List<EnemyItemModel> dieEnemy(List<EnemyItemModel> arr, int valueHp)
    {
        // Unlike dieEnemys, this subtracts valueHp from each enemy's real HP and returns those at
        // or below zero.
        List<EnemyItemModel> backValue = new List<EnemyItemModel>();
        int cnt = arr.Count;
        for (int i = 0; i < cnt; i++)
        {
            EnemyItemModel _enemyItemModel = arr[i];
            _enemyItemModel.enemyItemvo.hp -= valueHp;
            if (_enemyItemModel.enemyItemvo.hp <= 0)
            {
                backValue.Add(_enemyItemModel);
            }
        }
        return backValue;
    }

    /// <summary>
    /// 攻击多次怪物后，就返回
    /// </summary>
    /// <param name="arr"></param>
    /// <returns></returns>
    private int dieEnemys(List<EnemyItemModel> arr, int valueHp, int Count)
    {
        // Simulates up to Count hits of valueHp on a local copy of arr[0]'s HP and returns the
        // hits used, stopping at the hit that drops it to zero or below. For example, HP 100,
        // damage 40 and Count 5 return 3, and a target that survives every hit returns Count. arr
        // must be non-empty.
        List<EnemyItemModel> backValue = new List<EnemyItemModel>();
        int cnt = arr.Count;
        EnemyItemModel _enemyItemModel;
        int _hp = 0;
        int n = 0;
        _enemyItemModel = arr[0];
        _hp = _enemyItemModel.enemyItemvo.hp;
        for (int i = 0; i < Count; i++)
        {
            _hp -= valueHp;
            n++;
            if (_hp <= 0)
            {
                backValue.Add(_enemyItemModel);
                break;
            }
        }
        return n;
    }

    private bool DetectionSoldier()
    {
        // Fails when the soldier has no combo left or no active model. The soldier is then removed
        // and destroyed, and the column restarts one row past the current target.
        if (_playball.GetsoldierItemInfoVo.combo <= 0 || _playball.m_Model == null || !_playball.m_Model.activeSelf)
        {
            if (_soldierArr.Count > 0)
            {
                _soldierArr.Remove(_playball);
            }
            _playball.DestroyGameObject();
            FighterCol fighterCol = new FighterCol();
            fighterCol.row = _enemyItemModel._row + 1;
            fighterCol.fightCol = _soldierArr;
            return false;
        }
        return true;
    }

    private bool DetectionEnemy()
    {
        // Fails when the current target has no active model or is not moving. The soldier is still
        // removed and destroyed, and the column restarts at the target's row.
        if (_enemyItemModel.m_Model == null || !_enemyItemModel.statusMove || !_enemyItemModel.m_Model.activeSelf)
        {
            if (_soldierArr.Count > 0)
            {
                _soldierArr.Remove(_playball);
            }
            _playball.DestroyGameObject();
            FighterCol fighterCol = new FighterCol();
            fighterCol.row = _enemyItemModel._row;
            fighterCol.fightCol = _soldierArr;
            return false;
        }
        return true;
    }
    private List<EnemyItemModel> AddAttackObj(string str1, int row, int col)
    {
        // str1 lists comma-separated row_col offsets from the main cell: row 2, col 1 with
        // 1_0,-1_0 checks keys 3_1 and 1_1. The main target is added without an activity check,
        // and extra cells only when active. An empty str1 returns just the main target, and a
        // malformed offset makes int.Parse throw.
        List<EnemyItemModel> arr = new List<EnemyItemModel>();
        EnemyItemModel _enemyItemModel;
        string _str = row + "_" + col;
        if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(_str))
        { //如果范围攻击中找不到怪物直接跳过
            return null;
        }
        arr.Add(EnemyItemManager.m_Instence._enemyObj[_str]);
        if (str1 == string.Empty)
        {
            return arr;
        }
        int _row = 0;
        int _col = 0;
        string[] tempArr1 = str1.Split(',');
        for (int i = 0; i < tempArr1.Length; i++)
        {
            string[] temp = tempArr1[i].Split('_');
            _row = row + int.Parse(temp[0]);
            _col = col + int.Parse(temp[1]);
            string str = _row.ToString() + "_" + _col.ToString();
            if (EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                _enemyItemModel = EnemyItemManager.m_Instence._enemyObj[str];
                if (_enemyItemModel.m_Model != null && _enemyItemModel.statusMove && _enemyItemModel.m_Model.activeSelf)
                {
                    arr.Add(_enemyItemModel);
                }
            }
        }
        return arr;
    }

    private int setEnemyDie(List<EnemyItemModel> listEnemyItemModel)
    {
        // Kills every listed enemy that is still registered and active, and returns the row of the
        // last enemy found registered, or 0 if none is.
        List<EnemyItemModel> arr = listEnemyItemModel;
        EnemyItemModel _enemyItemModel;
        string _str = string.Empty;
        int _fightObjectRow = 0;
        for (int i = 0; i < listEnemyItemModel.Count; i++)
        {
            _enemyItemModel = listEnemyItemModel[i];
            _str = _enemyItemModel._row + "_" + _enemyItemModel._col;
            if (EnemyItemManager.m_Instence._enemyObj.ContainsKey(_str))
            {
                _fightObjectRow = _enemyItemModel._row;
                if (_enemyItemModel.m_Model != null && _enemyItemModel.m_Model.activeSelf && EnemyItemManager.m_Instence._enemyObj[_str].statusMove)
                {
                    EnemyEffect("", _enemyItemModel);
                    Debug.LogError("近战11111111111111");
                    EnemyItemManager.m_Instence.changeEnemy(_enemyItemModel._row, _enemyItemModel._col, _enemyItemModel, false);
                }
            }
        }
        return _fightObjectRow;
    }

    void OnDestroy()
    {
        _playball = null;
        _arrObj.Clear();
        _arrObj = null;
        _enemyItemModel = null;
        _stepObj.Clear();
        _stepObj = null;
        _stepArr.Clear();
        _stepArr = null;
        _soldierArr = null;
        _fighterCol = null;
    }
}
