/*
 * Tests that drive the tower and arena screens through GameFixture by sending "click", "show" and
 * "wait" commands. Each test first edits player01's account XML on the fixture's server, enters
 * the screen, then checks three things: the text the UI shows, the messages the server received,
 * and the account values the server wrote back. Until polls a condition, with an optional second
 * limit for slow steps such as matchmaking or a whole fight. The tower's dragonIndex counts floors
 * passed, so the next open floor is dragonIndex + 1.
 */
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The trial tower and the arena from the start against the game-server stand-in. player01 has
    // passed floor 3 of the tower with 2 resets left; in the arena it has 1200 points (Bronze,
    // behind Rival's 1350) and 3 attempts.
    public class TowerArenaTests
    {
        /// <summary>
        /// Returns one child element, such as "role", "dragon", "arena", "heroes" or "guide", of
        /// player01's account on the server, so tests can seed values before entering and read the
        /// server's results afterwards.
        /// </summary>
        static XElement Account(GameFixture game, string part)
        {
            return game.Server.World.Find("player01").Element.Element(part);
        }

        /// <summary>
        /// Reads the text of the prompt label, where the refusals checked below appear.
        /// </summary>
        static string Prompt(GameFixture game)
        {
            return game.Do("show PromptManager/Text");
        }

        static void EnterTower(GameFixture game)
        {
            game.EnterMainCity();
            // Waits until the client's tower progress matches the account's dragonIndex before
            // opening the tower, so the floor list is built from the seeded value.
            game.Until(() => RoleDataService.Instance.DragonIndex == (int)Account(game, "dragon").Attribute("dragonIndex"));
            game.Do("click shaota");
            game.Until(() => Object.FindObjectOfType<DragonFightUI>() != null);
            game.Do("wait 0.5");
        }

        static void EnterArena(GameFixture game)
        {
            Account(game, "role").SetAttributeValue("level", 20); // the arena opens at level 20
            game.EnterMainCity();
            game.Do("click diaoxiang");
            // The lowercase "ttempts" matches both "Attempts left: 3" and "No attempts left", so
            // this wait also ends when the attempts are used up.
            game.Until(() => game.Do("show Arena/UIROOT/Title").Contains("ttempts"));
        }

        [Fact]
        public void TheTowerClaimsADropPreviewsOneFurtherAndFightsTheNextFloorWithTheLivingHeroes()
        {
            using (GameFixture game = new GameFixture())
            {
                // With hp 0 this hero must be left out of the formation below, and the fight
                // request then carries only 5002 and 5003.
                Account(game, "heroes").Elements("hero").First().SetAttributeValue("hp", 0); // 5001 fell on an earlier floor
                XElement third = Account(game, "heroes").Elements("hero").Last(); // 1003 joins as 5003
                third.SetAttributeValue("heroId", 5003);
                third.SetAttributeValue("status", 1);
                third.SetAttributeValue("hp", 300);
                EnterTower(game);
                // The default dragonIndex is 3, so floor 3 shows as passed, floor 4 is the open
                // level and floor 6 is still locked.
                string floors = game.Do("show LevelContainer");
                Assert.Contains("Floor_3/Lock_3", floors);
                Assert.Contains("Floor_4/Level_4: sprite \"nomal_2_open\"", floors);
                Assert.Contains("Floor_6/Lock_6: sprite \"nomal_2\"", floors);

                // Clicking a locked floor opens a preview of its drop: 1500 money for floor 6.
                game.Do("click Lock_6");
                Assert.Contains("Money: \"1500\"", game.Do("show DragonDropUnknow"));
                game.Do("click PreviewClose");
                game.Do("click Level_4");
                // Floor 4 is a drop floor, and entering it pays 1000 coin at once.
                game.Until(() => game.Do("show DragonDrop").Contains("Num: \"1000\""));
                // 48000 + 1000. The 48000 start is confirmed by the refusal test, where coin stays
                // unchanged.
                Assert.Equal("49000", (string)Account(game, "role").Attribute("coin"));
                game.Do("click DropClose");
                game.Do("wait 0.5");
                // Claiming the drop moves dragonIndex to 4, which opens floor 5.
                Assert.Contains("Floor_5/Level_5", game.Do("show LevelContainer"));

                game.Do("click Level_5");
                Assert.Contains("Title: \"Floor 5: The Guards\"", game.Do("show NewShowCarbonInfo"));
                game.Do("click EnterCarbon");
                game.Do("click 000_5001");
                Assert.DoesNotContain("Slot_0/5001", game.Do("show Formation")); // the fallen hero stays out
                game.Do("click HeroFormation/UIROOT/EnterBtn");
                // Enter pressed with no hero chosen is refused with this prompt.
                Assert.Contains("Choose at least one hero.", Prompt(game));
                game.Do("click 001_5002");
                game.Do("wait 6"); // Enter is locked for 6 s after a press
                game.Do("click HeroFormation/UIROOT/EnterBtn");
                // One living hero is still too few, and the game answers with its second refusal.
                Assert.Contains("A hero cannot go into battle alone", Prompt(game));
                game.Do("click 002_5003");
                game.Do("wait 6");
                game.Do("click HeroFormation/UIROOT/EnterBtn");
                game.Until(() => SwitchLevel.Instance.CurrentLevel == "FightScenes");
                // Tower fights carry fight type 3, while arena duels below carry 4.
                Assert.Equal(3, Object.FindObjectOfType<FightProxy>().FightType);
                StartFightReq sent = game.Server.Received.Last(f => f.MessageId == ServerMessage.SERVER_STARTFIGHT_REQ).Decode<StartFightReq>();
                // Hero ids are sent in pick order, each followed by a comma; the fallen 5001 is
                // not among them.
                Assert.Equal("5002,5003,", sent.getFightHeroIds());
                // The step number is the floor being fought, dragonIndex 4 + 1.
                Assert.Equal(5, sent.getStepNo());
            }
        }

        [Fact]
        public void TheTowerResetsToTheFirstFloorWhileResetsAreLeft()
        {
            using (GameFixture game = new GameFixture())
            {
                // One reset is left, so the first reset below succeeds and the second is refused.
                Account(game, "dragon").SetAttributeValue("leftTimes", 1);
                EnterTower(game);
                game.Do("click Reset");
                game.Do("click ResetOk");
                // The reset counter label falling to "0" shows that the server accepted the reset.
                game.Until(() => game.Do("show DragonFightUI/LabelTime").Contains("\"0\""));
                game.Do("wait 0.5");
                Assert.Contains("Floor_1/Level_1", game.Do("show LevelContainer"));
                // A reset returns dragonIndex to 0, which reopens floor 1.
                Assert.Equal("0", (string)Account(game, "dragon").Attribute("dragonIndex"));

                game.Do("click Reset");
                game.Do("click ResetOk");
                Assert.Contains("No tower resets left today.", Prompt(game));
                // After the refusal the reset dialog stays open.
                Assert.True(Object.FindObjectOfType<DragonFightUI>().mResetInfo.activeSelf);
            }
        }

        [Fact]
        public void TheTowerRefusesADropOnAFightFloorAndAFightOnAnotherFloor()
        {
            using (GameFixture game = new GameFixture())
            {
                // With 4 floors passed the next floor is 5, a fight floor, so asking for a drop
                // there must fail.
                Account(game, "dragon").SetAttributeValue("dragonIndex", 4);
                EnterTower(game);
                NetUtils.Send(ServerMessage.SERVER_DRAGONDROP_REQ, true); // floor 5 is a fight floor
                game.Until(() => Prompt(game).Contains("This floor is not open yet."));
                // This request is sent straight to the server, bypassing the UI. It asks to fight
                // step 7 while only floor 5 is open.
                StartFightReq fight = new StartFightReq();
                fight.setFightType(3);
                fight.setDuplicateNo(1);
                fight.setStepNo(7);
                fight.setFightHeroIds("5001,");
                NetUtils.Send(ServerMessage.SERVER_STARTFIGHT_REQ, fight, true);
                // The request has reached the server; the half-second wait then gives the client
                // time to react before the checks.
                game.Until(() => game.Server.Received.Exists(f => f.MessageId == ServerMessage.SERVER_STARTFIGHT_REQ));
                game.Do("wait 0.5");
                Assert.NotEqual("FightScenes", SwitchLevel.Instance.CurrentLevel);
                Assert.Equal("4", (string)Account(game, "dragon").Attribute("dragonIndex"));
                // Neither refusal changes anything: the index stays 4 and no coin is paid.
                Assert.Equal("48000", (string)Account(game, "role").Attribute("coin"));
            }
        }

        [Fact]
        public void TheArenaShowsMyStageTheTopListAnOpponentsHeroesAndTheStageRewards()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterArena(game);
                string title = game.Do("show Arena/UIROOT/Title");
                // The seeded 3 attempts, 1200 points in the Bronze band of 1000-1499, and rank 2
                // behind Rival.
                Assert.Contains("LabelTime: \"Attempts left: 3\"", title);
                Assert.Contains("LabelStage: \"Bronze\"", title);
                Assert.Contains("LabelSoc: \"1000-1499\"", title);
                Assert.Contains("LabelMySoc: \"Rank 2, score 1200\"", title);
                // The own-stage list puts Rival above and Knight below the player's own row, which
                // is marked by its sprite.
                string mine = game.Do("show SelfRank");
                Assert.Contains("Grid/0/LabelName: \"Rival\"", mine);
                Assert.Contains("Grid/1/Sprite: sprite \"myrankdi\"", mine);
                Assert.Contains("Grid/2/LabelName: \"Knight\"", mine);
                Assert.DoesNotContain("Archer", mine); // another stage

                // Tapping an opponent's row opens a panel listing that opponent's heroes and their
                // levels.
                game.Do("click SelfRank/Panel/Grid/0");
                string prompt = game.Do("show BattlePrompt");
                Assert.Contains("RoleName: \"Rival\"", prompt);
                Assert.Contains("Grid/0/LabelName: \"Dwarf Gunner\"", prompt);
                Assert.Contains("Grid/1/Lv: \"7\"", prompt);
                game.Do("click PromptCloseBtn");

                // The top list loads from the server, so the test waits until a name appears.
                game.Do("click R-Top3Btn");
                game.Until(() => game.Do("show TopRank").Contains("Mage"));
                string top = game.Do("show TopRank");
                Assert.Contains("Grid/0/LabelName: \"Mage\"", top);
                Assert.Contains("Grid/0/SpriteRank: sprite \"jingjichang_73\"", top);
                // Rank 4 appears as a number label, while row 0 shows its rank as a sprite.
                Assert.Contains("Grid/3/RoleRank/Label: \"4\"", top);
                game.Do("wait 1.1");
                game.Do("click R-Top4Btn");
                // Stage bands are shown in a panel opened by the fourth button; the top band is
                // "1500+".
                Assert.Contains("Label3: \"1500+\"", game.Do("show Stages"));
                game.Do("wait 1.1");
                game.Do("click Bronze");
                // Tapping a stage opens its reward table, whose last row covers ranks 11 and
                // beyond.
                string rewards = game.Do("show ArenaReward");
                Assert.Contains("Title: \"Bronze\"", rewards);
                Assert.Contains("Grid/0/LabelPrize2: \"100\"", rewards);
                Assert.Contains("Grid/4/LabelRankNo: \"11+\"", rewards);
            }
        }

        [Fact]
        public void ArenaAttemptsAreBoughtWithDiamondsOrTheChargeShopOpens()
        {
            using (GameFixture game = new GameFixture())
            {
                // With 0 attempts left, Enter offers a purchase instead of the formation.
                game.Server.World.Find("player01").Element.Element("arena").SetAttributeValue("leftTimes", 0);
                EnterArena(game);
                Assert.Contains("No attempts left", game.Do("show Arena/UIROOT/Title"));
                game.Do("click ArenaEnterBtn");
                Assert.Contains("Spend 20 diamonds on 5 more attempts?", game.Do("show AlertViewManager"));
                game.Do("click ButtonOk");
                game.Until(() => game.Do("show Arena/UIROOT/Title").Contains("Attempts left: 5"));
                // Buying 5 attempts cost 20, so gold was 250 before the purchase.
                Assert.Equal("230", (string)Account(game, "role").Attribute("gold"));

                // These change only the client's copies of gold and attempts, not the account, so
                // the next Enter offers the purchase again and the client finds 10 < 20 diamonds.
                RoleDataService.Instance.M_RoleData.m_Gold = 10;
                AreanViewController.leftFightTimes = 0;
                game.Do("wait 1.1");
                game.Do("click ArenaEnterBtn");
                game.Do("click ButtonOk");
                Assert.Contains("Not enough diamonds. Top up?", game.Do("show AlertViewManager"));
                game.Do("click ButtonOk");
                // Agreeing to top up makes the charge panel the current one under the root.
                game.Until(() => Object.FindObjectOfType<UIC_Root>().CurrUIC is UIC_20_Charge);
                Assert.Equal(string.Empty, game.Do("show Arena")); // the arena hides
            }
        }

        [Fact]
        public void AnArenaMatchCanBeCancelledAndElseMeetsARobot()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterArena(game);
                game.Do("click ArenaEnterBtn");
                game.Do("click 000_5001");
                game.Do("click 001_5002");
                game.Do("click HeroFormation/UIROOT/EnterBtn");
                game.Until(() => Object.FindObjectOfType<AreanViewController>().mMatching.activeSelf);
                // The match request carries flag 1 and the chosen heroes, each followed by a
                // comma.
                SpanMatchReq sent = game.Server.Received.Last(f => f.MessageId == ServerMessage.SERVER_ArenaChallenge_REQ).Decode<SpanMatchReq>();
                Assert.Equal(1, sent.getMatchFlag());
                Assert.Equal("5001,5002,", sent.getHeroIds());
                game.Do("click MaBack");
                game.Until(() => !Object.FindObjectOfType<AreanViewController>().mMatching.activeSelf);
                game.Do("wait 1.1");
                game.Do("click ArenaBackBtn"); // left within the 6 s in which a second cancel is ignored
                game.Do("wait 5");
                Assert.Equal("MainCity", SwitchLevel.Instance.CurrentLevel);

                game.Do("click diaoxiang");
                game.Do("click ArenaEnterBtn");
                game.Do("click HeroFormation/UIROOT/EnterBtn");
                game.Until(() => Object.FindObjectOfType<AreanViewController>().mMatching.activeSelf);
                game.Do("click MaBack");
                game.Do("wait 0.5");
                // Each MaBack sends its own cancel request, one per matching round.
                Assert.Equal(2, game.Server.Received.Count(f => f.MessageId == ServerMessage.SERVER_UnArenaChallenge_REQ));
                game.Until(() => !Object.FindObjectOfType<AreanViewController>().mMatching.activeSelf);
                game.Do("wait 4");
                Assert.Equal("MainCity", SwitchLevel.Instance.CurrentLevel);

                // 0.5 + 4 + 2.5 = 7 s pass after the second MaBack before Enter is pressed again.
                game.Do("wait 2.5");
                game.Do("click ArenaEnterBtn");
                game.Do("click HeroFormation/UIROOT/EnterBtn");
                // The longer limit leaves room for matching to end with a robot opponent.
                game.Until(() => SwitchLevel.Instance.CurrentLevel == "FightScenes", 15);
                Assert.Equal(4, Object.FindObjectOfType<FightProxy>().FightType);
                Assert.Equal(1, Object.FindObjectOfType<FightProxy>().IsRobot);
                // Only the fight that actually started used an attempt (3 to 2); the two cancelled
                // matches did not.
                Assert.Equal("2", (string)game.Server.World.Find("player01").Element.Element("arena").Attribute("leftTimes"));
            }
        }
        [Fact]
        public void AWonDuelRaisesTheScoreAndAStageReachedPaysDiamonds()
        {
            using (GameFixture game = new GameFixture())
            {
                XElement arena = game.Server.World.Find("player01").Element.Element("arena");
                // 1490 is 10 below the 1500 boundary shown as "1500+", so one won duel crosses it.
                arena.SetAttributeValue("gymScore", 1490);
                EnterArena(game);
                // Saves a formation of 5001 and 5002 under type 4, the arena's fight type, so
                // Enter starts a duel without any hero being clicked.
                HeroFormationRW.WriteFormation("R10001", 4, new System.Collections.Generic.List<long> { 5001, 5002, 0, 0 });
                game.Do("click ArenaEnterBtn");
                game.Do("click HeroFormation/UIROOT/EnterBtn");
                game.Until(() => SwitchLevel.Instance.CurrentLevel == "FightScenes", 15);
                // A win (result 1) is reported straight to the server with empty kill and hero
                // lists.
                SendFightEndReq end = new SendFightEndReq();
                end.setFightResult(1);
                end.setBekillMonsterList(string.Empty);
                end.setFightHeroInfo(string.Empty);
                NetUtils.Send(ServerMessage.SERVER_ENDFIGHT_REQ, end, true);
                game.Until(() => game.Server.Received.Exists(f => f.MessageId == ServerMessage.SERVER_ENDFIGHT_REQ));
                // A win adds 30 points: 1490 to 1520.
                Assert.Equal("1520", (string)arena.Attribute("gymScore")); // Silver
                Assert.Equal("7", (string)arena.Attribute("winNum"));
                Assert.Equal("11", (string)arena.Attribute("allChallengeNum"));
                // 250 + 30, the same 30 that the result panel reports in the later duel test.
                Assert.Equal("280", (string)Account(game, "role").Attribute("gold")); // 10 a stage
            }
        }

        /// <summary>Picks the two heroes, presses Enter and waits for the duel's fight scene.</summary>
        static void StartDuel(GameFixture game)
        {
            Account(game, "guide").SetAttributeValue("rate", "1,2,8"); // the guide record: the movie, the first fight and the naming done
            EnterArena(game);
            game.Do("click ArenaEnterBtn");
            game.Do("click 000_5001");
            game.Do("click 001_5002");
            game.Do("click HeroFormation/UIROOT/EnterBtn");
            // Also waits for TopHpInfoManager, because the duel tests read its sliders and panels
            // right away.
            game.Until(() => SwitchLevel.Instance.CurrentLevel == "FightScenes" && TopHpInfoManager.Instance != null, 15);
        }

        /// <summary>Strikes the enemies on the board until the fight is over.</summary>
        static void ClearEnemies(GameFixture game)
        {
            // Each poll picks a random enemy and changes it by 100000, then waits 0.3 s, until the
            // fight state reports closed or the limit of 30 runs out.
            game.Until(() =>
            {
                EnemyItemModel enemy = EnemyItemManager.m_Instence.randomAimPoint();
                if (enemy != null) EnemyItemManager.m_Instence.NpcChange(enemy, 100000);
                game.Do("wait 0.3");
                return FightGameState.Instance.mIsClosed;
            }, 30);
        }

        [Fact]
        public void ADuelShowsTheVsAndTheCountdownAndTheRobotsProgressWinsItBackToTheMainCity()
        {
            using (GameFixture game = new GameFixture())
            {
                StartDuel(game);
                game.Until(() => TopHpInfoManager.Instance.mArenaVS.activeSelf);
                string vs = game.Do("show ArenaVS");
                Assert.Contains("MyInfo/Name: \"Hero\"", vs);
                // The opponent's icon is a robot sprite, since a robot is what the match meets.
                Assert.Contains("OtherInfo/Icon: sprite \"jiqiren", vs);
                game.Until(() => game.Do("show ArenaReadyShow").Contains("3: sprite"));
                game.Until(() => game.Do("show ArenaReadyShow").Contains("Go: sprite"));
                // The robot's progress bar, which fills as the robot advances.
                UISprite robot = TopHpInfoManager.Instance.mOtherSlider.foreground.GetComponent<UISprite>();
                game.Until(() => robot.fillAmount > 0, 8);
                // The player's own bar stays at 0 because no enemy has been struck yet.
                Assert.Equal(0, TopHpInfoManager.Instance.mMySlider.foreground.GetComponent<UISprite>().fillAmount);
                // Filling 5001's energy makes its skill ready, so tapping Hero_0 triggers the
                // showcase.
                FightDataService.Instance.HeroAddEnergy(5001, 100);
                game.Do("wait 0.95"); // the robot's next step falls due just after the tap
                game.Do("click Hero_0");
                Assert.True(PauseManager.Instance.Paused); // the skill's showcase holds the fight
                game.Do("wait 0.1");
                float paused = robot.fillAmount;
                game.Until(() => !PauseManager.Instance.Paused);
                // The robot's bar has not moved during the pause.
                Assert.Equal(paused, robot.fillAmount); // and the robot with it
                Assert.DoesNotContain("Lose: sprite", game.Do("show ArenaResult"));
                // After the pause ends the robot's bar starts filling again.
                game.Until(() => robot.fillAmount > paused, 3);
                game.Until(() => game.Do("show ArenaResult").Contains("Lose: sprite"), 25);
                // The robot finishes first, so the client reports a loss (result 0).
                Assert.Equal(0, game.Server.Received.Last(f => f.MessageId == ServerMessage.SERVER_ENDFIGHT_REQ).Decode<SendFightEndReq>().getFightResult());
                // A lost duel costs 20 points: 1200 to 1180.
                Assert.Equal("1180", (string)Account(game, "arena").Attribute("gymScore"));
                game.Until(() => SwitchLevel.Instance.CurrentLevel == "MainCity", 8);
            }
        }

        [Fact]
        public void ADuelWonFirstReachingSilverShowsTheResultWithItsDiamonds()
        {
            using (GameFixture game = new GameFixture())
            {
                Account(game, "arena").SetAttributeValue("gymScore", 1490);
                StartDuel(game);
                game.Until(() => game.Do("show ArenaReadyShow").Contains("Go: sprite"), 8);
                ClearEnemies(game);
                // Clearing every enemy fills the player's own bar.
                Assert.Equal(1, TopHpInfoManager.Instance.mMySlider.foreground.GetComponent<UISprite>().fillAmount);
                game.Until(() => TopHpInfoManager.Instance.mArenaFightResult.gameObject.activeSelf, 12);
                string result = game.Do("show ArenaFightResult");
                // Reaching 1500 moves the stage from stage_2 to stage_3; the client's gold becomes
                // 250 + 30 = 280.
                Assert.Contains("CurrentStage: sprite \"stage_3\"", result);
                Assert.Contains("HistoryStage: sprite \"stage_2\"", result);
                Assert.Contains("Diamonds: \"30\"", result);
                Assert.Equal("1520", (string)Account(game, "arena").Attribute("gymScore"));
                Assert.Equal(280, RoleDataService.Instance.M_RoleData.m_Gold);
                game.Do("click ResultClose");
                game.Until(() => SwitchLevel.Instance.CurrentLevel == "MainCity");
            }
        }

        [Fact]
        public void ATowerFightQuitLeavesTheFloorOpenAndAWonOnePassesItBackInTheTower()
        {
            using (GameFixture game = new GameFixture())
            {
                Account(game, "guide").SetAttributeValue("rate", "1,2,8");
                Account(game, "dragon").SetAttributeValue("dragonIndex", 4);
                EnterTower(game);
                // Both attempts save the same formation under type 3, the tower's fight type,
                // before entering floor 5.
                System.Action fight = () =>
                {
                    HeroFormationRW.WriteFormation("R10001", 3, new System.Collections.Generic.List<long> { 5001, 5002, 0, 0 });
                    game.Do("click Level_5");
                    game.Do("click EnterCarbon");
                    game.Do("click HeroFormation/UIROOT/EnterBtn");
                    game.Until(() => SwitchLevel.Instance.CurrentLevel == "FightScenes" && EnemyItemManager.m_Instence != null, 15);
                };
                fight();
                game.Do("wait 2");
                game.Do("click Button_Pause");
                game.Do("click QuitBtn");
                game.Until(() => SwitchLevel.Instance.CurrentLevel == "DragonFight" && Object.FindObjectOfType<DragonFightUI>() != null, 15);
                // Quitting sends a quit request, and the floor stays unpassed at index 4.
                Assert.Contains(game.Server.Received, f => f.MessageId == ServerMessage.SERVER_QUITFIGHT_REQ);
                Assert.Equal("4", (string)Account(game, "dragon").Attribute("dragonIndex"));
                game.Do("wait 6.5"); // the formation's Enter lock
                fight();
                ClearEnemies(game);
                // Winning the second attempt passes floor 5, which shows when dragonIndex reaches
                // 5.
                game.Until(() => (string)Account(game, "dragon").Attribute("dragonIndex") == "5");
                game.Do("wait 4"); // the panel slides in, then its buttons take clicks
                game.Do("click BtnBack");
                game.Until(() => SwitchLevel.Instance.CurrentLevel == "DragonFight" && Object.FindObjectOfType<DragonFightUI>() != null, 15);
                game.Do("wait 0.5");
                // Back in the tower, floor 6 is now the open level.
                Assert.Contains("Floor_6/Level_6", game.Do("show LevelContainer"));

                // The heroes keep the HP they ended the fight with, until a reset.
                XElement hunter = Account(game, "heroes").Elements("hero").First();
                // Takes the second '_'-separated field of the hero info from the last fight-end
                // report. It must equal the first hero's hp stored by the server.
                string reported = game.Server.Received.Last(f => f.MessageId == ServerMessage.SERVER_ENDFIGHT_REQ).Decode<SendFightEndReq>().getFightHeroInfo().Split('_')[1];
                Assert.Equal(reported, (string)hunter.Attribute("hp"));
                game.Do("click Reset");
                game.Do("click ResetOk");
                game.Until(() => (string)Account(game, "dragon").Attribute("dragonIndex") == "0");
                game.Until(() => (string)hunter.Attribute("hp") == "500"); // the server restores it after the index
            }
        }
    }
}
