using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The hero skills' SubTypes from the start against the game-server stand-in: subtypes10 at
    // chapter 1 stage 4, whose heroes 13TS (ids 100TS) cast HeroSkill 120TS of type T, SubType S;
    // at chapter 2's first stage, heroes 1350-1354 (ids 10050-10054) cast 12050-12054.
    public class HeroSkillSubTypeTests
    {
        /// <summary>Logs in with subtypes10, enters stage 1-4 with the team and waits for the first wave's two bandits.</summary>
        static void Fight(GameFixture game, params string[] team)
        {
            BattleTests.Fight(game, "subtypes10", "secret10", team);
        }

        /// <summary>Fills the hero's energy, taps its icon and waits out the showcase.</summary>
        static void Cast(GameFixture game, long hero)
        {
            FightDataService.Instance.HeroAddEnergy(hero, 100);
            game.Do("click Hero_" + Client.Instance().Data.OutHeroInfoList.FindIndex(h => h.getHeroId() == hero));
            game.Until(() => PauseManager.Instance.Paused);
            game.Until(() => !PauseManager.Instance.Paused);
        }

        /// <summary>Takes the team from the formation into the fight and waits for the three enemies of stage 2-1.</summary>
        static void Enter(GameFixture game, params string[] team)
        {
            foreach (string hero in team) game.Do("click " + hero);
            game.Do("click EnterBtn");
            game.Until(() => EnemyItemManager.m_Instence != null && EnemyItemManager.m_Instence._enemyObj.Count == 3);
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
                Cast(game, 10003);
                game.Until(() => Count(game, "FightEffectManager", "Skill_12003_1/HeroSkill") == 3, 2);
                game.Until(() => EnemyHp().Contains(70));
                Assert.Contains(100, EnemyHp());
                // 3/1: the chosen area (the bandit struck, its row neighbours) takes 20 each second for 3 s; the other none
                List<int> before = EnemyHp();
                Cast(game, 10031);
                game.Do("wait 2");
                List<int> during = EnemyHp();
                game.Do("wait 2.5");
                List<int> after = EnemyHp();
                Assert.Equal(1, Enumerable.Range(0, 2).Count(i => after[i] == before[i]));
                Assert.Equal(before.Sum() - 60, after.Sum());
                Assert.True(during.Sum() > after.Sum()); // over time, not at once
                // 2/4: each hero gains 2 energy of 3, the caster's emptied bar too
                Cast(game, 10024);
                game.Do("wait 1");
                Assert.All(new[] { 0, 1, 2, 3 }, i => Assert.Equal(2f, FightDataService.Instance.FUIC.GetHICByPos(i).GetCurrentEnergy()));
                // 0/2: the struck bandit falls at once, though the skill deals 10
                Cast(game, 10002);
                game.Until(() => Count(game, "FightEffectManager", "Skill_12002_1/HeroSkill") == 1, 2); // its one cast sprite
                game.Until(() => EnemyItemManager.m_Instence._enemyObj.Count == 1, 2);
            }
            using (GameFixture game = new GameFixture())
            {
                Fight(game, "002_10021", "003_10022", "004_10023", "006_10025");
                int[] hp = FightDataService.Instance.MCurrentHp;
                for (int i = 0; i < 4; i++) FightDataService.Instance.ChangeHPByHeroNo(Client.Instance().Data.OutHeroInfoList[i].getHeroNo(), -200);
                // 2/2: 10 HP a second for 5 s on each hero
                Cast(game, 10022);
                game.Until(() => EnemySkillTests.Standing<Effect2>().Any(e => e.transform.GetChild(0).GetComponent<UISprite>().color.r < 0.5f)); // its Rgba tint
                game.Do("wait 1.5");
                int first = hp[0];
                game.Do("wait 2");
                Assert.True(hp[0] >= first + 15);
                game.Do("wait 2");
                // 2/3: the same, and no hero casts while it heals
                first = hp[1];
                Cast(game, 10023);
                game.Do("wait 1.5");
                Assert.False(FightDataService.Instance.CanTriggerSkill(10021));
                game.Do("wait 2");
                Assert.True(hp[1] >= first + 15);
                game.Do("wait 3");
                Assert.True(FightDataService.Instance.CanTriggerSkill(10021));
                // 2/1: the WD marker, and no harm to the heroes while it stands (5 s)
                Cast(game, 10021);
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
                Cast(game, 10025);
                game.Until(() => game.Do("show HPManager").Contains("HpManager/Yanyang"), 2);
                Assert.All(FightDataService.Instance.mBuffManager.mSuperBuffs, b => Assert.True(b.MInState == 2 && b.MRandom == 50));
            }
        }

        [Fact]
        public void TypesSixSevenAndNineBySubTypeFreezeAllTakeEmptyCellsCastAndSweepTheSoldiersFree()
        {
            using (GameFixture game = new GameFixture())
            {
                game.Server.World.Find("subtypes10").Element.Element("carbon").SetAttributeValue("carbonIndex", 2);
                game.Server.World.Find("subtypes10").Element.Element("carbon").SetAttributeValue("subCarbonIndex", 1);
                game.EnterMainCity("subtypes10", "secret10");
                // ValueType 1 in the hero info: the skill's damage (power × HurtHpMul × AttackSkillMul + StartHurtHp)
                game.Do("click jiangying");
                game.Until(() => game.Do("show HeroList").Contains("HeroId_012_1354_1354/HeroName"));
                Player.RunFor(0.2f);
                game.Do("click HeroList/HeroId_012_1354_1354");
                game.Until(() => game.Do("show UIC_6_HeroInfo/Skill0").Contains("Throws a frost lance: 90 damage"));
                game.Do("click BackButton");
                game.Do("click BackButton");

                game.EnterFormation(2, 1);
                Enter(game, "011_10053", "008_10050", "009_10051", "010_10052");
                // 9/2: the wind sweeps its fixed points, then the soldiers shed the Frost Shaman's
                // freeze before its 5 s are out
                game.Until(() => EnemySkillTests.Standing<BossEffectFrozen>().Count == 2);
                float frozen = Time.time;
                Cast(game, 10053);
                List<Vector3> swept = new List<Vector3>();
                game.Until(() => { swept.AddRange(EnemySkillTests.Standing<Effect9>().Select(e => e.transform.position)); return EnemySkillTests.Standing<BossEffectFrozen>().Count == 0; });
                Assert.Contains(swept, p => p.y == -100 && p.x > 180); // along the front row, then down
                Assert.True(Vector3.Distance(new Vector3(200, -350, -60), swept.Last()) < 0.1f);
                Assert.True(Time.time - frozen < 4.5f);
                // 6/3: the cast sprite at the hero (with a shake), then every enemy stops with its ice marker
                Transform scene = DDPLogic.s_Instance.SceneShake.transform;
                Vector3 rest = scene.localPosition;
                bool shook = false;
                Cast(game, 10050);
                game.Until(() => { shook |= scene.localPosition != rest; return EnemySkillTests.Standing<BuffControl>().Count == 3; });
                Assert.True(shook);
                Assert.All(EnemyItemManager.m_Instence._enemyObj.Values, e => Assert.False(e.CanReleaseSkill()));
                // 7/1: the target's cell and its two empty neighbours each take the frost
                Cast(game, 10051);
                game.Until(() => EnemySkillTests.Standing<Effect7>().Count == 3);
                // 7/4: a cast sprite at the hero, the storm a second later
                Cast(game, 10052);
                game.Until(() => game.Do("show FightEffectManager").Contains("Skill_12052_1/HeroSkill"));
                game.Until(() => game.Do("show FightEffectManager").Contains("Skill_12052_2/HeroSkill"));

                // 6/0 with IsParticle1: a particle flies (no sprite under it), the struck enemy gets the ice marker
                game.Do("click Button_Pause");
                game.Do("click QuitBtn");
                game.Until(() => Object.FindObjectOfType<SubCarbonUI>() != null);
                game.Do("wait 0.2");
                game.Do("click Current_1");
                game.Until(() => game.Do("show NewShowCarbonInfo").Contains("Times:"));
                game.Do("click EnterCarbon");
                Enter(game, "008_10050", "012_10054"); // the team of the last fight stands: 10054 in for 10050
                Cast(game, 10054);
                game.Until(() => EnemySkillTests.Standing<Transform>().Any(t => t.name.EndsWith("Skill_12054_1") && t.childCount == 0));
                game.Until(() => EnemySkillTests.Standing<BuffControl>().Any(b => b.name.EndsWith("Skill_12054_Buff")));
            }
        }
    }
}
