/*
 * Turns skill events raised through FightEffectManager into combat effects: damage, heals, energy,
 * freezes, attack buffs and debuffs, and turning enemies into sheep. Start registers one handler
 * per event name. Each handler casts ca.data to that skill's EffectParam type. It then looks up
 * targets by tile key in EnemyItemManager.m_Instence._enemyObj and skips any key that is no longer
 * present. Damage is mostly built from (attack + equipment bonus + AttackandGUID_AddValue) *
 * attackSkillMul, passed through BattleValue, scaled by a ring bonus, and then applied with
 * NpcChange. The only state the class holds is sheepDic, which changeSheep also reads and updates
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every handler assumes the singletons it touches (FightEffectManager, EnemyItemManager, DDPLogic,
/// BattleValue, FightDataService, Client) already exist. A handler also fails with a
/// NullReferenceException if ca.data is not the expected type, because the "as" cast then yields
/// null.
/// </summary>
public class FightSkillManager : MonoBehaviour
{
    /// <summary>
    /// Counts how many sheep casts are still pending for each enemy. An enemy gets a key when it is
    /// first turned into a sheep, and the count goes up by one for each later cast. changeSheep
    /// lowers the count and removes the key when it reaches zero or when the enemy's objects are
    /// gone.
    /// </summary>
    private Dictionary<EnemyItemModel, int> sheepDic = new Dictionary<EnemyItemModel, int>();

    public FightSkillManager()
    {
    }

    /// <summary>
    /// Listeners are added in Start, so any of these events raised before this component's first
    /// frame reaches no handler here. Several skills register more than one event name, for example
    /// 2_0 and 2_2_0, or 7_0 and 7_1. Each name maps to its own handler below.
    /// </summary>
    void Start () 
	{
        //0号技能 攻击一定范围内（直线、斜线、S形直线、一片区域）的全部敌人，造成百分比伤害。
        FightEffectManager.Instance.AddEventListener("Event_0", addEventListenerEvent0); 
        //1号技能 攻击一定范围内（直线、斜线、S形直线、一片区域）的全部敌人，造成百分比伤害。血量低于阀值时直接杀死目标（boss除外）
        FightEffectManager.Instance.AddEventListener("Event_1", addEventListenerEvent1);
        //2号技能 
        //第一个效果    恢复斗士血量或怒气
        FightEffectManager.Instance.AddEventListener("Event_2_0", addEventListenerEvent2_0);
        //第二个效果
        //持续恢复斗士血量
        FightEffectManager.Instance.AddEventListener("Event_2_2_0", addEventListenerEvent2_2_0);
        //3号技能 
        //全屏或选中区域持续性的造成伤害
        FightEffectManager.Instance.AddEventListener("Event_3_0", addEventListenerEvent3_0);
        FightEffectManager.Instance.AddEventListener("Event_3_1", addEventListenerEvent3_1);
        //4号技能 范围伤害
        FightEffectManager.Instance.AddEventListener("Event_4", addEventListenerEvent4);
        //5号技能 两段范围伤害
        FightEffectManager.Instance.AddEventListener("Event_5", addEventListenerEvent5);
        //6号技能 冻结一个范围的怪
        FightEffectManager.Instance.AddEventListener("Event_6", addEventListenerEvent6);
        FightEffectManager.Instance.AddEventListener("Event_6_1", addEventListenerEvent6_1);
        //7号技能 冰冻
        FightEffectManager.Instance.AddEventListener("Event_7_0", addEventListenerEvent7_0);
        FightEffectManager.Instance.AddEventListener("Event_7_1", addEventListenerEvent7_1);
        //8号技能 变羊技能，给怪物换身体
        FightEffectManager.Instance.AddEventListener("Event_8", addEventListenerEvent8);
        //9号技能：增加斗士攻击力
        FightEffectManager.Instance.AddEventListener("Event_9_0", addEventListenerEvent9_0);
        //10号技能：范围伤害，降低怪物攻击力
        FightEffectManager.Instance.AddEventListener("Event_10_0", addEventListenerEvent10_0);
        //11号技能:攻击范围内的怪物，按伤害总数改变血量
        FightEffectManager.Instance.AddEventListener("Event_11", addEventListenerEvent11);
        //12号技能 攻击全部目标，低于一定阀值时直接杀死目标
        FightEffectManager.Instance.AddEventListener("Event_12_0", addEventListenerEvent12_0);
        //13号技能 加卫兵攻击+ 减怪物攻击
        FightEffectManager.Instance.AddEventListener("Event_13_0", addEventListenerEvent13_0);
        FightEffectManager.Instance.AddEventListener("Event_13_1", addEventListenerEvent13_1);
        //14号技能 攻击一个范围内的多个目标，百分比伤害
        FightEffectManager.Instance.AddEventListener("Event_14", addEventListenerEvent14);
        //15号技能 攻击目标，造成爆炸伤害
        FightEffectManager.Instance.AddEventListener("Event_15", addEventListenerEvent15);
    }

    private void addEventListenerEvent0(object sender, ClientEventArgs ca)
    {
        // Area damage. Each tile key in param.tileList is checked against the live enemy
        // dictionary, and only enemies whose statusMove is true are hit.
        EffectParam0 param = ca.data as EffectParam0;
        List<string> tiles = param.tileList;
        string str = string.Empty;
        EnemyItemModel enemy;
        int valueHp = 0;
        float attack = 0f;
        for (int i = 0; i < tiles.Count; i++)
        {
            str = tiles[i];
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove )
            {
                // Subtypes 0, 1 and 3, and any enemy of type 2, take formula damage without the
                // equipment bonus. For example, attack 100 plus an AttackandGUID_AddValue of 20,
                // times attackSkillMul 1.5, gives 180 before defense is applied in
                // heroSkillAttackValue.
                if (param.subType == 0 || param.subType == 1 || param.subType == 3 || enemy.enemyItemvo.enemyType == 2)
                {
                    attack = (param.attack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
                    valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.hurtHpMul, param.startHurtHp, enemy.enemyItemvo.defense);
                }
                else if (param.subType == 2)
                {
                    if (enemy.enemyItemvo.enemyType == 2)
                    {
                        string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
                        int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
                        attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
                        valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.hurtHpMul, param.startHurtHp, enemy.enemyItemvo.defense);
                    }
                    else
                    {
                        // Subtype 2 against a non-type-2 enemy deals damage equal to the enemy's
                        // current hp, so the hit matches everything the enemy has left.
                        valueHp = enemy.enemyItemvo.hp;
                    }
                }
                // The ring bonus is a multiplier applied after the base damage. For example, 120
                // damage with a bonus of 0.25 becomes FloorToInt(150.0) = 150. A bonus of 0 leaves
                // the value unchanged.
                float addAttack = FightDataService.Instance.GetRingSkill_75();
                valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
                // NpcChange receives the final, already floored amount. The same lookup, bonus and
                // NpcChange sequence repeats in most damage handlers below.
                EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
            }
        }
    }

    private void addEventListenerEvent1(object sender, ClientEventArgs ca)
    {
        EffectParam1 param = ca.data as EffectParam1;
        List<string> tiles = param.tileList;
        string str = string.Empty;
        EnemyItemModel enemy;
        // bingoHp is a fraction of max HP. At or below it, a non-type-2 enemy is finished off
        // instead of taking formula damage.
        float bingoHp = param.bingoHp;
        int valueHp = 0;
        float attack = 0f;
        for (int i = 0; i < tiles.Count; i++)
        {
            str = tiles[i];
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
                int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
                // A bingoHp of zero or less turns the finishing rule off entirely. Type-2 enemies
                // never take the finishing path in this handler.
                if (bingoHp <= 0 || enemy.enemyItemvo.enemyType == 2)
                {
                    attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
                    valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.timeHurtHpMul, param.timeHurtHp, enemy.enemyItemvo.defense);
                }
                else
                {
                    // The float casts keep the division from truncating to 0. For example, hp 30
                    // and maxHp 200 give 0.15, and with bingoHp 0.2 the enemy takes 30 damage
                    // before the ring bonus.
                    float rate = (float)enemy.enemyItemvo.hp / (float)enemy.enemyItemvo.maxHp;
                    if (rate <= bingoHp)    //已经进入补刀阶段
                    {
                        // The finishing blow is the enemy's remaining hp. The ring bonus below can
                        // only raise it.
                        valueHp = enemy.enemyItemvo.hp;
                    }
                    else
                    {
                        attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
                        valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.timeHurtHpMul, param.timeHurtHp, enemy.enemyItemvo.defense);
                    }
                }
                float addAttack = FightDataService.Instance.GetRingSkill_75();
                valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
                EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
            }
        }
    }
    //2号技能 单体恢复
    private void addEventListenerEvent2_0(object sender, ClientEventArgs ca)
    {
        // ca.data here is a list: item 0 is the EffectParam2 and item 1 is a boxed int hero
        // number. The (int) unboxing throws if item 1 holds any other numeric type.
        List<object> paramList = ca.data as List<object>;
        EffectParam2 param = paramList[0] as EffectParam2;
        int heroNo = (int)paramList[1];
        Debug.LogError(param.subType);
        if (param.subType == 0)
        {
            int valueHp = 0;
            int equipAddAttack = 0;
            // A missing hero record is logged, and the heal then proceeds with an equipment bonus
            // of 0 instead of failing.
            if (DDPLogic.s_Instance.GetHeroInfoById(param.heroId) != null)
            {
                string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
                equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
            }
            else
            {
                Debug.LogError("英雄id在DDPLogic.s_Instance.GetHeroInfoById不存在:" + param.heroId);
            }
            float attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
            valueHp = BattleValue.Instence.heroSkillAddValue(attack, param.addHpMul, param.startAddHp);
            // Heals use the ring bonus from GetRingSkill_77, while damage handlers use
            // GetRingSkill_75. For example, a heal of 80 with a bonus of 0.5 becomes 120.
            float addAttack = FightDataService.Instance.GetRingSkill_77();
            valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
            FightDataService.Instance.ChangeHPByHeroNo(heroNo, valueHp);
        }
        //恢复怒气类型
        else if (param.subType == 4)
        {
            // Energy is granted by hero id rather than hero number, so the number is converted
            // first. param.addHpMul is passed as the energy amount. Subtypes other than 0 and 4 do
            // nothing.
            long heroId = FightDataService.Instance.GetHeroIDByNo(heroNo);
            FightDataService.Instance.HeroAddEnergy(heroId, param.addHpMul);
        }
    }

    //2号技能 单体恢复
    private void addEventListenerEvent2_2_0(object sender, ClientEventArgs ca)
    {
        List<object> paramList = ca.data as List<object>;
        EffectParam2 param = paramList[0] as EffectParam2;
        int heroNo = (int)paramList[1];
        int valueHp = 0;

        // This heal tick has no null check on the hero record, unlike addEventListenerEvent2_0.
        string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
        int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
        float attack = ( param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
        // The timed fields timeAddHpMul and timeAddHp are used instead of addHpMul and startAddHp.
        // One event applies one tick of healing.
        valueHp = BattleValue.Instence.heroSkillAddValue(attack, param.timeAddHpMul, param.timeAddHp);
        float addAttack = FightDataService.Instance.GetRingSkill_77();
        valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
        FightDataService.Instance.ChangeHPByHeroNo(heroNo, valueHp);
    }

    //3号技能 直接持续性的造成伤害
    private void addEventListenerEvent3_0(object sender, ClientEventArgs ca)
    {
        EffectParam3 param = ca.data as EffectParam3;
        // The keys are copied into a new list because the coroutine runs over several frames while
        // enemies may be added or removed. Enumerating the dictionary's own key collection across
        // such changes would throw. The full-screen list is built even when subtype 1 is used.
        List<string> tiles = new List<string>();
        foreach (string str in EnemyItemManager.m_Instence._enemyObj.Keys)
        {
            tiles.Add(str);
        }

        //全屏
        if (param.subType == 0)
        {
            // Subtype 0 targets every enemy present at this moment, and subtype 1 targets the
            // selected tiles. Any other subtype starts no coroutine.
            StartCoroutine(Event_3_0(tiles, param));
        }
        //选中区域
        else if (param.subType == 1)
        {
            StartCoroutine(Event_3_0(param.tileList, param));
        }
    }

    //3号技能 直接持续性的造成伤害
    private void addEventListenerEvent3_1(object sender, ClientEventArgs ca)
    {
        // Same dispatch as addEventListenerEvent3_0, but it starts Event_3_1, which uses the timed
        // damage parameters.
        EffectParam3 param = ca.data as EffectParam3;
        List<string> tiles = new List<string>();
        foreach (string str in EnemyItemManager.m_Instence._enemyObj.Keys)
        {
            tiles.Add(str);
        }

        //全屏
        if (param.subType == 0)
        {
            StartCoroutine(Event_3_1(tiles, param));
        }
        //选中区域
        else if (param.subType == 1)
        {
            StartCoroutine(Event_3_1(param.tileList, param));
        }
    }

    //3号技能 直接持续性的造成伤害
    private IEnumerator Event_3_0(List<string> tiles, EffectParam3 effectParam3)
    {
        // The first yield delays any damage until the next frame. Each later yield spreads the
        // hits so that one tile is processed per frame. Five tiles therefore take six frames, and
        // tiles whose enemy has gone still use up their frame.
        yield return null;
        int valueHp = 0;
        float attack = 0;
        string str;
        EnemyItemModel enemy;
        for (int i = 0; i < tiles.Count; i++)
        {
            yield return null;
            str = tiles[i];
            // This check is repeated inside the coroutine because an enemy alive when the list was
            // built may have been removed during the frames waited since.
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                string equip = DDPLogic.s_Instance.GetHeroInfoById(effectParam3.heroId).getEquips();
                int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
                attack = (effectParam3.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * effectParam3.attackSkillMul;
                // The initial hit parameters hurtHpMul and startHurtHp are used here. Event_3_1
                // differs only by using timeHurtHpMul and timeHurtHp.
                valueHp = BattleValue.Instence.heroSkillAttackValue(attack, effectParam3.hurtHpMul, effectParam3.startHurtHp, enemy.enemyItemvo.defense);
                float addAttack = FightDataService.Instance.GetRingSkill_75();
                valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
                EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
            }
        }
    }

    //3号技能 直接持续性的造成伤害
    private IEnumerator Event_3_1(List<string> tiles, EffectParam3 effectParam3)
    {
        yield return null;
        int valueHp = 0;
        float attack = 0;
        string str;
        EnemyItemModel enemy;
        for (int i = 0; i < tiles.Count; i++)
        {
            yield return null;
            str = tiles[i];
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                string equip = DDPLogic.s_Instance.GetHeroInfoById(effectParam3.heroId).getEquips();
                int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
                attack = (effectParam3.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * effectParam3.attackSkillMul;
                // Apart from using the timed damage parameters, this loop matches Event_3_0,
                // including the per-frame pacing.
                valueHp = BattleValue.Instence.heroSkillAttackValue(attack, effectParam3.timeHurtHpMul, effectParam3.timeHurtHp, enemy.enemyItemvo.defense);
                float addAttack = FightDataService.Instance.GetRingSkill_75();
                valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
                EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
            }
        }
    }


    //4号技能 范围伤害
    private void addEventListenerEvent4(object sender, ClientEventArgs ca)
    {
        // A plain area hit: each enemy in param.tileList that is still listed and has statusMove
        // set takes formula damage plus the ring bonus.
        EffectParam4 param = ca.data as EffectParam4;
        List<string> tiles = param.tileList;
        string str = string.Empty;
        EnemyItemModel enemy;
        int valueHp = 0;
        float attack = 0f;
        for (int i = 0; i < tiles.Count; i++)
        {
            str = tiles[i];
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
                int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
                attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
                valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.hurtHpMul, param.startHurtHp, enemy.enemyItemvo.defense);
                float addAttack = FightDataService.Instance.GetRingSkill_75();
                valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
                EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
            }
        }
    }


    //5号技能 两段范围伤害
    private void addEventListenerEvent5(object sender, ClientEventArgs ca)
    {
        EffectParam5 param = ca.data as EffectParam5;
        List<string> tiles1 = param.tileList1;
        List<string> tiles2 = param.tileList2;
        List<string> tiles3 = param.tileList3;
        // AddRange appends tileList3 onto the tileList2 object held by param itself. The second
        // pass therefore covers both lists, and the param's tileList2 keeps the added entries
        // afterward.
        tiles2.AddRange(tiles3);
        string str = string.Empty;
        EnemyItemModel enemy;
        int valueHp = 0;
        float attack = 0f;
        for (int i = 0; i < tiles1.Count; i++)
        {
            str = tiles1[i];
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
                int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
                attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
                valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.hurtHpMul, param.startHurtHp, enemy.enemyItemvo.defense);
                float addAttack = FightDataService.Instance.GetRingSkill_75();
                valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
                EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
            }
        }

        // An enemy that appears in both the first list and the second pass is hit twice.
        for (int i = 0; i < tiles2.Count; i++)
        {
            str = tiles2[i];
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
                int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
                attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
                // The second pass scales the hurt multiplier by littleHurt. For example, hurtHpMul
                // 1.2 with littleHurt 0.5 gives 0.6.
                valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.littleHurt * param.hurtHpMul, param.startHurtHp, enemy.enemyItemvo.defense);
                float addAttack = FightDataService.Instance.GetRingSkill_75();
                valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
                EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
            }
        }
    }

    //6号技能 冻结技能
    private void addEventListenerEvent6(object sender, ClientEventArgs ca)
    {
        EffectParam6 param = ca.data as EffectParam6;
        List<string> tiles = param.tileList;
        string str = string.Empty;
        EnemyItemModel enemy;
        int valueHp = 0;
        float attack = 0f;
        for (int i = 0; i < tiles.Count; i++)
        {
            str = tiles[i];
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
                int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
                attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
                valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.hurtHpMul, param.startHurtHp, enemy.enemyItemvo.defense);
                // The freeze visual is played only when the enemy survives the raw damage,
                // measured before the ring bonus. For example, hp 200 against 150 damage shows it,
                // while hp 100 does not.
                if (enemy.enemyItemvo.hp > valueHp)  //如果技能的伤害大于怪物当前的血量，那么不会出现冰冻效果
                {
                    FightEffectManager.Instance.PlayBuff6(param.buffPath, str, param.hscd, param.stopTime);
                }
                // unAttack runs whether or not the visual was played, and it runs before the
                // damage is applied.
                enemy.unAttack(param.stopTime);
                float addAttack = FightDataService.Instance.GetRingSkill_75();
                valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
                EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
            }
        }
    }

    //6号技能 冰冻技能
    private void addEventListenerEvent6_1(object sender, ClientEventArgs ca)
    {
        EffectParam6 param = ca.data as EffectParam6;
        // This walks the live key collection directly instead of a copy, and only calls unAttack
        // on each enemy whose statusMove is set. It deals no damage.
        foreach (string str in EnemyItemManager.m_Instence._enemyObj.Keys)
        {
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            EnemyItemModel enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                enemy.unAttack(param.stopTime);
            }
        }
    }

    //7号技能 冰冻技能
    private void addEventListenerEvent7_0(object sender, ClientEventArgs ca)
    {
        EffectParam7 param = ca.data as EffectParam7;
        string str = param.tile;
        EnemyItemModel enemy = null;
        int valueHp = 0;
        float attack = 0f;
        if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
        {
            return;
        }
        enemy = EnemyItemManager.m_Instence._enemyObj[str];
        if (enemy.statusMove)
        {
            // This handler changes no HP. Its only effect on the enemy is the unAttack call for
            // continueTime below.
            string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
            int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
            attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
            valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.timeHurtHpMul, param.timeHurtHp, enemy.enemyItemvo.defense);
            int time = param.continueTime;
            enemy.unAttack(time);
        }
    }

    //7号技能 伤害
    private void addEventListenerEvent7_1(object sender, ClientEventArgs ca)
    {
        EffectParam7 param = ca.data as EffectParam7;
        string str = param.tile;
        // The tile key is logged at error level on every call before the lookup.
        Debug.LogError(str);
        EnemyItemModel enemy;
        int valueHp = 0;
        float attack = 0f;
        if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
        {
            return;
        }
        enemy = EnemyItemManager.m_Instence._enemyObj[str];
        if (enemy.statusMove)
        {
            string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
            int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
            attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
            // A single-target hit that uses the timed damage parameters. If the tile has no enemy,
            // the handler returns without doing anything.
            valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.timeHurtHpMul, param.timeHurtHp, enemy.enemyItemvo.defense);            
            float addAttack = FightDataService.Instance.GetRingSkill_75();
            valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
            EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
        }
    }

    //8号技能 变羊技能
    private void addEventListenerEvent8(object sender, ClientEventArgs ca)
    {
        EffectParam8 param = ca.data as EffectParam8;
        List<string> tiles = param.tileList;
        int continueTime = param.continueTime;
        string str = param.tile;
        EnemyItemModel enemy =  null;
        if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
        {
            return;
        }
        enemy = EnemyItemManager.m_Instence._enemyObj[str];
        GameObject enemyModel;
        // Buff state 4 is checked to stop this cast. When the target already carries it, the sheep
        // counter, timer and unAttack are all skipped.
        List<int> buffStates = enemy.GetBaseBuffState();
        if (buffStates.Contains(4))   //已经变成了羊了
        {
            return;
        }
        int valueCount = 0;
        enemy.RemoveBubbleLine();
        // A repeat cast on an enemy already in sheepDic only raises the count. The existing sheep
        // sprite is kept, and a second revert timer is scheduled below.
        if (sheepDic.ContainsKey(enemy))
        {
            valueCount = sheepDic[enemy];
            valueCount ++;
            sheepDic[enemy] = valueCount;
        }
        else
        {
            // First cast on this enemy: the count starts at 1, the original model is hidden, and a
            // sheep effect is created under enemy.m_Model in its place.
            valueCount++;
            sheepDic.Add(enemy, valueCount);
            enemyModel = enemy.getEnemyItemModel();
            enemyModel.SetActive(false);
            GameObject sprite = CreateEffect.s_Instance.createEffect1(1,enemy.m_Model.transform.position, "AssetBundle/FightSoldier/Sheep/Sheep",
                                                                            enemy.m_Model, 7, "nomal");
            // The sheep's vertical offset comes from the enemy's OffsetY scaled by the screen
            // scale, so it lines up with the original body at any resolution.
            sprite.transform.localPosition = new Vector3(0, enemy.enemyItemvo.OffsetY * ScreenAutoManager.Instance.GetScale(), 0);
            //禁制状态
            if(sprite.GetComponent<BaseBuff>() == null)
            {
                sprite.AddComponent<BaseBuff>();
            }
            // A BaseBuff with state 2 is attached to the sheep sprite and registered on the enemy.
            // changeSheep removes this same buff when the sheep reverts.
            BaseBuff buff = sprite.GetComponent<BaseBuff>();
            buff.state = 2;
            enemy.AddBaseBuff(buff);
            UISprite uiSprite = sprite.GetComponent<UISprite>();
            // A bottom pivot anchors the sprite at its feet. changeSheep sets it back to Center
            // before destroying the sprite.
            uiSprite.pivot = UIWidget.Pivot.Bottom;
            // Type-2 enemies get a model scale of 2 and all other enemies a scale of 1. The
            // original ScaleX/Y/Z values are restored on revert.
            if (enemy.enemyItemvo.enemyType == 2)
            {
                enemy.m_Model.transform.localScale = new Vector3(2, 2, 2);
            }
            else
            {
                enemy.m_Model.transform.localScale = new Vector3(1, 1, 1);
            }
            enemy.setChangeModel(sprite);
        }
        // Every cast schedules its own revert. For example, casts at 0s and 3s, each lasting 5s,
        // take the count to 2. At 5s it drops to 1 and the sheep stays, and at 8s it reaches 0 and
        // the enemy is restored.
        StartCoroutine(changeSheep(continueTime, enemy));
        int time = param.continueTime;
        enemy.unAttack(time);
    }

    private IEnumerator changeSheep(float time, EnemyItemModel strR)
    {
        // The int continueTime arrives as float seconds. If this component is destroyed, Unity
        // stops the coroutine, so no revert happens.
        yield return new WaitForSeconds(time);
        int valueCount = 0;
        if (sheepDic.ContainsKey(strR))
        {
            EnemyItemModel enemy = strR;
            GameObject sheepGameObj = enemy.getChangeModel();
            // A destroyed Unity object compares equal to null. If the enemy's model or sheep
            // sprite is gone, the entry is dropped without restoring anything.
            if(enemy.m_Model == null || sheepGameObj == null)
            {
                sheepDic.Remove(strR);
                yield break;
            }
            // The count is lowered by one per finished timer. Only the last pending timer, the one
            // that reaches 0 or below, restores the enemy.
            valueCount = sheepDic[strR];
            valueCount--;
            sheepDic[strR] = valueCount;
            // The buff is read from the sprite before the sprite is destroyed, so RemoveBaseBuff
            // still gets the reference.
            BaseBuff baseBuff = sheepGameObj.GetComponent<BaseBuff>();
            if (valueCount <= 0)
            {
                GameObject Model = enemy.getEnemyItemModel();
                if (Model != null)
                {
                    Model.SetActive(true);
                    // The scale is reset from the enemy's own ScaleX, ScaleY and ScaleZ, which
                    // undoes the 1 or 2 scale set when the sheep was made.
                    enemy.m_Model.transform.localScale = new Vector3(enemy.enemyItemvo.ScaleX, enemy.enemyItemvo.ScaleY, enemy.enemyItemvo.ScaleZ);
                }
                if (sheepGameObj != null)
                {
                    UISprite sprite = sheepGameObj.GetComponent<UISprite>();
                    sprite.pivot = UIWidget.Pivot.Center;
                    sheepGameObj.SetActive(false);
                    Destroy(sheepGameObj);
                }
                sheepDic.Remove(strR);
                strR.RemoveBaseBuff(baseBuff);
            }
        }
    }

    //9号技能 增加斗士攻击力
    private void addEventListenerEvent9_0(object sender, ClientEventArgs ca)
    {
        // A null or empty soldier grid ends the handler before param is even read.
        if (DDPLogic.s_Instance.objArray == null || DDPLogic.s_Instance.objArray.Count <= 0)
        {
            return;
        }
        EffectParam9 param = ca.data as EffectParam9;
        int type = param.subType;
        float addSoldierAttack = param.addSoldierAttack;
        int continueTime = param.continueTime;
        SoldierItemModel soldier = null;
        float attack = 0f;
        // The loops index a fixed 4 by 7 grid, so objArray must have at least 4 rows, each with at
        // least 7 entries.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                soldier = DDPLogic.s_Instance.objArray[i][j];
                // Soldiers that are missing, cancelled, inactive or unable to move are skipped, as
                // are those whose _ballColor is 0.
                if (soldier == null || soldier.IsInCancalArray == true || !soldier.soldierStatus || !soldier.soldierIsCanMove || soldier._ballColor == 0)
                {
                    continue;
                }
                // Subtypes 0 and 2 apply the same bonus, and any other subtype changes nothing.
                if (type == 0)
                {
                        // The bonus is a fraction of base attack. For example, _attack 80 with
                        // addSoldierAttack 0.25 gives +20 for continueTime. It is applied only
                        // while the soldierPro object is active.
                        attack = soldier.GetsoldierItemInfoVo._attack * addSoldierAttack;
                        if (soldier.soldierPro.gameObject.activeSelf == true)
                        {
                            soldier.soldierPro.addAttackFun(attack, continueTime, param.skillNo, addSoldierAttack);
                        }
                }
                else if (type == 2)
                {
                        attack = soldier.GetsoldierItemInfoVo._attack * addSoldierAttack;
                        if (soldier.soldierPro.gameObject.activeSelf == true)
                        {
                            soldier.soldierPro.addAttackFun(attack, continueTime, param.skillNo, addSoldierAttack);
                        }
                }
            }
        }
    }

    //10号技能: 范围内的怪物受到伤害并减少攻击力
    private void addEventListenerEvent10_0(object sender, ClientEventArgs ca)
    {
        EffectParam10 param = ca.data as EffectParam10;
        List<string> tiles = param.tileList;
        string str = string.Empty;
        EnemyItemModel enemy;
        int valueHp = 0;
        float attack = 0f;
        // delAttack is the fraction of the enemy's _attack to remove while the debuff lasts.
        float canshu = param.delAttack;
        for (int i = 0; i < tiles.Count; i++)
        {
            str = tiles[i];
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
                int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
                attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
                valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.hurtHpMul, param.startHurtHp, enemy.enemyItemvo.defense);
                
                // The negative value makes addAttackFun lower attack. For example, delAttack 0.3
                // on _attack 50 gives -15 for continueTime, under the skill number's string.
                float doAttack = -1 * (canshu * enemy.enemyItemvo._attack);
                enemy.enemyPro.addAttackFun(doAttack, param.continueTime, param.skillNo.ToString());
                // No ring bonus is applied here before NpcChange, unlike the other area damage
                // handlers.
                EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
            }
        }
    }

    //11号技能
    private void addEventListenerEvent11(object sender, ClientEventArgs ca)
    {
        EffectParam11 param = ca.data as EffectParam11;
        List<string> tiles = param.tileList;
        string str = string.Empty;
        EnemyItemModel enemy;
        int valueHp = 0;
        float attack = 0f;
        // Only the damage actually applied to enemies with statusMove set is added up.
        int allHarmful = 0;    //所有斗士对全屏怪物的伤害总数
        for (int i = 0; i < tiles.Count; i++)
        {
            str = tiles[i];
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
                int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
                attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
                valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.hurtHpMul, param.startHurtHp, enemy.enemyItemvo.defense);
                float addAttack = FightDataService.Instance.GetRingSkill_75();
                valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
                EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
                allHarmful = allHarmful + valueHp;
            }
        }
        // The total is passed to ChangeHp once, after all hits. For example, three hits of 40, 60
        // and 100 pass 200.
        FightDataService.Instance.ChangeHp(allHarmful);
    }

    //12号技能 直接持续性的造成伤害
    private void addEventListenerEvent12_0(object sender, ClientEventArgs ca)
    {
        EffectParam12 param = ca.data as EffectParam12;
        // Every enemy present now is copied into the list, so the coroutine is unaffected by later
        // changes to the dictionary's keys.
        List<string> tiles = new List<string>();
        foreach (string str in EnemyItemManager.m_Instence._enemyObj.Keys)
        {
            tiles.Add(str);
        }
        StartCoroutine(Event_12_0(tiles, param));
    }

    //12号技能 直接持续性的造成伤害
    private IEnumerator Event_12_0(List<string> tiles, EffectParam12 effectParam)
    {
        yield return null;
        int valueHp = 0;
        float attack = 0;
        string str;
        EnemyItemModel enemy;
        for (int i = 0; i < tiles.Count; i++)
        {
            yield return null;
            str = tiles[i];
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                // Type-2 enemies and any enemy above the bingoHp fraction of max HP take formula
                // damage.
                if(enemy.enemyItemvo.enemyType == 2 || (float)enemy.enemyItemvo.hp/(float)enemy.enemyItemvo.maxHp > effectParam.bingoHp)
                {
                    string equip = DDPLogic.s_Instance.GetHeroInfoById(effectParam.heroId).getEquips();
                    int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
                    attack = (effectParam.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * effectParam.attackSkillMul;
                    valueHp = BattleValue.Instence.heroSkillAttackValue(attack, effectParam.hurtHpMul, effectParam.startHurtHp, enemy.enemyItemvo.defense);
                }
                else if((float)enemy.enemyItemvo.hp / (float)enemy.enemyItemvo.maxHp <= effectParam.bingoHp)
                {
                    // At or below the threshold, the damage equals the remaining hp. For example,
                    // bingoHp 0.25 with hp 40 of 200 (0.2) deals 40, before the ring bonus.
                    valueHp = enemy.enemyItemvo.hp;
                }
                float addAttack = FightDataService.Instance.GetRingSkill_75();
                valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
                EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
            }
        }
    }

    //13号 英雄增加攻击力
    private void addEventListenerEvent13_0(object sender, ClientEventArgs ca)
    {
        EffectParam13 param = ca.data as EffectParam13;
        float addSoldierAttack = param.addSoldierAttack;
        int continueTime = param.continueTime;
        SoldierItemModel soldier = null;
        float attack = 0f;
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 7; j++)
            {
                // Unlike addEventListenerEvent9_0, there is no null or empty check on objArray
                // before indexing the 4 by 7 grid.
                soldier = DDPLogic.s_Instance.objArray[i][j];
                if (soldier == null || soldier.IsInCancalArray == true || !soldier.soldierStatus || !soldier.soldierIsCanMove || soldier._ballColor == 0)
                {
                    continue;
                }
                // The same fraction-of-base-attack rule as skill 9 applies, with no subtype split.
                attack = soldier.GetsoldierItemInfoVo._attack * addSoldierAttack;
                if (soldier.soldierPro.gameObject.activeSelf == true)
                {
                    soldier.soldierPro.addAttackFun(attack, continueTime, param.skillNo , addSoldierAttack);
                }else
                {
                    // An inactive soldierPro is logged and that soldier gets no bonus.
                    Debug.LogError("soldier.soldierPro.gameObject.activeSelf == false ");
                }
            }
        }
    }

    //13号 怪物降低攻击力
    private void addEventListenerEvent13_1(object sender, ClientEventArgs ca)
    {
        EffectParam13 param = ca.data as EffectParam13;
        // The configured reduction is negated once, so each enemy's change comes out negative.
        float delAttack = -1 * param.delEnemyAttack;
        int continueTime = param.continueTime;
        foreach (string str in EnemyItemManager.m_Instence._enemyObj.Keys)
        {
            EnemyItemModel enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                // This scales enemyItemvo.attack rather than _attack. For example, attack 60 with
                // delEnemyAttack 0.2 gives -12 for continueTime.
                float doAttack = enemy.enemyItemvo.attack * delAttack;
                enemy.enemyPro.addAttackFun(doAttack, continueTime,param.skillNo.ToString());
            }
        }
    }

    //14号技能 范围性百分比伤害
    private void addEventListenerEvent14(object sender, ClientEventArgs ca)
    {
        EffectParam14 param = ca.data as EffectParam14;
        List<string> tiles = param.tileList;
        string str = string.Empty;
        EnemyItemModel enemy;
        int valueHp = 0;
        float attack = 0f;
        for (int i = 0; i < tiles.Count; i++)
        {
            str = tiles[i];
            if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
            {
                continue;
            }
            enemy = EnemyItemManager.m_Instence._enemyObj[str];
            if (enemy.statusMove)
            {
                string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
                int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
                attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
                valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.hurtHpMul, param.startHurtHp, enemy.enemyItemvo.defense);
                float addAttack = FightDataService.Instance.GetRingSkill_75();
                valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
                EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
            }
        }
    }

    //15号技能 百分比爆炸伤害
    private void addEventListenerEvent15(object sender, ClientEventArgs ca)
    {
        EffectParam15 param = ca.data as EffectParam15;
        // This is a single-target hit on param.tile, and it returns silently if no enemy is at
        // that key.
        string str = param.tile;
        EnemyItemModel enemy = null;
        int valueHp = 0;
        float attack = 0f;
        if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey(str))
        {
            return;
        }
        enemy = EnemyItemManager.m_Instence._enemyObj[str];
        if (enemy.statusMove)
        {
            string equip = DDPLogic.s_Instance.GetHeroInfoById(param.heroId).getEquips();
            int equipAddAttack = BattleValue.Instence.GetEquipAddAttack(equip);
            attack = (param.attack + equipAddAttack + Client.Instance().Data.InfiniteBattleUI.AttackandGUID_AddValue) * param.attackSkillMul;
            valueHp = BattleValue.Instence.heroSkillAttackValue(attack, param.hurtHpMul, param.startHurtHp, enemy.enemyItemvo.defense);
            float addAttack = FightDataService.Instance.GetRingSkill_75();
            valueHp = Mathf.FloorToInt(valueHp * (1 + addAttack));
            // The stun from unAttack is applied for stopTime before the damage is delivered.
            int time = param.stopTime;
            enemy.unAttack(time);
            EnemyItemManager.m_Instence.NpcChange(enemy, valueHp, 0);
        }
    }

    void OnDestroy()
    {
        // Clearing and nulling the map leaves nothing for later sheep calls to use. The coroutines
        // that would read it stop along with this component.
        sheepDic.Clear();
        sheepDic = null;
    }

    // Update is called once per frame
    void Update () 
	{
    }
}
