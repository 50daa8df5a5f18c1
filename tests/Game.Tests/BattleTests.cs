/*
 * End-to-end tests of the campaign fight, each run inside its own GameFixture, which the using
 * block disposes. StartFight edits the test server's account XML, logs in, fills the formation and
 * presses Enter. EnterFight then waits for the built board, and Fight also closes the stage plot
 * and waits for the first wave. AuraVampireEagleTests reuses Fight and Standing. The tests drive
 * the game through game.Do text commands (click, drag, press, wait, show), poll with game.Until,
 * and read shared singletons such as DDPLogic.s_Instance, EnemyItemManager.m_Instence and
 * FightDataService.Instance.
 */
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The campaign fight from the start against the game-server stand-in: chapter 1 stage 4 with
    // heroes 5001 (troop 101) and 5002 (troop 201), the waves of CarbonFight_1 (two bandits, then
    // the boss), the board of InitBall. The first fight's tutorial is marked done on the device,
    // so the fight is the plain campaign one. Random is reseeded by Player.Reset.
    public class BattleTests
    {
        /// <summary>
        /// Always reads player01's record, whatever account the test logs in with. The element
        /// returned is live, so attribute changes made through it alter what the test server holds
        /// and answers from then on.
        /// </summary>
        static XElement Account(GameFixture game, string part)
        {
            return game.Server.World.Find("player01").Element.Element(part);
        }

        /// <summary>Logs in (player01 unless named), opens the stage's formation with the team (5001 and 5002 unless named) and presses Enter.</summary>
        static void StartFight(GameFixture game, System.Action beforeEnter = null, int stage = 4, string account = "player01", string password = "secret1", params string[] team)
        {
            game.Server.World.Find(account).Element.Element("guide").SetAttributeValue("rate", "1,2,8"); // the guide record: the movie, the first fight and the naming done
            game.EnterMainCity(account, password);
            // When no team is passed, params gives an empty array, never null, so the default pair
            // of hero ids 5001 and 5002 is used.
            game.EnterFormation(1, stage, team.Length > 0 ? team : new[] { "000_5001", "001_5002" });
            // beforeEnter runs with the formation open and before Enter is pressed. A test can use
            // it to check the formation or to change server data that only the start request will
            // meet.
            if (beforeEnter != null) beforeEnter();
            game.Do("click EnterBtn");
        }

        /// <summary>Starts the fight and waits for its board.</summary>
        static void EnterFight(GameFixture game, string account = "player01", string password = "secret1", params string[] team)
        {
            StartFight(game, null, 4, account, password, team);
            // objArray holds one list per board row, and the tests index it [row][col] over 4 rows
            // of 7 cells. A count of 4 therefore means the board has been built.
            game.Until(() => DDPLogic.s_Instance != null && DDPLogic.s_Instance.objArray.Count == 4);
        }

        /// <summary>Starts the fight, ends the stage plot and waits for the first wave's two bandits.</summary>
        internal static void Fight(GameFixture game, string account = "player01", string password = "secret1", params string[] team)
        {
            EnterFight(game, account, password, team);
            // The 'Scout' title shows the stage plot has begun. The first click finishes its line
            // and the second ends it, as TheOpeningLocksInput... checks.
            game.Until(() => game.Do("show PlotManager").Contains("Scout"));
            game.Do("click PlotManager");
            game.Do("click PlotManager");
            // Two entries means the first wave's two bandits are on the field and the fight proper
            // has started.
            game.Until(() => EnemyItemManager.m_Instence._enemyObj.Count == 2);
        }

        /// <summary>The board's objects that are not soldiers (the click effect, the hint markers).</summary>
        static int Markers()
        {
            // Counts Soldier2D children that carry the default name a GameObject gets when made
            // without one. Tests compare this count before and after an event rather than
            // expecting a fixed number.
            return DDPLogic.s_Instance.GetComponentsInChildren<Soldier2D>().Count(a => a.gameObject.name == "New Game Object");
        }

        static int Ball(int row, int col)
        {
            // _ballColor holds the troop number of the soldier in that cell, such as 101 or 201
            // here.
            return DDPLogic.s_Instance.objArray[row][col]._ballColor;
        }

        [Fact]
        public void TheStartReplyLoadsTheStageWavesAndBuildsTheBoard()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterFight(game);
                Assert.Equal("FightScenes", Application.loadedLevelName);
                // 28 tiles on each side matches the 4 by 7 board.
                Assert.Equal(28, SoldierGridManager.Instance.mSoldierTileDic.Count);
                Assert.Equal(28, SoldierGridManager.Instance.mEnemyTileDic.Count);
                // The opening board is InitBall's layout of the two troops.
                Assert.Equal(101, DDPLogic.s_Instance.objArray[0][0]._ballColor);
                Assert.Equal(201, DDPLogic.s_Instance.objArray[0][2]._ballColor);
                // Two waves, loaded from the stage's fight data when the start reply arrives.
                Assert.Equal(2, XMLManager.getInstance().FightLoadXml.mWaveDic.Count);
            }
        }

        [Fact]
        public void WithNoFightsLeftTheStartIsRefusedWithItsText()
        {
            using (GameFixture game = new GameFixture())
            {
                // Spent on another device after the stage panel showed the attempts.
                StartFight(game, () => Account(game, "stages").Elements("stage").Single(e => (int)e.Attribute("stepNo") == 4).SetAttributeValue("used", 10));
                game.Until(() => game.Do("show PromptManager/Text").Contains("No fights left today."));
                // The refusal leaves the client on the stage scene instead of loading FightScenes.
                Assert.Equal("CarbonSub_1", Application.loadedLevelName);
            }
        }

        [Fact]
        public void TheOpeningLocksInputForTheStagePlotThenTheEnemiesAttack()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterFight(game);
                game.Until(() => game.Do("show TopHpInfoManager/WavePanel").Contains("Wave: \"Wave 1\""));
                Assert.Contains("PlotManager/Title: \"Scout\"", game.Do("show PlotManager"));
                // HugeCollider in FightController is the input lock held while the plot runs; its
                // absence at 595 shows input is free again.
                Assert.Contains("HugeCollider", game.Do("show FightController"));
                string hud = game.Do("show HeroInCenter");
                Assert.Contains("Hero_0/Icon: sprite \"wangpailieren\"", hud);
                Assert.Contains("Hero_1/Energy: slider 0", hud);
                // 479/479 is full HP, before any bandit has struck.
                Assert.Contains("Hp_0/Label: \"479/479\"", hud);
                Assert.Contains("Kills/Max: \"/3\"", game.Do("show TopHpInfoManager/NomalInfo"));

                game.Do("click PlotManager"); // the rest of the line
                game.Do("click PlotManager"); // the plot ends
                Assert.DoesNotContain("HugeCollider", game.Do("show FightController"));
                Assert.True(RoleDataService.Instance.Fighting);
                game.Do("wait 3");
                // Three seconds after the plot ends the bandits have attacked, so the hero's HP
                // label no longer reads full.
                Assert.DoesNotContain("Hp_0/Label: \"479/479\"", game.Do("show HeroInCenter"));
            }
        }

        [Fact]
        public void ASwapWithoutAMatchSwapsBackAndAnIdleBoardHints()
        {
            using (GameFixture game = new GameFixture())
            {
                Fight(game);
                GameObject model = DDPLogic.s_Instance.objArray[3][6].m_Model;
                // A drag of -10 on x moves the soldier at 3_6 left onto 3_5.
                game.Do("drag SoldierTile_3_6 -10 0"); // 101 onto 201: no three in a line
                game.Do("wait 0.3");
                // 270 is the cell's own x. Below 260 after 0.3 s means the model is mid-swap, and
                // one second later it is back at 270, with both cells keeping their colours.
                Assert.True(model.transform.position.x < 260); // on its way left
                game.Do("wait 1");
                Assert.Equal(270, model.transform.position.x, 0);
                Assert.Equal(201, Ball(3, 5));
                Assert.Equal(101, Ball(3, 6));
                DDPLogic.s_Instance.objArray[1][2].MoveIs = false; // held by an enemy's skill
                game.Do("drag SoldierTile_1_2 0 10");
                game.Do("wait 1");
                // With MoveIs false the drag is ignored, so 1_2 still holds 101.
                Assert.Equal(101, Ball(1, 2));
                int markers = Markers();
                game.Do("wait 5"); // idle: the two hint markers show a possible swap
                Assert.Equal(markers + 2, Markers());
            }
        }

        [Fact]
        public void AMatchCountsTheComboFillsEnergyAndRefillsTheBoard()
        {
            using (GameFixture game = new GameFixture())
            {
                Fight(game);
                game.Do("drag SoldierTile_1_2 0 10"); // 101 up: three in row 0, three 201 in row 1
                game.Do("wait 0.6");
                Assert.Contains("Combo/Combo1: sprite", game.Do("show ComboManager"));
                Assert.True(DDPLogic.s_Instance.MaxCancelCombo >= 1);
                // The first swap clears two lines of three, so at least 6 balls; cascades from the
                // refill can add more, hence >= rather than ==.
                Assert.True(DDPLogic.s_Instance.CancelBallNum >= 6);
                game.Do("wait 1");
                string icons = game.Do("show FightBottomItem");
                // The trailing newline anchors the match, so a partly filled bar such as "slider
                // 0.4" is not mistaken for an empty one.
                Assert.DoesNotContain("Hero_0/Energy: slider 0\n", icons);
                Assert.DoesNotContain("Hero_1/Energy: slider 0\n", icons);
                // After the refill every cell of the 4 by 7 board holds one of the team's two
                // troops, with no gaps left.
                for (int r = 0; r < 4; r++)
                {
                    for (int c = 0; c < 7; c++)
                    {
                        Assert.True(Ball(r, c) == 101 || Ball(r, c) == 201);
                    }
                }
            }
        }

        [Fact]
        public void ClearedSoldiersStrikeTheEnemyOfTheirColumnAndTheNextWaveComes()
        {
            using (GameFixture game = new GameFixture())
            {
                Fight(game);
                // Enemies are keyed "row_column"; 0_2 is the bandit over column 2, the column
                // cleared by the upward swap at 1_2.
                EnemyItemModel bandit = EnemyItemManager.m_Instence._enemyObj["0_2"];
                game.Do("drag SoldierTile_1_2 0 10");
                game.Until(() => bandit.enemyItemvo.hp < 100);
                Assert.Contains("FlyingNum/Num_0: sprite \"num", game.Do("show HPManager"));
                // statusMove turning false marks the bandit's death. Its key then leaves _enemyObj
                // and DieEnemy counts it under key 11.
                game.Until(() => !bandit.statusMove);
                Assert.False(EnemyItemManager.m_Instence._enemyObj.ContainsKey("0_2"));
                Assert.Equal(1, EnemyItemManager.m_Instence.DieEnemy[11]);
                // Digit_3 of the kill counter reading 1 shows the HUD counted the kill.
                game.Until(() => game.Do("show Kills").Contains("Digit_3/Label: \"1\""));
            }
        }

        [Fact]
        public void EachTroopKindsClearAttacksAnEnemyAndLeavesTheBoard()
        {
            // troops08's heroes lead riders (701), summoners (901, the bear), archers (201, shootArrow) and
            // assassins (501); the opening board holds the first two heroes' troops
            foreach (string[] team in new[] { new[] { "002_8007", "003_8009" }, new[] { "000_8002", "001_8005" } })
            {
                using (GameFixture game = new GameFixture())
                {
                    Fight(game, "troops08", "secret8", team);
                    foreach (int troop in Client.Instance().Data.OutHeroInfoList.Select(h => h.getSoldierNo()).ToList())
                    {
                        // Two standing soldiers are pushed into cancelArray and cleared directly
                        // with cancelBlock(1), with no swap needed. Take(2) keeps the clear small,
                        // so the other troop's turn still finds soldiers.
                        System.Collections.Generic.List<SoldierItemModel> cleared = Standing(troop).Take(2).ToList();
                        // Enemy HP is snapshotted per troop. Distinct is used because one enemy
                        // may sit under more than one key in _enemyObj.
                        System.Collections.Generic.Dictionary<EnemyItemModel, int> hp = EnemyItemManager.m_Instence._enemyObj.Values.Distinct().ToDictionary(e => e, e => e.enemyItemvo.hp);
                        Assert.Equal(2, cleared.Count);
                        DDPLogic.s_Instance.map.cancelArray.AddRange(cleared);
                        DDPLogic.s_Instance.cancelBlock(1);
                        // Done once both models are gone and some enemy has lost HP or stopped
                        // moving, that is, died from the strike.
                        game.Until(() => cleared.All(s => s.m_Model == null) && hp.Any(e => e.Key.enemyItemvo.hp < e.Value || !e.Key.statusMove));
                    }
                }
            }
        }

        /// <summary>The soldiers of a troop that stand still on the board.</summary>
        internal static System.Collections.Generic.List<SoldierItemModel> Standing(int troop)
        {
            // Keeps soldiers that have a model, belong to the troop, have checkIs and FillMapIs
            // set and IsInCancalArray clear. The result is a snapshot list, so later clears do not
            // change it.
            return DDPLogic.s_Instance.objArray.SelectMany(row => row).Where(s => s != null && s.m_Model != null && s._ballColor == troop && s.checkIs && s.FillMapIs && !s.IsInCancalArray).ToList();
        }

        [Fact]
        public void ClearingEveryWaveWinsTheFight()
        {
            using (GameFixture game = new GameFixture())
            {
                Fight(game);
                FightWinOrLoseGroup end = EnemyItemManager.m_Instence.WINORLOSEGROUP;
                // Swaps over the enemies' columns until the bandits and the boss have fallen.
                string[] swaps = { "SoldierTile_1_2 0 10", "SoldierTile_1_3 0 10", "SoldierTile_1_4 0 10", "SoldierTile_2_3 0 10", "SoldierTile_1_3 10 0", "SoldierTile_1_4 -10 0" };
                // Cycles the six swaps, with 1.5 s between them for clears and enemy moves, until
                // the result group shows, giving up after 60 drags.
                for (int i = 0; !end.gameObject.activeSelf && i < 60; i++)
                {
                    game.Do("drag " + swaps[i % swaps.Length]);
                    game.Do("wait 1.5");
                }
                Assert.True(end.gameObject.activeSelf);
                // Three deaths in all: the two bandits and the boss.
                Assert.Equal(3, EnemyItemManager.m_Instence.DieEnemy.Values.Sum());
                Assert.True(FightGameState.Instance.mIsClosed);
                // The win sends the end-fight request to the server.
                Assert.Contains(game.Server.Received, f => f.MessageId == ServerMessage.SERVER_ENDFIGHT_REQ);
                game.Do("wait 5");
                Assert.Empty(InitiativeEnemySkill._Instance.EnemySpecialSkill); // the boss's freeze ends after the win too
            }
        }

        [Fact]
        public void WhenAllHeroesFallTheReviveIsOfferedAndDecliningLoses()
        {
            using (GameFixture game = new GameFixture())
            {
                Fight(game);
                // 1001 and 1002 are the heroes' numbers, while 5001 and 5002 elsewhere are their
                // ids. Dropping one hero by 1000 kills it, but one living hero keeps the fight
                // going.
                FightDataService.Instance.ChangeHPByHeroNo(1001, -1000);
                game.Do("wait 0.2");
                Assert.Contains("sprite \"dienomal", game.Do("show DDPLogic"));
                Assert.False(EnemyItemManager.m_Instence.fightOverIs());
                FightDataService.Instance.ChangeHPByHeroNo(1002, -1000);
                // With both heroes down the revive panel offers a revive at cost 20, and
                // fightOverIs becomes true.
                game.Until(() => game.Do("show Reborn").Contains("Cost: \"20\""));
                Assert.True(EnemyItemManager.m_Instence.fightOverIs());
                // Declining shows the result group and, a little later, sends the end-fight
                // request.
                game.Do("click ButtonCancel");
                Assert.True(Object.FindObjectOfType<FightWinOrLoseGroup>().gameObject.activeSelf);
                game.Until(() => game.Server.Received.Exists(f => f.MessageId == ServerMessage.SERVER_ENDFIGHT_REQ));
            }
        }

        [Fact]
        public void AFullBarSendsABubbleWhoseTapCastsTheDamageSkill()
        {
            using (GameFixture game = new GameFixture())
            {
                Fight(game);
                // 100 energy fills the first hero's bar, and the slider reads 1.
                FightDataService.Instance.HeroAddEnergy(5001, 100);
                Assert.Contains("Hero_0/Energy: slider 1", game.Do("show FightBottomItem"));
                game.Do("click Bubble(Clone)"); // 11001, type 0: damage to an enemy and its row neighbours
                Assert.True(PauseManager.Instance.Paused); // the showcase
                Assert.Contains("ShowBigSkill/Hero: sprite \"wangpailieren\"", game.Do("show ShowBigSkill"));
                game.Do("wait 3");
                Assert.False(PauseManager.Instance.Paused);
                // One bandit is left after the skill and the showcase pause.
                Assert.Single(EnemyItemManager.m_Instence._enemyObj);
                // Casting spends the bar back to 0.
                Assert.Contains("Hero_0/Energy: slider 0", game.Do("show FightBottomItem"));
            }
        }

        [Fact]
        public void TheHealSkillHealsTheHeroesAndTheSheepSkillStopsAnEnemy()
        {
            using (GameFixture game = new GameFixture())
            {
                // Makes hero 1003 owned under id 5003, so it can be clicked into the third
                // formation slot before Enter.
                XElement third = Account(game, "heroes").Elements("hero").Single(e => (string)e.Attribute("heroNo") == "1003");
                third.SetAttributeValue("heroId", 5003);
                third.SetAttributeValue("status", 1);
                StartFight(game, () => game.Do("click 002_5003"));
                game.Until(() => game.Do("show PlotManager").Contains("Scout"));
                game.Do("click PlotManager");
                game.Do("click PlotManager");
                game.Until(() => EnemyItemManager.m_Instence._enemyObj.Count == 2);
                FightDataService.Instance.ChangeHPByHeroNo(1001, -200);
                FightDataService.Instance.HeroAddEnergy(5002, 100);
                game.Do("click Bubble(Clone)"); // 11002, type 2: 60 HP for each living hero
                game.Do("wait 5");
                // 479 less 200 is 279, plus the 60 healed gives 339. The range allows for up to 9
                // HP of bandit blows during the wait.
                Assert.InRange(FightDataService.Instance.MCurrentHp[0], 330, 339); // less the bandits' blows
                FightDataService.Instance.HeroAddEnergy(5003, 100);
                game.Do("click BubbleSkillManger/Bubble(Clone)"); // 11003, type 8: an enemy is a sheep for 5 s
                game.Do("wait 4");
                // The sheep is the one enemy whose buff states include 2.
                EnemyItemModel sheep = EnemyItemManager.m_Instence._enemyObj.Values.Single(e => e.GetBaseBuffState().Contains(2));
                // While it is a sheep its model is hidden and a Sheep sprite shows instead. After
                // the 5 s the model is back and its buffs are empty.
                Assert.False(sheep.getEnemyItemModel().activeSelf);
                Assert.Contains("Sheep/Sheep: sprite", game.Do("show EnemyItemManager"));
                game.Do("wait 5");
                Assert.True(sheep.getEnemyItemModel().activeSelf);
                Assert.Empty(sheep.GetBaseBuffState());
            }
        }

        [Fact]
        public void TheBossFreezesAHeroOnItsBirth()
        {
            using (GameFixture game = new GameFixture())
            {
                Fight(game);
                foreach (EnemyItemModel bandit in EnemyItemManager.m_Instence._enemyObj.Values.ToList())
                {
                    // NpcChange with 1000 fells each bandit at once, which brings on the boss
                    // wave, keyed 0_3.
                    EnemyItemManager.m_Instence.NpcChange(bandit, 1000);
                }
                game.Until(() => EnemyItemManager.m_Instence._enemyObj.ContainsKey("0_3"));
                // Boss 12's skill 1 (HeroFrozen, on birth, always): the hero of a soldier at random
                // gains no energy and casts nothing for 5 s.
                BossEffectHeroFrozen frozen = (BossEffectHeroFrozen)InitiativeEnemySkill._Instance.EnemySpecialSkill.Single();
                // frozen.Index is the frozen hero's position in OutHeroInfoList and in the bottom
                // bar's Hero_ slots.
                long hero = Client.Instance().Data.OutHeroInfoList[frozen.Index].getHeroId();
                Assert.False(FightDataService.Instance.CanTriggerSkill(hero));
                Assert.Contains("Boss/HeroFrozen/son: sprite", game.Do("show FightEffectManager"));
                FightDataService.Instance.HeroAddEnergy(hero, 100);
                // The energy added to the frozen hero is refused, so its bar stays at 0.
                Assert.Contains("Hero_" + frozen.Index + "/Energy: slider 0\n", game.Do("show FightBottomItem"));
                game.Do("wait 5");
                // Five seconds later the freeze ends: the hero can cast again and the boss skill
                // list is empty.
                Assert.True(FightDataService.Instance.CanTriggerSkill(hero));
                Assert.Empty(InitiativeEnemySkill._Instance.EnemySpecialSkill);
                // Both bandits fell in one frame, yet only the boss wave came: the fight goes on.
                Assert.False(FightGameState.Instance.mIsClosed);
            }
        }

        [Fact]
        public void AnAreaSkillStrikesEachCellOnceAndTheDispelEndsTheBossSkills()
        {
            using (GameFixture game = new GameFixture())
            {
                Fight(game);
                XMLManager.Instance.HeroSkillXmlClass.GetHeroSkill("11001").Type = 10; // one effect per cell: damage and less attack
                FightDataService.Instance.HeroAddEnergy(5001, 100);
                game.Do("click Bubble(Clone)");
                game.Do("wait 4");
                // With type 10 the skill still leaves one bandit standing after 4 s.
                Assert.Single(EnemyItemManager.m_Instence._enemyObj);
                EnemyItemManager.m_Instence.NpcChange(EnemyItemManager.m_Instence._enemyObj.Values.Single(), 1000);
                game.Until(() => InitiativeEnemySkill._Instance.EnemySpecialSkill.Count == 1); // the boss freezes a hero for 5 s
                int frozen = ((BossEffectHeroFrozen)InitiativeEnemySkill._Instance.EnemySpecialSkill.Single()).Index;
                // With two heroes, 1 - frozen picks the one the boss did not freeze, the only one
                // able to cast.
                QueryHeroInfoRe caster = Client.Instance().Data.OutHeroInfoList[1 - frozen];
                // Turns the caster's shown skill into type 60, with the same Dispel effect on all
                // three paths.
                HeroSkillData dispel = XMLManager.Instance.HeroSkillXmlClass.GetHeroSkill(XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(caster.getHeroNo().ToString()).showSkillNo);
                dispel.Type = 60;
                dispel.Path1 = dispel.Path2 = dispel.Path3 = "Skill;Dispel;Skill_60";
                FightDataService.Instance.HeroAddEnergy(caster.getHeroId(), 100);
                // The second bubble sits under BubbleSkillManger; the path names it so the click
                // reaches it.
                game.Do("click BubbleSkillManger/Bubble(Clone)");
                game.Until(() => !PauseManager.Instance.Paused); // the showcase
                game.Do("wait 3"); // Path1 at the hero, Path2 to the boss's skill, Path3 there: well within its 5 s
                Assert.Empty(InitiativeEnemySkill._Instance.EnemySpecialSkill);
                Assert.True(FightDataService.Instance.CanTriggerSkill(Client.Instance().Data.OutHeroInfoList[frozen].getHeroId()));
            }
        }

        [Fact]
        public void TheBlastSkillStrikesEnemiesAtRandomWithTheCastersEquipment()
        {
            using (GameFixture game = new GameFixture())
            {
                Fight(game);
                HeroSkillData blast = XMLManager.Instance.HeroSkillXmlClass.GetHeroSkill("11001");
                blast.Type = 15; // RanNum enemies at random, each second for ContinueTime seconds
                blast.RanNum = 2;
                // With RanNum 2 and ContinueTime 1 the skill makes a single pick of two enemies at
                // random, which are the two bandits while they stand.
                blast.ContinueTime = 1;
                FightDataService.Instance.HeroAddEnergy(5001, 100);
                game.Do("click Bubble(Clone)");
                game.Do("wait 4");
                // No bandit is left at full HP; the boss, No 12, is left out because it may arrive
                // during the wait.
                Assert.DoesNotContain(EnemyItemManager.m_Instence._enemyObj.Values, e => e.enemyItemvo.hp == e.enemyItemvo.maxHp && e.enemyItemvo.No != "12"); // both bandits struck (the boss may follow)
            }
        }

        [Fact]
        public void AStageWithAHelperFightsWithTheHelpersTroop()
        {
            using (GameFixture game = new GameFixture())
            {
                Account(game, "carbon").SetAttributeValue("subCarbonIndex", 3); // stage 3: hero 1003 at level 10 helps
                // The check runs with the formation open: slot 0 holds the helper's troop. Stage 3
                // is then entered.
                StartFight(game, () => Assert.Contains("Slot_0/-1/Troop: sprite \"huofashi\"", game.Do("show Formation")), 3);
                game.Until(() => DDPLogic.s_Instance != null && DDPLogic.s_Instance.objArray.Count == 4);
                // The helper takes the first hero slot in the fight's bottom bar.
                Assert.Contains("Hero_0/Icon: sprite \"bingshuangnvwu\"", game.Do("show FightBottomItem"));
                // Troop 301 on the board shows the helper's soldiers joined the fight.
                Assert.Contains(DDPLogic.s_Instance.objArray.SelectMany(row => row), s => s._ballColor == 301);
            }
        }

        [Fact]
        public void OnALinkBoardAPressedChainOfOneColourClearsOnRelease()
        {
            using (GameFixture game = new GameFixture())
            {
                // Stage 5 (CancelType 2 in Carbon.xml) is the next one after stage 4 is passed.
                Account(game, "carbon").SetAttributeValue("subCarbonIndex", 5);
                Account(game, "carbon").Element("stars").SetAttributeValue("currentStarsInfo", "3230");
                Account(game, "carbon").Element("stars").SetAttributeValue("maxStarsInfo", "3330");
                StartFight(game, null, 5);
                game.Until(() => EnemyItemManager.m_Instence != null && EnemyItemManager.m_Instence._enemyObj.Count == 2);
                // WheelCheck is active only on this link board.
                Assert.True(DDPLogic.s_Instance.WheelCheck.activeSelf);
                // One soldier alone is no chain: the release clears nothing.
                game.Do("press SoldierTile_3_6 1");
                game.Do("press SoldierTile_3_6 0");
                game.Do("wait 0.5");
                Assert.Equal(0, DDPLogic.s_Instance.CancelBallNum);
                GameObject first = DDPLogic.s_Instance.objArray[0][0].m_Model;
                // 101 at 0_0, 0_1, then 1_2 (a diagonal neighbour) and 1_3; the pointer follows the drags.
                game.Do("press SoldierTile_0_0 1");
                // Each drag moves the pointer from 0_0 by the given offset, along 0_1, then 1_2,
                // then 1_3.
                game.Do("drag SoldierTile_0_0 90 0");
                game.Do("drag SoldierTile_0_0 90 -90");
                game.Do("drag SoldierTile_0_0 90 0");
                Assert.Equal(new Vector3(0, -150, 0), CursorEffect.Instance.CursorPosition);
                game.Do("press SoldierTile_1_3 0");
                // Releasing on 1_3 clears the four linked 101 soldiers: 0_0, 0_1, 1_2 and 1_3.
                Assert.Equal(4, DDPLogic.s_Instance.CancelBallNum);
                game.Do("wait 1.5");
                // The first soldier's model is hidden once the clear ends.
                Assert.False(first.activeSelf);
                // After the refill the board again holds only the team's two troops.
                Assert.All(DDPLogic.s_Instance.objArray.SelectMany(row => row), s => Assert.Contains(s._ballColor, new[] { 101, 201 }));
            }
        }
    }
}
