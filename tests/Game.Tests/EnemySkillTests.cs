using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The enemies' active skills from the start against the game-server stand-in: bosses09 in
    // chapter 2, whose stages hold an enemy for each skill Module, each cast by its trigger
    // (EnemyItem.xml 21-36, enemyInitiativeSkill.xml 2-17).
    public class EnemySkillTests
    {
        /// <summary>Logs in with bosses09, opens chapter 2's stage (made the current one) with the team and waits for its enemies.</summary>
        static void EnterStage(GameFixture game, int stage, params string[] team)
        {
            game.Server.World.Find("bosses09").Element.Element("carbon").SetAttributeValue("subCarbonIndex", stage);
            game.EnterMainCity("bosses09", "secret9");
            game.EnterFormation(2, stage, team);
            game.Do("click EnterBtn");
            game.Until(() => EnemyItemManager.m_Instence != null && EnemyItemManager.m_Instence._enemyObj.Count > 0);
        }

        /// <summary>The skill effects of this kind that stand.</summary>
        static List<T> Standing<T>() where T : Component
        {
            return Object.FindObjectsOfType<T>().Where(e => e.gameObject.activeInHierarchy).ToList();
        }

        static List<SoldierItemModel> Held()
        {
            return DDPLogic.s_Instance.objArray.SelectMany(row => row).Where(s => s != null && s.m_Model != null && !s.CanAddBuff()).ToList();
        }

        [Fact]
        public void SoldierSkillsHoldTheirSoldiersForTheirTimeByBirthTimerAndAttackCount()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterStage(game, 1, "000_9001", "001_9003");
                // 8, on birth: the Frost Shaman freezes two soldiers, which neither move nor match
                game.Until(() => Standing<BossEffectFrozen>().Count == 2);
                List<SoldierItemModel> frozen = Held();
                Assert.Equal(2, frozen.Count);
                Assert.All(frozen, s => Assert.False(s.MoveIs || s.checkIs));
                // 1, attack count: the Hexer's second attack turns two soldiers into sheep
                EnemyItemModel hexer = EnemyItemManager.m_Instence._enemyObj.Values.Single(e => e.enemyItemvo.No == "23");
                game.Until(() => Standing<BossEffectSheep>().Count == 2);
                Assert.Equal(0, hexer.attackCount);
                Assert.Equal(2, Held().Count(s => !s.m_Model.transform.Find("Soldier").gameObject.activeSelf));
                // 2, a timer ending in 100: the Storm Imp paralyses two soldiers once, 3 s after the start
                game.Until(() => Standing<BossEffectParalysis>().Count == 2);
                game.Do("wait 5.5");
                Assert.Empty(Standing<BossEffectFrozen>()); // thawed after 5 s
                Assert.Empty(Standing<BossEffectParalysis>());
                game.Do("wait 4");
                Assert.Empty(Standing<BossEffectParalysis>());
            }
        }

        static EnemyItemModel Enemy(string no)
        {
            return EnemyItemManager.m_Instence._enemyObj.Values.First(e => e.enemyItemvo.No == no);
        }

        [Fact]
        public void SkillsThatHurtFollowOwnHpARepeatingTimerAndThePlayersHp()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterStage(game, 2, "000_9001", "001_9003");
                EnemyItemModel gorgon = Enemy("24"), leech = Enemy("26");
                game.Do("wait 1");
                Assert.Empty(Standing<BossEffectStone>()); // at full HP
                // 2, a repeating timer: the Lice Rat sets a louse every 4 s, and lice spread
                game.Until(() => Standing<BossEffectLouse>().Count >= 3);
                // 5, the player's HP: once an enemy's blow lands, the Leech drains a hero into itself
                EnemyItemManager.m_Instence.NpcChange(leech, 300);
                game.Until(() => Standing<BossEffectLifeDraw>().Count == 1);
                game.Until(() => leech.enemyItemvo.hp > 305);
                // 4, own HP: the fighters cleared over the Gorgon's column bring it under 80%; a soldier turns to stone
                game.Do("drag SoldierTile_1_1 0 10");
                game.Until(() => Standing<BossEffectStone>().Count == 1);
                Assert.True(gorgon.enemyItemvo.hp <= 240);
                SoldierItemModel stone = Held().Single(s => !s.m_Model.transform.Find("Soldier").gameObject.activeSelf);
                game.Until(() => stone.m_Model == null); // the stone breaks: its piece leaves the board
            }
        }

        [Fact]
        public void BuffsOnTheirCastersShieldHealAndThrowBlowsBack()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterStage(game, 5, "000_9001", "002_9060");
                EnemyItemModel knight = Enemy("33"), nymph = Enemy("34"), mage = Enemy("35");
                // 8, on birth: the Shade Knight's dark shield takes three hits, then breaks
                game.Until(() => Standing<BossEffectDarkShield>().Count == 1);
                for (int i = 0; i < 3; i++) EnemyItemManager.m_Instence.NpcChange(knight, 50);
                game.Do("wait 1");
                Assert.Equal(300, knight.enemyItemvo.hp);
                Assert.Empty(Standing<BossEffectDarkShield>());
                EnemyItemManager.m_Instence.NpcChange(knight, 50);
                Assert.Equal(250, knight.enemyItemvo.hp);
                // 4, own HP at or under 70%: the Spring Nymph heals 5% of its health each second
                EnemyItemManager.m_Instence.NpcChange(nymph, 14000);
                game.Until(() => Standing<BossEffectDarkSpring>().Count == 1);
                game.Until(() => nymph.enemyItemvo.hp >= 8000);
                // 1, every attack: the Mirror Mage's dark mirror throws half of a soldier's blow back at its hero
                game.Until(() => Standing<BossEffectDarkMi>().Count > 0);
                int hp = FightDataService.Instance.MCurrentHp[0];
                Assert.True(mage.HasDarkMi(100, 1001)); // as a fighter's blow reports it
                Assert.True(FightDataService.Instance.MCurrentHp[0] <= hp - 50);
            }
        }

        [Fact]
        public void TheHotGasHastensItsCasterAndTheDispelEndsIt()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterStage(game, 6, "000_9001", "002_9060");
                foreach (EnemyItemModel bandit in EnemyItemManager.m_Instence._enemyObj.Values.Distinct().ToList()) EnemyItemManager.m_Instence.NpcChange(bandit, 1000);
                game.Until(() => EnemyItemManager.m_Instence._enemyObj.Values.Any(e => e.enemyItemvo.No == "36"));
                EnemyItemModel drake = Enemy("36");
                game.Until(() => Standing<BossEffectHotGas>().Count == 1); // 8, on the boss's birth
                float cast = Time.time;
                Assert.Equal(0.5f, drake.enemyItemvo.distancetime, 2); // attacks twice as often
                // the type-60 skill of 9060 ends it long before its 10 s
                FightDataService.Instance.HeroAddEnergy(9060, 100);
                game.Do("click BubbleSkillManger/Bubble(Clone)");
                game.Until(() => Standing<BossEffectHotGas>().Count == 0);
                Assert.True(Time.time - cast < 8);
                Assert.Equal(1f, drake.enemyItemvo.distancetime, 2);
                Assert.True(drake.statusMove);
            }
        }

        [Fact]
        public void BoardSkillsFollowBirthCompanionAndHeroSkillAndBlockTheirColumns()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterStage(game, 3, "000_9001", "001_9003");
                EnemyItemModel troll = Enemy("27");
                // 8, on birth: the Ice Golem freezes two neighbouring columns; a swap between them is refused
                game.Until(() => Standing<BossEffectColFrozen>().Count == 1);
                int col = int.Parse(Standing<BossEffectColFrozen>()[0].Cols.Split('_')[0]);
                Assert.True(InitiativeEnemySkill._Instance.HasColFrozen(col + 1, col));
                game.Do("drag SoldierTile_0_" + col + " 10 0");
                Assert.DoesNotContain("choose_0", game.Do("show Board"));
                // 3, a companion: beside the Cloud Witch the Snow Troll snows at once, before its third attack (code 1)
                game.Until(() => Standing<BossEffectSnowBall>().Count == 2);
                Assert.InRange(troll.attackCount, 1, 2);
                BossEffectSnowBall snow = Standing<BossEffectSnowBall>()[0];
                Assert.True(InitiativeEnemySkill._Instance.HasSnowIce(int.Parse(snow.Tile.Split('_')[0]), int.Parse(snow.Tile.Split('_')[1])));
                // 6, a hero's skill: the Cloud Witch answers with a dark cloud
                Assert.Empty(Standing<BossEffectDarkCloud>());
                FightDataService.Instance.HeroAddEnergy(9001, 100);
                game.Do("click Bubble(Clone)");
                game.Until(() => Standing<BossEffectDarkCloud>().Count == 1);
            }
        }

        [Fact]
        public void CasterSkillsFollowATimerOwnHpAndTheHpSkillThreshold()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterStage(game, 4, "000_9001", "001_9003");
                EnemyItemModel phoenix = Enemy("31"), treant = Enemy("32");
                // 2, a timer ending in 100: the Sand Wyrm buries one column once, 2 s after the start
                game.Until(() => Standing<BossEffectColSand>().Count == 1);
                Assert.True(InitiativeEnemySkill._Instance.HasColSand(Standing<BossEffectColSand>()[0].Col));
                // 9, the HP skill: the Treant grows at each hit while above half its health, and no more below it
                Vector3 size = treant.m_Model.transform.localScale;
                EnemyItemManager.m_Instence.NpcChange(treant, 100);
                game.Do("wait 1");
                Assert.True(treant.m_Model.transform.localScale.x > size.x);
                size = treant.m_Model.transform.localScale;
                EnemyItemManager.m_Instence.NpcChange(treant, 100);
                game.Do("wait 1");
                Assert.True(treant.m_Model.transform.localScale.x > size.x);
                // 4, own HP at or under 30%: the Phoenix is reborn, its model hidden and its health raised, then back
                EnemyItemManager.m_Instence.NpcChange(phoenix, 2200);
                game.Until(() => phoenix.enemyItemvo.hp == 4500);
                Assert.False(phoenix.m_Model.transform.Find("enemyModel").gameObject.activeSelf);
                game.Until(() => phoenix.m_Model.transform.Find("enemyModel").gameObject.activeSelf);
                Assert.Equal(3000, phoenix.enemyItemvo.maxHp);
                game.Do("wait 5");
                Assert.Empty(Standing<BossEffectColSand>());
            }
        }
    }
}
