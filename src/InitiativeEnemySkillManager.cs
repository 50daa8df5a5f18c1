/*
 * Decides when enemies fire their initiative skills. Each enemy's InitiativeType lists trigger
 * codes (the constants below), and each code has its own comma-separated condition string in
 * enemyItemvo. freeQualification is the entry point: when the requested code appears in an enemy's
 * list, freeQualificationIs evaluates every trigger in that list. A passing trigger calls
 * InitiativeEnemySkill._Instance.attackEffect. Timed and cooldown triggers park the enemy in
 * CDEnemy and ListEnemy and start a coroutine that later calls freeQualification again, so
 * evaluation recurses and repeats. ClearInfo resets the shared counters, the one-shot flags and
 * the pending list.
 */
using System;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// 触发时机
/// </summary>
public class InitiativeEnemySkillManager : MonoBehaviour
{

    /// <summary>
    /// Trigger codes as they appear in InitiativeType; each one selects an InitiativeCondition
    /// string in freeQualificationIs.
    /// </summary>
    public const int enemyAttackTrigger = 1, enemyTimeTriggerStart = 2, enemyElseTriggerStart = 3, enemyHpTrigger = 4, enemyPlayerHpTrigger = 5, enemyHeroSkillTrigger = 6, enemyFiveSkillTrigger = 7, enemyBornSkillTrigger = 8, enemyHpSkillTrigger = 9, enemyTimeTriggerEnd = 100, enemyElseTriggerEnd = 101;

    /// <summary>
    /// Enemies with a pending timed trigger; a coroutine that wakes and no longer finds its enemy
    /// here does nothing.
    /// </summary>
    List<EnemyItemModel> ListEnemy = new List<EnemyItemModel>();
    Dictionary<int,EnemyItemModel> _timeBackPro = new Dictionary<int,EnemyItemModel>();
    string urlStr = "InitiativeCondition_s";
    /// <summary>
    /// Maps an enemy to a trigger code while a trigger is armed; while the entry exists, that enemy
    /// cannot arm the timed, companion, HP or player-HP triggers again.
    /// </summary>
    Dictionary<EnemyItemModel,int> CDEnemy = new Dictionary<EnemyItemModel, int>();
    /// <summary>
    /// One-shot latches shared by every enemy, not kept per enemy: once any enemy sets one, that
    /// trigger stays off for all enemies until ClearInfo.
    /// </summary>
    private bool Skill8Triggered = false;
    private bool Skill9Triggered = false;

    /// <summary>
    /// Counters read by the hero-skill and five-skill triggers; this class only resets them, to 0
    /// when such a trigger fires and in ClearInfo and OnDestroy.
    /// </summary>
    public int heroSkillCount = 0;
    public int soldierFiveCount = 0;

    bool enemyStateIs(EnemyItemModel enemy)
    {
        return enemy.CanReleaseSkill();
    }


    /// <summary>
    /// 主动释放技能节点
    /// </summary>
    /// <param name="type"></param>
    /// <param name="enemyItem"></param>
    public void freeQualification(int type, EnemyItemModel enemyItem,Dictionary<string,EnemyItemModel> Listenemy = null)
    {

        if (enemyItem == null && Listenemy == null)
            return;
        string str = string.Empty;

        string[] strs;
        EnemyItemModel enemy;
        if (enemyItem != null)
        {
            if (!enemyItem.statusMove || enemyItem.m_Model == null)
                return;
            str = enemyItem.enemyItemvo.InitiativeType;
            // InitiativeType must be a non-empty list of integers: an empty string splits into one
            // empty entry, which int.Parse rejects with a FormatException.
            strs = str.Split(',');
            if (strs.Length <= 0)
                return;
            for (int i = 0; i < strs.Length; i++)
            {
                // A match runs every trigger in the list, not just the matched one, and a code
                // listed twice runs them twice. Example: with InitiativeType "1,4" and type 4,
                // both the attack check and the HP check are evaluated.
                if (int.Parse(strs[i]) == type)
                {
                    freeQualificationIs(strs, enemyItem);
                }
            }
        }
        else if (Listenemy != null)
        {
     
            // The same matching is applied to each enemy in the dictionary; enemies that are not
            // moving or have no model are skipped.
            foreach (string key in Listenemy.Keys)
            {
                
                enemy = Listenemy[key];
                if (!enemy.statusMove || enemy.m_Model == null)
                    continue;
                str = enemy.enemyItemvo.InitiativeType;
                strs = str.Split(',');
                if (strs.Length <= 0)
                    return;
                for (int j = 0; j < strs.Length; j++)
                {
                    if (int.Parse(strs[j]) == type)
                    {
                        freeQualificationIs(strs, enemy);
                    }
                }
            }
        }
      
    }


    private void freeQualificationIs(string[] strArr, EnemyItemModel enemyItem)
    {

        int num = strArr.Length;
        int type = 0;
        string strIv = string.Empty;
        for (int i = 0; i < num; i++)
        {
            type = int.Parse(strArr[i]);
            switch (type)
            {
                case enemyAttackTrigger:
                    strIv = enemyItem.enemyItemvo.InitiativeCondition_1;
                    enemyAttackFun(strIv, enemyItem);
                    break;
                case enemyTimeTriggerStart:
                    strIv = enemyItem.enemyItemvo.InitiativeCondition_2;
                    enemyTimeFun(strIv, enemyItem);
                    break;
                case enemyElseTriggerStart:
                    strIv = enemyItem.enemyItemvo.InitiativeCondition_3;
                    enemyElseFun(strIv, enemyItem);
                    break;
                case enemyHpTrigger:
                    strIv = enemyItem.enemyItemvo.InitiativeCondition_4;
                    // An empty HP condition returns from the whole method, so codes listed after 4
                    // are not evaluated for this enemy.
                    if (strIv == string.Empty)
                        return;
                    enemyHpFun(strIv, enemyItem);
                    break;
                case enemyPlayerHpTrigger:
                    strIv = enemyItem.enemyItemvo.InitiativeCondition_5;
                    enemyPlayerFun(strIv, enemyItem);
                    break;
                case enemyHeroSkillTrigger:
                    strIv = enemyItem.enemyItemvo.InitiativeCondition_6;
                    enemyHeroSkillFun(strIv, enemyItem);
                    break;
                case enemyFiveSkillTrigger:
                    strIv = enemyItem.enemyItemvo.InitiativeCondition_7;
                    enemyFiveSkillFun(strIv, enemyItem);
                    break;
                case enemyTimeTriggerEnd:
                    strIv = enemyItem.enemyItemvo.InitiativeCondition_1;
                    enemyTimeEndFun(strIv, enemyItem);
                    break;
                case enemyElseTriggerEnd:
                    strIv = enemyItem.enemyItemvo.InitiativeCondition_1;
                    enemyElseEndFun(strIv, enemyItem);
                    break;
                case enemyBornSkillTrigger:
                    strIv = enemyItem.enemyItemvo.InitiativeCondition_8;
                    EnemyBornFun8(strIv, enemyItem);
                    break;
                case enemyHpSkillTrigger:
                    strIv = enemyItem.enemyItemvo.InitiativeCondition_9;
                    EnemyBornFun9(strIv, enemyItem);
                    break;
            }
            
        }
    }

    private void EnemyBornFun8(string str, EnemyItemModel enemyItem)
    {
        // Condition 8 uses only the probability at index 1. Random.value lies in [0, 1], so a
        // probability of 1 always fires and 0 fires only on an exact zero roll.
        if (Skill8Triggered) return;
        if (enemyItem == null)
            return;
        if (enemyItem.m_Model == null)
            return;
        if (!enemyItem.CanReleaseSkill())
            return;
        string[] strArr = str.Split(',');
        float pro = float.Parse(strArr[1], CultureInfo.InvariantCulture);
        float proV = UnityEngine.Random.value;
        if (pro >= proV)
        {
            Skill8Triggered = true;
            InitiativeEnemySkill._Instance.attackEffect(enemyItem);
        }
    }

    private void EnemyBornFun9(string str, EnemyItemModel enemyItem)
    {
        if (Skill9Triggered) return;
        if (enemyItem == null)
            return;
        if (enemyItem.m_Model == null)
            return;
        if (!enemyItem.CanReleaseSkill())
            return;
        string[] strArr = str.Split(',');
        float pro = float.Parse(strArr[2], CultureInfo.InvariantCulture);
        float proV = UnityEngine.Random.value;
        if (pro >= proV)
        {
            // Condition 9 is threshold then probability. A passing roll fires the skill every
            // time, but the latch is set only when hp/maxHp is below the threshold: with threshold
            // 0.3, a roll at 40/100 fires and can fire again, while a roll at 25/100 fires and
            // stops further type-9 triggers.
            if ((float)enemyItem.enemyItemvo.hp / (float)enemyItem.enemyItemvo.maxHp < float.Parse(strArr[1], CultureInfo.InvariantCulture))
            {
                Skill9Triggered = true;
            }
            InitiativeEnemySkill._Instance.attackEffect(enemyItem);
        }
    }

    /// <summary>
    /// 攻击
    /// </summary>
    void enemyAttackFun(string str, EnemyItemModel enemyItem)
    {
        if (enemyItem == null)
            return;
        if (enemyItem.m_Model == null)
            return;
        if (!enemyItem.CanReleaseSkill())
            return;
        string[] strArr = str.Split(',');
        // Condition 1 is read as index 1 = required attack count and index 2 = probability; index
        // 0 is not read here.
        int count = int.Parse(strArr[1]);
        float pro = float.Parse(strArr[2], CultureInfo.InvariantCulture);
        float proV = UnityEngine.Random.value;
        if (enemyItem.attackCount >= count && proV <= pro)
        {
            // attackCount is zeroed before re-entering freeQualification, so the nested attack
            // check needs new attacks unless the configured count is 0.
            enemyItem.attackCount = 0;
            freeQualification(enemyAttackTrigger, enemyItem);
            InitiativeEnemySkill._Instance.attackEffect(enemyItem);
        }
    }
    /// <summary>
    /// 定时触发
    /// </summary>
    /// <param name="str"></param>
    /// <param name="enemyItem"></param>

    void enemyTimeFun(string str, EnemyItemModel enemyItem)
    {
        if (enemyItem == null || enemyItem.m_Model == null)
            return;
        if (!enemyItem.CanReleaseSkill())
            return;
        string[] strArr = str.Split(',');

        // Condition 2: index 0 is the code re-dispatched after the wait, index 1 the wait in
        // seconds, index 2 the probability. The roll is taken now and is only compared when the
        // wait ends.
        int type = int.Parse(strArr[0]);
        float time = float.Parse(strArr[1], CultureInfo.InvariantCulture);
        float pro = float.Parse(strArr[2], CultureInfo.InvariantCulture);
        float proV = UnityEngine.Random.value;
   
        // Only one timer runs per enemy; while CDEnemy holds the enemy, further calls do nothing.
        if (!CDEnemy.ContainsKey(enemyItem))
        {
            CDEnemy.Add(enemyItem,type);
            if(!ListEnemy.Contains(enemyItem))
            ListEnemy.Add(enemyItem);
            StartCoroutine(TriggerSkill_time(time, enemyItem, type, pro, proV));
        }

    }

    IEnumerator TriggerSkill_time(float time, EnemyItemModel m_Model, int type, float probability, float probabilityValue)
    {
        yield return new WaitForSeconds(time);
        if (ListEnemy.Contains(m_Model))
        {
            // The enemy is released from both collections before the re-dispatch, so the nested
            // call can arm a fresh timer, whether or not the roll passed. Example: InitiativeType
            // "2" with condition "2,5,0.3" gives a 30% chance of the skill every 5 seconds for as
            // long as the enemy stays listed.
            ListEnemy.Remove(m_Model);
            CDEnemy.Remove(m_Model);
            // CanReleaseSkill is checked again at fire time, since the enemy's state may have
            // changed during the wait.
            if (enemyStateIs(m_Model)&&probabilityValue <= probability)
            {

                InitiativeEnemySkill._Instance.attackEffect(m_Model);
            }
            freeQualification(type, m_Model);
        }

    }

    /// <summary>
    /// 主动技能回调
    /// </summary>
    IEnumerator TriggerSkill_2(float time, EnemyItemModel m_Model)
    {
        yield return new WaitForSeconds(time);
        if (ListEnemy.Contains(m_Model))
        {
            // Ends a cooldown started by the companion, HP or player-HP triggers: it clears the
            // enemy's CDEnemy entry and re-dispatches the code stored there. The enemy stays in
            // ListEnemy.
            int type = CDEnemy[m_Model];
            if (CDEnemy.ContainsKey(m_Model))
                CDEnemy.Remove(m_Model);
            freeQualification(type, m_Model);
           
        }
    }

    /// <summary>
    ///  清除持续时间内的技能列表
    /// </summary>
    /// <param name="enemy"></param>

    public void timeTriggerContainer(EnemyItemModel enemy)
    {
        // Removing an enemy here makes any of its pending coroutines do nothing when they wake.
        if (enemy == null || ListEnemy == null || ListEnemy.Count == 0)
            return;
        if (ListEnemy.Contains(enemy))
        {
            ListEnemy.Remove(enemy);
        }
    }

    /// <summary>
    /// 切换侧的回调字典
    /// </summary>
    public Dictionary<int, EnemyItemModel> timeBackPro { get { return _timeBackPro; } set { _timeBackPro = value; } }

    /// <summary>
    /// 伴随类型
    /// </summary>
    void enemyElseFun(string str, EnemyItemModel enemyItem)
    {
        if (enemyItem == null)
            return;
        if (!enemyItem.CanReleaseSkill())
            return;
        string[] strArr = str.Split(',');
        // Condition 3: index 0 is the code, index 1 the No of the companion enemy to look for,
        // index 2 the cooldown in seconds, index 3 the probability.
        int type = int.Parse(strArr[0]);
        string name = strArr[1];
        float time = float.Parse(strArr[2], CultureInfo.InvariantCulture);
        float pro = float.Parse(strArr[3], CultureInfo.InvariantCulture);
        float proV = UnityEngine.Random.value;

        EnemyItemModel enemy;
        string enemyName = string.Empty;
        EnemyItemModel _enemycache = null;
        foreach (string key in EnemyItemManager.m_Instence._enemyObj.Keys)
        {
            enemy = EnemyItemManager.m_Instence._enemyObj[key];
            // _enemycache holds the previous entry, so an enemy that appears under two consecutive
            // keys is checked only once.
            if (!enemy.statusMove || enemyItem == enemy || _enemycache == enemy)
                continue;
            enemyName = enemy.enemyItemvo.No;
            // Only the first matching companion arms the trigger; after that CDEnemy holds this
            // enemy, and later matches are ignored until TriggerSkill_2 clears it.
            if (name == enemyName && !CDEnemy.ContainsKey(enemyItem))
            {
                if(!ListEnemy.Contains(enemyItem))
                ListEnemy.Add(enemyItem);
                CDEnemy.Add(enemyItem, type);
                StartCoroutine(TriggerSkill_2(time, enemyItem));
                // Unlike the timed trigger, the skill fires at once on a passing roll and the wait
                // only acts as a cooldown.
                if (proV <= pro)
                {
                    InitiativeEnemySkill._Instance.attackEffect(enemyItem);
                }
            }
            _enemycache = enemy;
        }
    }

    /// <summary>
    /// 自身HP变化触发
    /// </summary>
    void enemyHpFun(string str, EnemyItemModel enemyItem)
    {
        if (enemyItem == null || enemyItem.m_Model == null)
            return;
        if (!enemyItem.CanReleaseSkill())
            return;
        string[] strArr = str.Split(',');
        if (strArr.Length <= 0)
            return;
        // Conditions 4 and 5 share the layout code, direction, threshold, cooldown, probability.
        int type = int.Parse(strArr[0]);
        int direction = int.Parse(strArr[1]);
        float hp = float.Parse(strArr[2], CultureInfo.InvariantCulture);
        float time = float.Parse(strArr[3], CultureInfo.InvariantCulture);
        float pro = float.Parse(strArr[4], CultureInfo.InvariantCulture);
        float proV = UnityEngine.Random.value;

        // Direction 0 fires while the hp fraction is at or above the threshold, and any other
        // direction while it is at or below. Example: "4,1,0.5,10,1" at hp 400 of 1000 (0.4) fires
        // at once, then fires again every 10 seconds while hp stays at or below half.
        float enemyHp = ((float)enemyItem.enemyItemvo.hp / (float)enemyItem.enemyItemvo._maxHp);
        if (direction == 0)
        {
            if (hp <= enemyHp && !CDEnemy.ContainsKey(enemyItem))
            {
                // The cooldown entry is added before freeQualification re-enters, so the nested HP
                // check cannot arm a second time.
                CDEnemy.Add(enemyItem,type);
                if(!ListEnemy.Contains(enemyItem))
                ListEnemy.Add(enemyItem);
                if (proV <= pro)
                {
                    InitiativeEnemySkill._Instance.attackEffect(enemyItem);
                }
                freeQualification(type, enemyItem);
                StartCoroutine(TriggerSkill_2(time, enemyItem));
            }

        }
        else
        {
            if (hp >= enemyHp && !CDEnemy.ContainsKey(enemyItem))
            {
                CDEnemy.Add(enemyItem, type);
                if (!ListEnemy.Contains(enemyItem))
                    ListEnemy.Add(enemyItem);
                if (proV <= pro)
                {
                    InitiativeEnemySkill._Instance.attackEffect(enemyItem);
                }
                freeQualification(type, enemyItem);
                StartCoroutine(TriggerSkill_2(time, enemyItem));
            }
        }
    }

    IEnumerator enemyHp(float time, EnemyItemModel m_Model, float valueMul, float probabilityValue, int type)
    {
        yield return new WaitForSeconds(time);
        if (ListEnemy.Contains(m_Model))
        {
            if (valueMul <= probabilityValue)
            {
                InitiativeEnemySkill._Instance.attackEffect(m_Model);
            }
            freeQualification(type, m_Model);
        }

    }

    /// <summary>
    /// 玩家HP触发
    /// </summary>
    void enemyPlayerFun(string str, EnemyItemModel enemyItem)
    {
        if (enemyItem == null || enemyItem.m_Model == null)
            return;
        if (!enemyItem.CanReleaseSkill())
            return;
        string[] strArr = str.Split(',');
        int type = int.Parse(strArr[0]);
        int direction = int.Parse(strArr[1]);
        float value = float.Parse(strArr[2], CultureInfo.InvariantCulture);
        float time = float.Parse(strArr[3], CultureInfo.InvariantCulture);
        float pro = float.Parse(strArr[4], CultureInfo.InvariantCulture);
        float proV = UnityEngine.Random.value;

        // Player hp is taken from index 0 of FightDataService's current and max arrays; direction
        // 0 compares at or above the threshold, any other direction at or below.
        float playerHp = ((float)FightDataService.Instance.MCurrentHp[0] / (float)FightDataService.Instance.MMaxHp[0]);
        if (direction == 0)
        {
            if (playerHp >= value && !CDEnemy.ContainsKey(enemyItem))
            {
                CDEnemy.Add(enemyItem,type);
                if(!ListEnemy.Contains(enemyItem))
                ListEnemy.Add(enemyItem);
                if (proV <= pro)
                {
                    InitiativeEnemySkill._Instance.attackEffect(enemyItem);
                }
                freeQualification(type, enemyItem);
                StartCoroutine(TriggerSkill_2(time, enemyItem));
            }
        }
        else
        {
            if (playerHp <= value)
            {
                if (!CDEnemy.ContainsKey(enemyItem))
                {
                    CDEnemy.Add(enemyItem, type);
                    if (!ListEnemy.Contains(enemyItem))
                        ListEnemy.Add(enemyItem);
                    if (proV <= pro)
                    {
                        InitiativeEnemySkill._Instance.attackEffect(enemyItem);
                    }
                    freeQualification(type, enemyItem);
                    StartCoroutine(TriggerSkill_2(time, enemyItem));
                }
            }
        }
    }
    /// <summary>
    /// 使用英雄技能触发
    /// </summary>
    void enemyHeroSkillFun(string str, EnemyItemModel enemyItem)
    {
        if (enemyItem == null || enemyItem.m_Model == null)
            return;
        if (!enemyItem.CanReleaseSkill())
            return;
        string[] strArr = str.Split(',');
        int count = int.Parse(strArr[1]);
        float pro = float.Parse(strArr[2], CultureInfo.InvariantCulture);
        float proV = UnityEngine.Random.value;
        int hp = enemyItem.enemyItemvo.hp;
        // heroSkillCount is shared by every enemy, so the first enemy to fire resets it and the
        // others must wait for a new count.
        if (heroSkillCount >= count && proV <= pro)
        {
            heroSkillCount = 0;
            InitiativeEnemySkill._Instance.attackEffect(enemyItem);
        }
    }
    /// <summary>
    /// 使用兵团技能触发
    /// </summary>
    void enemyFiveSkillFun(string str, EnemyItemModel enemyItem)
    {
        if (enemyItem == null || enemyItem.m_Model == null)
            return;
        if (!enemyItem.CanReleaseSkill())
            return;
        string[] strArr = str.Split(',');
        int count = int.Parse(strArr[1]);
        float pro = float.Parse(strArr[2], CultureInfo.InvariantCulture);
        float proV = UnityEngine.Random.value;

        // Same rule as the hero-skill trigger, using the shared soldierFiveCount.
        if (soldierFiveCount >= count && proV <= pro)
        {
            soldierFiveCount = 0;
            InitiativeEnemySkill._Instance.attackEffect(enemyItem);
        }
    }
    /// <summary>
    /// 定时技能结束
    /// </summary>
    void enemyTimeEndFun(string str, EnemyItemModel enemyItem)
    {
        if (!enemyItem.CanReleaseSkill())
            return;
    }
    /// <summary>
    /// 伴随技能释放完毕
    /// </summary>
    void enemyElseEndFun(string str, EnemyItemModel enemyItem)
    {
        if (!enemyItem.CanReleaseSkill())
            return;
    }

    /// <summary>
    /// 非战斗使用技能方法,强行发动的主动技
    /// </summary>
    /// <param name="enemy"></param>
    public void initiativeFreeSkil(EnemyItemModel enemy)
    {
        if (!enemy.statusMove || enemy.m_Model == null)
            return;
        string str = enemy.enemyItemvo.InitiativeType;
        string[] strs = str.Split(',');
        int num = strs.Length;
        for (int i = 0; i < num; i++)
        {
            // Every listed code is dispatched in turn, and each dispatch evaluates the whole list,
            // so a list of n distinct codes runs n times n checks; "1,4" evaluates both triggers
            // twice.
            freeQualification(int.Parse(strs[i]), enemy);
        }

    }

    public void ClearInfo()
    {
        soldierFiveCount = 0;
        heroSkillCount = 0;
        _timeBackPro.Clear();
        // Emptying ListEnemy makes every pending timer coroutine do nothing when it wakes.
        ListEnemy.Clear();
        Skill8Triggered = false;
        // Re-enables the one-shot type-8 and type-9 triggers.
        Skill9Triggered = false;
    }

    void OnDestroy()
    {
        soldierFiveCount = 0;
        heroSkillCount = 0;
        _timeBackPro.Clear();
        _timeBackPro = null;
        ListEnemy.Clear();
        ListEnemy = null;
    }
}
