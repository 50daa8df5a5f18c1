using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    // The hero skills' SubTypes from the start against the game-server stand-in: subtypes10 at
    // chapter 1 stage 4, whose heroes 13TS (ids 100TS) cast HeroSkill 120TS of type T, SubType S.
    public class HeroSkillSubTypeTests
    {
        /// <summary>Logs in with subtypes10, enters stage 1-4 with the team and waits for the first wave's two bandits.</summary>
        static void Fight(GameFixture game, params string[] team)
        {
            game.EnterMainCity("subtypes10", "secret10");
            game.EnterFormation(1, 4, team);
            game.Do("click EnterBtn");
            game.Until(() => game.Do("show PlotManager").Contains("Scout"));
            game.Do("click PlotManager");
            game.Do("click PlotManager");
            game.Until(() => EnemyItemManager.m_Instence._enemyObj.Count == 2);
        }

        /// <summary>Fills the hero's energy, taps its icon and waits out the showcase.</summary>
        static void Cast(GameFixture game, long heroId, int place)
        {
            FightDataService.Instance.HeroAddEnergy(heroId, 100);
            game.Do("click Hero_" + place);
            game.Until(() => PauseManager.Instance.Paused);
            game.Until(() => !PauseManager.Instance.Paused);
        }

        static List<int> EnemyHp()
        {
            return EnemyItemManager.m_Instence._enemyObj.Values.Select(e => e.enemyItemvo.hp).ToList();
        }

        static int Count(GameFixture game, string path, string name)
        {
            return game.Do("show " + path).Split('\n').Count(l => l.Contains(name));
        }

        [Fact]
        public void DamageEnergyHealAndBuffSubTypesRunOnTheBoard()
        {
            using (GameFixture game = new GameFixture())
            {
                Fight(game, "001_10003", "000_10002", "007_10031", "005_10024");
                // 0/3: three cast sprites side by side, then 30 damage to the struck bandit
                Cast(game, 10003, 0);
                game.Until(() => Count(game, "FightEffectManager", "Skill_12003_1/HeroSkill") == 3, 2);
                game.Until(() => EnemyHp().Contains(70));
                Assert.Contains(100, EnemyHp());
                // 3/1: the chosen area (the bandit struck, its row neighbours) takes 20 each second for 3 s; the other none
                List<int> before = EnemyHp();
                Cast(game, 10031, 2);
                game.Do("wait 2");
                List<int> during = EnemyHp();
                game.Do("wait 2.5");
                List<int> after = EnemyHp();
                Assert.Equal(1, Enumerable.Range(0, 2).Count(i => after[i] == before[i]));
                Assert.Equal(before.Sum() - 60, after.Sum());
                Assert.True(during.Sum() > after.Sum()); // over time, not at once
                // 2/4: each hero gains 2 energy of 3, the caster's emptied bar too
                Cast(game, 10024, 3);
                game.Do("wait 1");
                Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.Equal(2f, FightDataService.Instance.FUIC.GetHICByPos(i).GetCurrentEnergy()));
                // 0/2: the struck bandit falls at once, though the skill deals 10
                Cast(game, 10002, 1);
                game.Until(() => Count(game, "FightEffectManager", "Skill_12002_1/HeroSkill") == 1, 2); // its one cast sprite
                game.Until(() => EnemyItemManager.m_Instence._enemyObj.Count == 1, 2);
            }
            using (GameFixture game = new GameFixture())
            {
                Fight(game, "002_10021", "003_10022", "004_10023", "006_10025");
                int[] hp = FightDataService.Instance.MCurrentHp;
                for (int i = 0; i < 4; i++) FightDataService.Instance.ChangeHPByHeroNo(Client.Instance().Data.OutHeroInfoList[i].getHeroNo(), -200);
                // 2/2: 10 HP a second for 5 s on each hero
                Cast(game, 10022, 1);
                game.Do("wait 1.5");
                int first = hp[0];
                game.Do("wait 2");
                Assert.True(hp[0] >= first + 15);
                game.Do("wait 2");
                // 2/3: the same, and no hero casts while it heals
                first = hp[1];
                Cast(game, 10023, 2);
                game.Do("wait 1.5");
                Assert.False(FightDataService.Instance.CanTriggerSkill(10021));
                game.Do("wait 2");
                Assert.True(hp[1] >= first + 15);
                game.Do("wait 3");
                Assert.True(FightDataService.Instance.CanTriggerSkill(10021));
                // 2/1: the WD marker, and no harm to the heroes while it stands (5 s)
                Cast(game, 10021, 0);
                game.Until(() => game.Do("show HPManager").Contains("HpManager/WD"), 2);
                int[] held = (int[])hp.Clone();
                for (int i = 0; i < 4; i++) FightDataService.Instance.ChangeHPByHeroNo(Client.Instance().Data.OutHeroInfoList[i].getHeroNo(), -50);
                game.Do("wait 3");
                Assert.Equal(held, hp);
                game.Do("wait 3");
                int left = hp[0];
                FightDataService.Instance.ChangeHPByHeroNo(1321, -50); // it has ended
                Assert.Equal(left - 50, hp[0]);
                // 2/5: the YanYang marker, and each blow kept off at RanNum percent for 5 s
                Cast(game, 10025, 3);
                game.Until(() => game.Do("show HPManager").Contains("HpManager/Yanyang"), 2);
                Assert.All(FightDataService.Instance.mBuffManager.mSuperBuffs, b => Assert.True(b.MInState == 2 && b.MRandom == 50));
            }
        }
    }
}
