using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The end of a fight, the revive, pause and quit, and the endless mode from its records screen
    // in the main city, against the game-server stand-in. player01 is raised to level 15, where the
    // records screen (tushuguan) opens; it has 3 endless attempts a day (the first free, then 20
    // diamonds), 120 endless coins, one Phoenix Feather (revive item) and a week score of 0;
    // rival01 leads the week with 900.
    public class BattleEndTests
    {
        /// <summary>
        /// Returns the named child of player01's server record, or null when there is none; the
        /// tests read attributes through it and write them to set up a case.
        /// </summary>
        static XElement Part(GameFixture game, string name)
        {
            return game.Server.World.Find("player01").Element.Element(name);
        }

        /// <summary>
        /// The level-up goes through the server's role handler, and the click waits until the
        /// client's role data shows level 15. Clicking tushuguan earlier would not open the records
        /// screen, which needs that level.
        /// </summary>
        static void EnterRecords(GameFixture game)
        {
            game.EnterMainCity();
            RoleHandler.LevelUp(game.Server, game.Server.World.Find("player01"), 15);
            game.Until(() => RoleDataService.Instance.M_RoleData.m_Level == 15);
            game.Do("click tushuguan");
            // The test treats the season text in EndDays as the sign that the screen is filled,
            // then waits a further 0.2 s before any click.
            game.Until(() => game.Do("show PopRecords/UIROOT/EndDays").Contains("Season ends"));
            game.Do("wait 0.2");
        }

        [Fact]
        public void TheRecordsScreenShowsRanksItemsAndAttemptsAndStartsAnEndlessFight()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterRecords(game);
                string screen = game.Do("show PopRecords");
                Assert.Contains("SelfRank/Rank: \"我的排名：无\"", screen);
                Assert.Contains("SelfRank/Reward_1/Coin/Value: \"20000\"", screen);
                Assert.Contains("FreeTimes/Left: \"Attempts left today: [ff0000]3[-]\"", screen);
                Assert.Contains("Bless/Desc: \"[452916]Blessing: attack and defence +10\"", screen);
                Assert.Contains("Item_0/Dot: sprite \"num3_1\"", screen);
                game.Do("click R-Top3Btn");
                Assert.Contains("Row(Clone)/Name: \"Rival\"", game.Do("show TopList"));
                // Using the first item costs 500 of the 48000 starting coins and moves its dot
                // sprite from num3_1 to num3_2.
                game.Do("click Item_0/ButtonHaoyou");
                game.Until(() => game.Do("show Item_0/Dot").Contains("num3_2"));
                Assert.Equal(48000 - 500, RoleDataService.Instance.M_RoleData.m_Coin);
            }
        }

        [Fact]
        public void AnEndlessFightNeedsAnAttemptAndItsDiamondsAndAsksBeforeSpending()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterRecords(game);
                RoleData role = RoleDataService.Instance.M_RoleData;
                game.Do("click L-RMBBtn");
                game.Do("wait 1.1");
                // The attempt count and diamond cost are written straight into the client's role
                // data. Each refusal below therefore comes from the client's own checks on
                // EnterBtn, not from a server reply.
                role.m_InfiniteBattleLeftTimes = 0;
                game.Do("click EnterBtn");
                Assert.Contains("No endless battles left today.", game.Do("show PromptManager"));
                role.m_InfiniteBattleLeftTimes = 2;
                // The player holds 250 diamonds (the revive test goes from 250 to 230 after a
                // 20-diamond revive), so a cost of 300 is refused and a cost of 20 brings up the
                // question instead.
                role.m_InfiniteBattleCostGolds = 300;
                game.Do("wait 1.1");
                game.Do("click EnterBtn");
                Assert.Contains("Not enough diamonds for another endless battle.", game.Do("show PromptManager"));
                role.m_InfiniteBattleCostGolds = 20;
                game.Do("wait 1.1");
                game.Do("click EnterBtn");
                Assert.Contains("Spend 20 diamonds on one more endless battle?", game.Do("show AlertViewManager"));
                game.Do("click ButtonOk");
                // Confirming opens the hero formation with fight type 2, the same type StartFight
                // sends for an endless run.
                HeroFormation formation = Object.FindObjectOfType<HeroFormation>();
                Assert.True(formation.UIROOT.activeSelf);
                Assert.Equal(2, formation.mCurrentFightType);
            }
        }
    
        /// <summary>Sends a request as the fight would and waits until the server has handled it.</summary>
        static void Request(GameFixture game, int id, MessageBody body)
        {
            // The count taken before sending keeps an earlier frame with the same id from ending
            // the wait at once. The 0.2 s wait after it gives the client time to handle the reply.
            int handled = game.Server.Received.Count(f => f.MessageId == id);
            if (body == null) NetUtils.Send(id, true); else NetUtils.Send(id, body, true);
            game.Until(() => game.Server.Received.Count(f => f.MessageId == id) > handled);
            game.Do("wait 0.2");
        }

        /// <summary>Starts a fight on the server only: the client leaves the start's reply alone.</summary>
        static void StartFight(GameFixture game, int type, int chapter, int stage)
        {
            // With the client's listener for the start reply removed, the client does not act on
            // that reply, and only the server records the fight. Later requests in the test rely
            // on that record.
            Client.NetMessageDispather.removeEventListener(ServerMessage.SERVER_STARTFIGHT_RESP);
            StartFightReq start = new StartFightReq();
            start.setFightType(type);
            start.setDuplicateNo(chapter);
            start.setStepNo(stage);
            start.setFightHeroIds("5001,5002,");
            Request(game, ServerMessage.SERVER_STARTFIGHT_REQ, start);
        }

        /// <summary>
        /// Builds an end-of-fight request. The tests pass 1 for a won stage and 0 for a loss or for
        /// the end of an endless run, with the kill count and a hero string given as is.
        /// </summary>
        static SendFightEndReq End(byte result, int kills, string heroes)
        {
            SendFightEndReq end = new SendFightEndReq();
            end.setFightResult(result);
            end.setKillMonsterNum(kills);
            end.setBekillMonsterList(string.Empty);
            end.setFightHeroInfo(heroes);
            return end;
        }

        [Fact]
        public void AWonStageKeepsItsStarsDropsAndExperienceAndALevelIsPushed()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                // The experience starts 2 short of 1200. The asserts below need the stage's
                // experience to carry the role from 12 to level 13 with 4 left over a bar of 1300.
                Part(game, "role").SetAttributeValue("currentExp", 1198);
                StartFight(game, 1, 1, 4);
                Request(game, ServerMessage.SERVER_ENDFIGHT_REQ, End(1, 3, "5001_0_0,5002_300_0,"));
                // The stage record grows from "323" to "3232", and subCarbonIndex 5 opens the next
                // stage. The fight element is gone once the server has handled the end request.
                Assert.Equal("3232", (string)Part(game, "carbon").Element("stars").Attribute("currentStarsInfo"));
                Assert.Equal(5, (int)Part(game, "carbon").Attribute("subCarbonIndex"));
                Assert.Null(Part(game, "fight"));
                game.Until(() => RoleDataService.Instance.M_RoleData.m_Level == 13);
                Assert.Equal(4, RoleDataService.Instance.M_RoleData.m_CurrentExp);
                Assert.Equal(1300, RoleDataService.Instance.M_RoleData.m_MaxExp);
                // 48100 is the 48000 starting coins plus the stage's 100 gold, the same sum the
                // won-fight panel shows.
                Assert.Equal(48100, RoleDataService.Instance.M_RoleData.m_Coin);
                Assert.Contains("Level2: \"13\"", game.Do("show RoleUpgrade"));
            }
        }

        [Fact]
        public void ARevivePaysRisingDiamondsAndIsRefusedWithoutThem()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                int reply = 0;
                // Both listeners write the same variable, so reply holds whichever answer came
                // last: a revive result or the next revive cost.
                Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_REBORN_RESP, (id, args) => reply = ((RoleReviveResp)args).getResult());
                Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_RBORNQUERY_RESP, (id, args) => reply = ((QueryReviveResp)args).getReviveCoin());
                RoleReviveReq coin = new RoleReviveReq();
                coin.setNo(1);
                Request(game, ServerMessage.SERVER_REBORN_REQ, coin);
                // Without a fight on the server, a revive is refused with NO_FIGHT.
                Assert.Equal(InfiniteHandler.NO_FIGHT, reply);
                StartFight(game, 1, 1, 4);
                Request(game, ServerMessage.SERVER_REBORN_REQ, coin);
                Assert.Equal(1, reply);
                // The first revive takes 20 diamonds (250 to 230). The next query prices the
                // second revive at 40, which 39 diamonds cannot pay, and the refused revive leaves
                // the 39 untouched.
                Assert.Equal(230, (int)Part(game, "role").Attribute("gold"));
                Request(game, ServerMessage.SERVER_RBORNQUERY_REQ, null);
                Assert.Equal(40, reply);
                Part(game, "role").SetAttributeValue("gold", 39);
                Request(game, ServerMessage.SERVER_REBORN_REQ, coin);
                Assert.Equal(ShopHandler.NOT_ENOUGH_GOLD, reply);
                Assert.Equal(39, (int)Part(game, "role").Attribute("gold"));
            }
        }

        [Fact]
        public void AnEndlessRunSpendsAnAttemptAndABestScoreDoublesItsRewards()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                StartFight(game, 2, 0, 0);
                // The client still takes the server's role update, so the cost of a further
                // attempt shows 20 (the first attempt of the day is free) and 2 of the 3 attempts
                // are left.
                game.Until(() => RoleDataService.Instance.M_RoleData.m_InfiniteBattleCostGolds == 20);
                Assert.Equal(2, RoleDataService.Instance.M_RoleData.m_InfiniteBattleLeftTimes);
                Assert.Equal(30 - 5, (int)Part(game, "force").Attribute("force")); // InfiniteBattleForceCostValue
                Request(game, ServerMessage.SERVER_ENDFIGHT_REQ, End(0, 40, string.Empty));
                XElement infinite = Part(game, "infinite");
                // 40 kills give a score of 400, a new best. The run pays 80 endless coins and 800
                // role coins, and the week rank is 2 behind rival01's 900.
                Assert.Equal(400, (int)infinite.Attribute("maxScore"));
                Assert.Equal(120 + 80, (int)infinite.Attribute("coin"));
                Assert.Equal(48000 + 800, (int)Part(game, "role").Attribute("coin"));
                Assert.Equal(2, InfiniteHandler.Rank(game.Server.World, game.Server.World.Find("player01"), "weekScore"));
                StartFight(game, 2, 0, 0);
                Request(game, ServerMessage.SERVER_ENDFIGHT_REQ, End(0, 30, string.Empty));
                // The second run's 30 kills score 300, below the best of 400, so it pays 30 coins
                // where the best run paid 80 for 40 kills.
                Assert.Equal(120 + 80 + 30, (int)infinite.Attribute("coin"));
                Assert.Equal(2, (int)infinite.Attribute("used"));
            }
        }
    
        /// <summary>Logs in and enters the fight of chapter 1 stage 4 with 5001 and 5002, the tutorial done.</summary>
        static void EnterFight(GameFixture game, string account = "player01", string password = "secret1", params string[] team)
        {
            // With the guide marked done, no tutorial step gets in the way of the main city or the
            // fight.
            game.Server.World.Find(account).Element.Element("guide").SetAttributeValue("rate", "1,2,8"); // the guide record: the movie, the first fight and the naming done
            game.EnterMainCity(account, password);
            game.EnterFormation(1, 4, team.Length > 0 ? team : new[] { "000_5001", "001_5002" });
            game.Do("click EnterBtn");
            // The fight counts as ready once DDPLogic exists and its objArray holds 4 entries. A
            // further half second passes before the test acts.
            game.Until(() => DDPLogic.s_Instance != null && DDPLogic.s_Instance.objArray.Count == 4);
            game.Do("wait 0.5");
        }

        /// <summary>Ends the fight as the enemy side does, and waits for the panel's buttons.</summary>
        static string EndFight(GameFixture game, bool win)
        {
            // IsWinner is called directly, ending the fight the way the enemy side would, with no
            // fighting needed.
            EnemyItemManager.m_Instence.WINORLOSEGROUP.IsWinner(win);
            game.Until(() => game.Do("show FightWinOrLoseGroup").Contains("Gold+"));
            game.Do("wait 1"); // the stars light one by one
            return game.Do("show FightWinOrLoseGroup");
        }

        [Fact]
        public void AWonFightReportsItsEndAndTheServerKeepsTheStars()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterFight(game);
                string panel = EndFight(game, true);
                // The client's own end request is decoded from the last frame of that id the
                // server received.
                SendFightEndReq sent = game.Server.Received.Last(f => f.MessageId == ServerMessage.SERVER_ENDFIGHT_REQ).Decode<SendFightEndReq>();
                Assert.Equal(1, sent.getFightResult());
                // A win in the interface stores stars "3233", while the direct request earlier
                // stored "3232".
                Assert.Equal("3233", (string)Part(game, "carbon").Element("stars").Attribute("currentStarsInfo"));
                Assert.Contains("Role/Level: \"Lv.12\"", panel);
                Assert.Contains("Role/Exp: \"Exp+6\"", panel);
                Assert.Contains("Role/Gold: \"Gold+100\"", panel);
                Assert.Contains("Stars/Star_2: sprite \"xing\"", panel);
                Assert.Contains("Drops/Drop_0/Icon", panel);
                Assert.Equal(48100, RoleDataService.Instance.M_RoleData.m_Coin);
            }
        }

        [Fact]
        public void TheLostPanelGoesBackToTheChapterMap()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterFight(game);
                string panel = EndFight(game, false);
                Assert.True(EnemyItemManager.m_Instence.WINORLOSEGROUP.LoseInfo.activeSelf);
                // A loss leaves the stored stars at "323", and going back from the lost panel sets
                // FightEndOption to 0.
                Assert.Equal("323", (string)Part(game, "carbon").Element("stars").Attribute("currentStarsInfo"));
                game.Do("click BtnBack");
                game.Until(() => Application.loadedLevelName == "CarbonSub_1" && Object.FindObjectOfType<SubCarbonUI>() != null);
                Assert.Equal(0, RoleDataService.Instance.FightEndOption);
            }
        }
    
        [Fact]
        public void WhenTheHeroesFallARevivePaysItsDiamondsAndACancelLoses()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterFight(game);
                RebornWindowController reborn = EnemyItemManager.m_Instence.mReborn;
                reborn.BeginReborn();
                game.Until(() => reborn.mMainWindow.activeSelf);
                // Revive prices rise 20 then 40, the same prices the server gives for requests
                // sent directly. Only the paid revive changes the diamonds.
                Assert.Contains("Window/Coin/Cost: \"20\"", game.Do("show Reborn"));
                game.Do("click Reborn/Window/ButtonSure");
                game.Until(() => !reborn.mMainWindow.activeSelf && RoleDataService.Instance.M_RoleData.m_Gold == 230);
                Assert.Equal(1, Time.timeScale);
                reborn.BeginReborn();
                game.Until(() => reborn.mMainWindow.activeSelf);
                Assert.Contains("Window/Coin/Cost: \"40\"", game.Do("show Reborn"));
                game.Do("click Reborn/Window/ButtonCancel");
                game.Until(() => game.Do("show FightWinOrLoseGroup").Contains("Gold+"));
                // Cancelling the revive ends the fight as a loss (result 0).
                Assert.Equal(0, game.Server.Received.Last(f => f.MessageId == ServerMessage.SERVER_ENDFIGHT_REQ).Decode<SendFightEndReq>().getFightResult());
                Assert.Equal(230, RoleDataService.Instance.M_RoleData.m_Gold);
            }
        }

        [Fact]
        public void PauseStopsPlayResumeRestoresItAndQuitLeadsToTheChapterMap()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterFight(game, "troops08", "secret8", "002_8007", "003_8009"); // 8007 leads riders (troop 701)
                game.Do("click Button_Pause");
                Assert.True(Time.timeScale < 0.001f);
                Assert.True(Object.FindObjectOfType<FightPauseBtn>().PauseGroup.activeSelf);
                game.Do("click ResumeBtn");
                Assert.Equal(1, Time.timeScale);

                // A quit the server refuses (it holds no fight) leaves the fight playing, and the quit can be asked again
                XElement fight = game.Server.World.Find("troops08").Element.Element("fight");
                // With the fight element removed, the server has no fight to quit and refuses. The
                // element is put back afterwards so the second quit can succeed.
                fight.Remove();
                game.Do("click Button_Pause");
                game.Do("click QuitBtn");
                game.Until(() => game.Server.Received.Count(f => f.MessageId == ServerMessage.SERVER_QUITFIGHT_REQ) == 1);
                game.Do("wait 0.3");
                game.Do("click ResumeBtn");
                // After the refused quit, resuming leaves the fight running rather than exiting.
                Assert.False(DDPLogic.s_Instance._ExitFight);
                game.Server.World.Find("troops08").Element.Add(fight);

                // A clear of riders charges as a cavalry squad, and the quit comes while it is under way.
                string[] swaps = { "SoldierTile_1_2 0 10", "SoldierTile_1_3 0 10", "SoldierTile_1_4 0 10", "SoldierTile_2_3 0 10" };
                // Up to 8 drags cycle through the four swaps. After each drag the test waits up to
                // 30 x 0.05 s (1.5 s) for a CavalrySquad to appear, so the quit comes while the
                // charge is under way.
                for (int i = 0; i < 8 && Object.FindObjectOfType<CavalrySquad>() == null; i++)
                {
                    game.Do("drag " + swaps[i % swaps.Length]);
                    for (int k = 0; k < 30 && Object.FindObjectOfType<CavalrySquad>() == null; k++) game.Do("wait 0.05");
                }
                Assert.NotNull(Object.FindObjectOfType<CavalrySquad>());
                game.Do("click Button_Pause");
                game.Do("click QuitBtn");
                game.Until(() => Application.loadedLevelName == "CarbonSub_1" && Object.FindObjectOfType<SubCarbonUI>() != null);
                Assert.Null(game.Server.World.Find("troops08").Element.Element("fight"));
            }
        }
    
        /// <summary>Starts an endless fight from the records screen with 5001 and 5002, and lets all heroes fall.</summary>
        static void EnterEndlessAndFall(GameFixture game)
        {
            EnterEndless(game);
            // Taking 1000 HP from both heroes makes them fall. The wait ends when the offer panel
            // lists its second item's count.
            FightDataService.Instance.ChangeHPByHeroNo(1001, -1000);
            FightDataService.Instance.ChangeHPByHeroNo(1002, -1000);
            game.Until(() => game.Do("show RMBPanel").Contains("Item_1/Num"));
        }

        static void EnterEndless(GameFixture game)
        {
            game.Server.World.Find("player01").Element.Element("guide").SetAttributeValue("rate", "1,2,8"); // the guide record: the movie, the first fight and the naming done
            EnterRecords(game);
            game.Do("click L-RMBBtn");
            game.Do("wait 1.1");
            game.Do("click EnterBtn");
            game.Do("click 000_5001");
            game.Do("click 001_5002");
            // The full path selects the formation's enter button rather than the records screen's
            // EnterBtn clicked just before.
            game.Do("click HeroFormation/UIROOT/EnterBtn");
            game.Until(() => DDPLogic.s_Instance != null && DDPLogic.s_Instance.objArray.Count == 4);
            game.Do("wait 1");
        }

        [Fact]
        public void AnEndlessKillFliesItsBountyToTheBarAndAQuitLeavesForTheMainCity()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterEndless(game);
                game.Until(() => EnemyItemManager.m_Instence._enemyObj.Count > 0);
                // The kill starts two flying sprites toward the bar. After one second the HUD
                // shows 1 coin and 10 gold.
                EnemyItemManager.m_Instence.NpcChange(EnemyItemManager.m_Instence._enemyObj.Values.First(), 1000);
                Assert.Equal(2, Object.FindObjectsOfType<FlySprite>().Count(f => f.gameObject.activeSelf));
                game.Do("wait 1");
                Assert.Contains("HUD/Coin: \"1\"\nUI Root/InfiniteBattleUI/HUD/Gold: \"10\"", game.Do("show HUD"));
                // The kill counter shows 15: the 14 waves skipped at level 15 and this kill.
                Assert.Contains("Kills/Digit_2/Label: \"1\"\nUI Root/TopHpInfoManager/NomalInfo/Kills/Digit_3/Label: \"5\"", game.Do("show Kills")); // the 14 waves a level 15 skips, and this kill
                game.Do("click Button_Pause");
                game.Do("click QuitBtn");
                game.Until(() => Application.loadedLevelName == "MainCity" && Object.FindObjectOfType<UIC_Root>() != null);
            }
        }

        [Fact]
        public void AnEndlessFightAsksForWavesAndItsFeatherRevivesOnceThenTheFallEndsIt()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterEndlessAndFall(game);
                Assert.True(Client.Instance().Data.InfiniteBattleUI.HUD.activeSelf);
                Assert.Contains(game.Server.Received, f => f.MessageId == ServerMessage.SERVER_INFINITE_REQ);
                Assert.Contains("Item_1/Desc: \"Revives the whole team (100% HP)\"", game.Do("show RMBPanel"));
                game.Do("click Item_1");
                game.Until(() => FightDataService.Instance.MCurrentHp[0] > 0);
                Assert.Equal(1, Time.timeScale);
                // The feather revive uses up the single Phoenix Feather, so its count on the
                // server drops to 0.
                Assert.Equal(0, (int)Part(game, "infinite").Elements("item").First().Attribute("num"));
                FightDataService.Instance.ChangeHPByHeroNo(1001, -1000);
                FightDataService.Instance.ChangeHPByHeroNo(1002, -1000);
                game.Until(() => game.Server.Received.Exists(f => f.MessageId == ServerMessage.SERVER_ENDFIGHT_REQ));
                // Each of the two falls queries the revive price once, and the second fall, with
                // no feather left, ends the fight.
                Assert.Equal(2, game.Server.Received.Count(f => f.MessageId == ServerMessage.SERVER_RBORNQUERY_REQ));
            }
        }

        [Fact]
        public void TheEndlessFinalRewardsCountUpAndATouchLeavesForTheMainCity()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterEndlessAndFall(game);
                // Closing the revive offer ends the run and brings up the final rewards, which
                // count up until "Touch to continue" appears.
                game.Do("click CloseBtn");
                game.Until(() => game.Do("show FinalRewards").Contains("Touch to continue"));
                string screen = game.Do("show FinalRewards");
                Assert.Contains("Caption_Score: \"[452916]Score\"", screen);
                Assert.Contains("ScoreNum/Digit(Clone): sprite \"num1_0\"", screen);
                // "2->2" is the rank before and after this run, from the endless rank history.
                Assert.Contains("History: \"2->2\"", screen);
                game.Do("click FinalRewards");
                game.Until(() => Application.loadedLevelName == "MainCity" && Object.FindObjectOfType<UIC_Root>() != null);
            }
        }
    }
}
