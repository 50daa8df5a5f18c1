using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The enemies' active skills from the start against the game-server stand-in: bosses09 in
    // chapter 2, whose stages hold an enemy for each skill Module, each cast by its trigger
    // (EnemyItem.xml 21-40, enemyInitiativeSkill.xml 2-17).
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
        internal static List<T> Standing<T>() where T : Component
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

        /// <summary>
        /// The drag of a swap of two movable soldiers after which the board clears a run of at least
        /// length, whose cleared cells cover the given columns; null when the board holds none.
        /// </summary>
        static string Swap(int length, params int[] cols)
        {
            List<List<SoldierItemModel>> board = DDPLogic.s_Instance.objArray;
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 7; c++)
                    foreach (int[] d in new[] { new[] { -1, 0 }, new[] { 0, 1 } })
                    {
                        int r2 = r + d[0], c2 = c + d[1];
                        if (r2 < 0 || c2 > 6) continue;
                        int[,] colour = new int[4, 7];
                        for (int i = 0; i < 4; i++)
                            for (int j = 0; j < 7; j++)
                                colour[i, j] = board[i][j] != null && board[i][j].m_Model != null && board[i][j].MoveIs ? board[i][j]._ballColor : -1 - i * 7 - j;
                        if (colour[r, c] < 0 || colour[r2, c2] < 0) continue;
                        int t = colour[r, c]; colour[r, c] = colour[r2, c2]; colour[r2, c2] = t;
                        int longest = 0;
                        HashSet<int> cleared = new HashSet<int>();
                        for (int i = 0; i < 4; i++)
                            for (int j = 0; j < 7; j++)
                                foreach (int[] e in new[] { new[] { 0, 1 }, new[] { 1, 0 } })
                                {
                                    int n = 0;
                                    while (i + n * e[0] < 4 && j + n * e[1] < 7 && colour[i + n * e[0], j + n * e[1]] == colour[i, j]) n++;
                                    if (n < 3) continue;
                                    longest = System.Math.Max(longest, n);
                                    for (int k = 0; k < n; k++) cleared.Add(j + k * e[1]);
                                }
                        if (longest >= length && cols.All(cleared.Contains))
                            return "drag SoldierTile_" + r + "_" + c + " " + d[1] * 10 + " " + -d[0] * 10;
                    }
            return null;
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
                XMLManager.Instance.EnemyItemXmlClass.GetText("36").random = 2; // the drake's interval: 1 s and up to 2 s more a charge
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
        public void SkillsFollowAFourClearAndHpAtOrAboveTheirFraction()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterStage(game, 7, "000_9001", "001_9003");
                EnemyItemModel warden = Enemy("38");
                // 5, direction 0: at an enemy's blow while the first hero has 80% or more, the Frost Lurker freezes a hero
                game.Until(() => Standing<BossEffectHeroFrozen>().Count == 1);
                Assert.True(FightDataService.Instance.MCurrentHp[0] >= 0.8f * FightDataService.Instance.MMaxHp[0]);
                // 7, a clear of four or five: the Thunder Imp paralyses two soldiers (the opening board
                // holds no four: swaps until its refills make one)
                Assert.Empty(Standing<BossEffectParalysis>());
                for (int i = 0; i < 10 && DDPLogic.s_Instance.FourCancelNum + DDPLogic.s_Instance.FiveCancelNum == 0; i++)
                {
                    game.Do(Swap(4) ?? Swap(3));
                    game.Do("wait 1.5");
                }
                game.Until(() => Standing<BossEffectParalysis>().Count == 2);
                // 4, direction 0: a hit that leaves the Rime Warden at half its health or more freezes two soldiers
                EnemyItemManager.m_Instence.NpcChange(warden, 100);
                game.Until(() => Standing<BossEffectFrozen>().Count == 2);
                Assert.True(warden.enemyItemvo.hp >= 500);
            }
        }

        [Fact]
        public void TheBigBossStageShowsItsOrnamentBringsBackTheBarAtTheRebirthAndSpreadsTheFighters()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterStage(game, 8, "000_9001", "001_9003");
                // the stage's Ornament: a sprite each beside the background
                string bg = game.Do("show FightBG");
                Assert.Contains("sprite \"reeds\"", bg);
                Assert.Contains("sprite \"stump\"", bg);
                // 4, own HP at or under 30%: the boss is reborn, its bar filled anew for the raised health (else 4500 of 3000 would be 645 wide), then for its own
                EnemyItemModel boss = Enemy("40");
                Transform bar = BossHPControl.Instance.BossHp.transform;
                EnemyItemManager.m_Instence.NpcChange(boss, 2400);
                Assert.Equal(4500, boss.enemyItemvo.hp);
                Assert.Equal(430, bar.localScale.x);
                Assert.True(bar.gameObject.activeInHierarchy);
                game.Until(() => boss.m_Model.transform.Find("enemyModel").gameObject.activeSelf);
                Assert.Equal(3000, boss.enemyItemvo.hp);
                Assert.Equal(430, bar.localScale.x);
                // a boss_* Module over four cells: the fighters of a clear over columns 3 and 4 walk to their own column's cell of it, not to its middle
                Dictionary<string, Vector3> cells = EnemyItemManager.m_Instence._attackSceneView.BossPointList;
                game.Do(Swap(3, 3, 4));
                game.Until(() => new[] { "0_3", "0_4" }.All(cell => Object.FindObjectsOfType<ModelControl>().Any(m =>
                    Mathf.Abs(m.transform.position.x - cells[cell].x) < 1 && Mathf.Abs(m.transform.position.y - cells[cell].y + 35) < 1)));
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
