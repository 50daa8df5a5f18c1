using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The heroes' auras (ring skills, HeroSkill 13070-13082), the vampire troop (1201, Vampire_003)
    // and the eagle (troop 903, Summon_003) from the start: auras11 at stage 1-4.
    public class AuraVampireEagleTests
    {
        /// <summary>What a fight gives: the opening board's hammer and archer (attack, combo), an archer's combo left after its clear, the first hero's skill damage to an enemy, the second hero's heal.</summary>
        static int[] Measure(params string[] team)
        {
            using (GameFixture game = new GameFixture())
            {
                BattleTests.Fight(game, "auras11", "secret11", team);
                SoldierItemInfoVo hammer = BattleTests.Standing(101)[0].GetsoldierItemInfoVo;
                SoldierItemModel archer = BattleTests.Standing(201)[0];
                int[] seen = { hammer.attack, hammer.combo, archer.GetsoldierItemInfoVo.attack, archer.GetsoldierItemInfoVo.combo, 0, 0, 0 };
                List<QueryHeroInfoRe> heroes = Client.Instance().Data.OutHeroInfoList;
                foreach (EnemyItemModel e in EnemyItemManager.m_Instence._enemyObj.Values) e.enemyItemvo.hp = 10000; // no cascade fells them before the last arrow
                Dictionary<EnemyItemModel, int> hp = EnemyItemManager.m_Instence._enemyObj.Values.Distinct().ToDictionary(e => e, e => e.enemyItemvo.hp);
                FightDataService.Instance.HeroAddEnergy(heroes[0].getHeroId(), 100);
                game.Do("click Bubble(Clone)"); // 11001: damage to an enemy and its row neighbours
                game.Until(() => hp.Any(e => e.Key.enemyItemvo.hp < e.Value));
                seen[5] = hp.Max(e => e.Value - e.Key.enemyItemvo.hp);
                game.Do("wait 2");
                int heal = 0;
                OnChangeHpDelegate healed = (pos, amount) => { if (pos == 0 && amount > 0) heal = amount; };
                FightDataService.Instance.mOnChangeHp += healed;
                FightDataService.Instance.ChangeHPByHeroNo(heroes[0].getHeroNo(), -200);
                FightDataService.Instance.HeroAddEnergy(heroes[1].getHeroId(), 100);
                game.Do("click Bubble(Clone)"); // 13002: 10 HP for each living hero
                game.Until(() => heal > 0);
                FightDataService.Instance.mOnChangeHp -= healed;
                seen[6] = heal;
                DDPLogic.s_Instance.map.cancelArray.Add(archer);
                DDPLogic.s_Instance.cancelBlock(1);
                game.Until(() => archer.m_Model == null);
                seen[4] = archer.GetsoldierItemInfoVo.combo; // an arrow for each combo point
                return seen;
            }
        }

        [Fact]
        public void EachAuraRaisesItsSoldiersAttackAndComboOrTheSkillsDamageAndHeal()
        {
            int[] none = Measure("000_11001", "001_11002");
            // 70: hammers' attack x1.5; 78: archers' x2; 82: hammers' combo +1; 81: archers' +2
            int[] soldiers = Measure("002_11070", "003_11078", "004_11082", "005_11081");
            // 76: every soldier's attack x1.2; 75: skill damage x1.5; 77: skill heal x1.5
            int[] all = Measure("006_11076", "007_11075", "008_11077");
            Assert.Equal(new[] { 70, 1, 68, 1, 0 }, none.Take(5));
            Assert.Equal(new[] { 105, 2, 136, 3, 0, none[5], none[6] }, soldiers);
            Assert.Equal(new[] { 84, 1, 81, 1, 0, none[5] * 3 / 2, none[6] * 3 / 2 }, all);
        }

        [Fact]
        public void TheVampiresBloodOrbHealsTheirHeroAndTheEagleStrikesAnEnemy()
        {
            using (GameFixture game = new GameFixture())
            {
                BattleTests.Fight(game, "auras11", "secret11", "009_11012", "010_11009");
                Dictionary<EnemyItemModel, int> hp = EnemyItemManager.m_Instence._enemyObj.Values.Distinct().ToDictionary(e => e, e => e.enemyItemvo.hp);
                DDPLogic.s_Instance.map.cancelArray.AddRange(BattleTests.Standing(903).Take(2));
                DDPLogic.s_Instance.cancelBlock(1);
                game.Until(() => game.Do("show DDPLogic").Contains("fightSkill/Summon_003")); // the eagles fly at an enemy
                game.Until(() => !game.Do("show DDPLogic").Contains("fightSkill/Summon_003") && hp.Any(e => e.Key.enemyItemvo.hp < e.Value));
                FightDataService.Instance.ChangeHPByHeroNo(1412, -200);
                int hurt = FightDataService.Instance.MCurrentHp[0];
                DDPLogic.s_Instance.map.cancelArray.AddRange(BattleTests.Standing(1201).Take(2));
                DDPLogic.s_Instance.cancelBlock(1);
                game.Until(() => game.Do("show FightEffectManager").Contains("HeroSkill_1002_1")); // the blood orb flies to the hero
                game.Until(() => FightDataService.Instance.MCurrentHp[0] > hurt);
            }
        }
    }
}
