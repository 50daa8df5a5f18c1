/*
 * Plays shop and activity flows of player01 and checks each result in the prompt text, in
 * RoleDataService's role data and in the server's role XML. Every test starts a fresh GameFixture
 * from 250 diamonds (gold) and 48000 coins, so the sums below start from those values. Server
 * refusals are tested by sending a request straight through ActivityManager or NetUtils, as a
 * second device would, while client refusals are tested by counting with Sent that no request
 * reached the server. Accounts are changed before login directly, and after login only under a
 * lock on the World. The charge test sets static SdkPlatform hooks and resets them in finally,
 * since their values would otherwise stay set for later tests.
 */
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Shop and activity jobs of the main city, played from the start against the game-server
    // stand-in: everyday activities, achievements, the charge shop, first charge, VIP, the
    // treasure draw, the redeem code and the mysterious shop.
    public class ShopTests
    {
        static XElement Role(GameFixture game)
        {
            // Returns the server-side role element, whose gold, coin and firstChargeFlag
            // attributes hold the server's own values.
            return game.Server.World.Find("player01").Role;
        }

        static string Prompt(GameFixture game)
        {
            return game.Do("show PromptManager/Text");
        }

        static int Sent(GameFixture game, int id)
        {
            // Counts the frames of one message id that the server has received. A count of 0
            // proves that the client refused without asking.
            return game.Server.Received.FindAll(f => f.MessageId == id).Count;
        }

        static T Current<T>(UIC_Root root) where T : UIC
        {
            // The as cast returns null when another screen is current, so Assert.NotNull on the
            // result checks the screen type.
            return root.CurrUIC as T;
        }

        [Fact]
        public void AnEverydayActivityIsClaimedOnceAndItsGoToOpensItsScreen()
        {
            using (GameFixture game = new GameFixture())
            {
                UIC_Root root = game.EnterMainCity();
                // ArrowBtn expands the hidden entrances, and 2_ActivityEntrance is one of them.
                game.Do("click ArrowBtn");
                game.Do("click 2_ActivityEntrance");
                // 111 is the last row, so its title appearing means the grid is fully built.
                game.Until(() => game.Do("show UIC_22_AcivityEveryDay/Grid").Contains("111/Title"));
                Assert.Contains("101/Reward: \"Reward: [0f5b00]20[-] diamonds\"", game.Do("show UIC_22_AcivityEveryDay/Grid"));
                // The Notice sprite is enabled while an activity can be claimed.
                Assert.True(GameObject.Find("2_ActivityEntrance").transform.Find("Notice").GetComponent<UISprite>().enabled);

                game.Do("click 101/CanAwardBtn");
                game.Until(() => Prompt(game).Contains("Activity reward: 20 diamonds"));
                // 250 + 20 = 270, checked on both the client and the server.
                Assert.Equal(270, RoleDataService.Instance.M_RoleData.m_Gold);
                Assert.Equal("270", (string)Role(game).Attribute("gold"));
                // The grid is rebuilt a frame after the claim, so the row would still be shown
                // without this frame.
                Player.Frame();
                Assert.DoesNotContain("Grid/101/", game.Do("show UIC_22_AcivityEveryDay/Grid"));
                Assert.False(GameObject.Find("2_ActivityEntrance").transform.Find("Notice").GetComponent<UISprite>().enabled);

                // Claimed again (as a second device would send it): the activity is gone.
                ActivityManager.Instance.RequireActivityAward(101);
                // Once claimed, the activity is gone from the server, which answers as if it were
                // unfinished.
                game.Until(() => Prompt(game).Contains("This task is not finished yet."));
                Assert.Equal(270, RoleDataService.Instance.M_RoleData.m_Gold);

                game.Do("click 106/GoToBtn");
                // The GoTo button of 106 opens the treasure screen in place of the activity
                // screen.
                Assert.NotNull(Current<UIC_34_Treasure>(root));
                game.Do("click 2_ActivityEntrance");
                // The activity screen is reopened and awaited again before row 107 can be clicked.
                game.Until(() => game.Do("show UIC_22_AcivityEveryDay/Grid").Contains("107/Title"));
                game.Do("click 107/GoToBtn");
                Assert.NotNull(Current<UIC_36_Vip>(root));
            }
        }

        [Fact]
        public void AFinishedAchievementIsClaimedAndAnUnfinishedOneIsRefused()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                game.Do("click ArrowBtn");
                game.Do("click 1_MissionEntrance");
                game.Until(() => game.Do("show UIC_23_AcivityAchievement/Grid").Contains("202/Quest"));
                // AwardSign marks a finished achievement. 202 has none, so it is unfinished.
                Assert.Contains("201/AwardSign", game.Do("show UIC_23_AcivityAchievement/Grid"));
                Assert.DoesNotContain("202/AwardSign", game.Do("show UIC_23_AcivityAchievement/Grid"));

                game.Do("click 201");
                game.Until(() => Prompt(game).Contains("Mission reward: 500 gold coins"));
                // 48000 + 500 = 48500.
                Assert.Equal(48500, RoleDataService.Instance.M_RoleData.m_Coin);
                Assert.False(GameObject.Find("1_MissionEntrance").transform.Find("Notice").GetComponent<UISprite>().enabled);

                // Sent straight to the server past the UI, which shows no claim for an unfinished
                // achievement.
                ActivityManager.Instance.RequireActivityAchievement(202);
                game.Until(() => Prompt(game).Contains("This task is not finished yet."));
                Assert.Equal("48500", (string)Role(game).Attribute("coin"));
            }
        }

        [Fact]
        public void APurchaseStaysUnpaidUnlessTheTestPaysAndThenTheFirstChargeGiftIsClaimed()
        {
            using (GameFixture game = new GameFixture())
            {
                // The try/finally makes sure the static SdkPlatform hooks are reset even when an
                // assert fails.
                try
                {
                    UIC_Root root = game.EnterMainCity();
                    game.Do("click ChargeBtn");
                    game.Until(() => game.Do("show UIC_20_Charge/Grid").Contains("2/Name: \"Gold VIP card\""));
                    // Tuijian appears on item 1 in the charge grid.
                    Assert.Contains("1/Tuijian", game.Do("show UIC_20_Charge/Grid"));

                    game.Do("click 1/bgBtn"); // the platform answers unpaid
                    // The info panel opens and the balance stays at 250 because the purchase was
                    // never paid.
                    game.Until(() => game.Do("show ChargeInfo").Contains("Balance: \"250\""));
                    Assert.Contains("Item: \"60 diamonds\"", game.Do("show ChargeInfo"));
                    Assert.Equal(250, RoleDataService.Instance.M_RoleData.m_Gold);
                    game.Do("click BtnClose");

                    SdkPlatform.Paid = true;
                    // Billing hands each order to ChargeHandler.Paid on the server, so the server
                    // credits the purchase.
                    SdkPlatform.Billing = order => ChargeHandler.Paid(game.Server, order);
                    game.Do("click 1/bgBtn");
                    // 250 + 60 = 310 once the paid order has been credited.
                    game.Until(() => game.Do("show ChargeInfo").Contains("Balance: \"310\""));
                    game.Until(() => RoleDataService.Instance.M_RoleData.m_Gold == 310);
                    // Reset right away so no later click in this test pays by accident.
                    SdkPlatform.Paid = false;

                    game.Do("click BackButton");
                    game.Do("click FirstChargeBtn");
                    game.Until(() => game.Do("show UIC_31_FirstCharge").Contains("BtnEnter/Label: \"Claim\""));
                    game.Do("click BtnEnter");
                    // Claiming the first-charge gift adds 100 more, 310 to 410.
                    game.Until(() => game.Do("show UIC_31_FirstCharge").Contains("BtnEnter/Label: \"Claimed\""));
                    game.Until(() => RoleDataService.Instance.M_RoleData.m_Gold == 410);
                    // The server's firstChargeFlag reads "2" after the gift has been claimed.
                    Assert.Equal("2", (string)Role(game).Attribute("firstChargeFlag"));
                    Assert.NotNull(Current<UIC_31_FirstCharge>(root));
                }
                finally
                {
                    SdkPlatform.Paid = false;
                    SdkPlatform.Billing = null;
                }
            }
        }

        [Fact]
        public void TheFirstChargeGiftIsRefusedWhileNothingWasCharged()
        {
            using (GameFixture game = new GameFixture())
            {
                UIC_Root root = game.EnterMainCity();
                game.Do("click FirstChargeBtn");
                // 4_1003 is an item of the gift grid. Its presence means the screen has been
                // filled in.
                game.Until(() => game.Do("show UIC_31_FirstCharge/Grid").Contains("4_1003"));
                // Nothing has been charged yet, so the button offers a top-up and not a claim.
                Assert.Contains("BtnEnter/Label: \"Top up\"", game.Do("show UIC_31_FirstCharge"));

                // Sent straight to the server, whose refusal must leave the button label and the
                // 250 diamonds unchanged.
                NetUtils.Send(ServerMessage.SERVER_FIRSTCHARGEREWARD_REQ, true); // as a second device would
                game.Until(() => Prompt(game).Contains("Top up first to claim this gift."));
                Assert.Contains("BtnEnter/Label: \"Top up\"", game.Do("show UIC_31_FirstCharge"));
                Assert.Equal(250, RoleDataService.Instance.M_RoleData.m_Gold);

                game.Do("click BtnEnter");
                // The top-up button switches to the charge shop.
                Assert.NotNull(Current<UIC_20_Charge>(root));
            }
        }

        [Fact]
        public void TheVipScreenShowsTheDaysLeftOrTheWayToTheChargeShop()
        {
            using (GameFixture game = new GameFixture())
            {
                UIC_Root root = game.EnterMainCity();
                game.Do("click VipBtn");
                // Without a card the VIP screen shows BtnOk as the way to the charge shop and no
                // days left.
                Assert.Contains("BtnOk/Background", game.Do("show UIC_36_Vip"));
                Assert.DoesNotContain("Days", game.Do("show UIC_36_Vip"));

                // Credits a Gold VIP card order for player01 on the server directly, with no
                // platform round trip.
                ChargeHandler.Paid(game.Server, "0#0#0#0#Gold VIP card#25#player01#true");
                // After the card has been credited, 29 days are shown and BtnOk goes away.
                game.Until(() => game.Do("show UIC_36_Vip").Contains("LeftTime/Days: \"29\""));
                Assert.DoesNotContain("BtnOk", game.Do("show UIC_36_Vip"));
                game.Do("click BtnClose");
                // Closing the VIP screen returns to the main city controller.
                Assert.IsType<MainUIController>(root.CurrUIC);
            }
        }

        [Fact]
        public void TreasureDrawsAddTheirPrizesAndSpendTheirCost()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                game.Do("click yishiting");
                // The gold box starts with all 5 free draws of the day.
                game.Until(() => game.Do("show GoldBox1").Contains("Time: \"Free draws today: 5/5\""));

                game.Do("click One_GoldBuyButton"); // free
                // After a free draw, the gold box shows a countdown of a little under ten minutes
                // to the next free one.
                game.Until(() => game.Do("show UIC_34_Treasure/GoldBox1").Contains("Time: \"Free in 00:09:"));
                XElement lottery = game.Server.World.Find("player01").Element.Element("lottery");
                Assert.Contains("leftFreeTimes=\"4\"", lottery.ToString());
                string first = game.Do("show Result/Icons");
                // The free draw's prize decides the coin total: 48200 if it was 200 coins,
                // otherwise 48000. The sums below build on this.
                long coins = first.Contains("Num: \"200\"") ? 48200 : 48000;
                Assert.Equal(coins, (long)Role(game).Attribute("coin"));

                game.Do("click Result/Again/CloseButton");
                game.Do("click Ten_GoldBuyButton");
                // Splitting on the icon marker gives one more piece than there are icons, so 11
                // pieces means all 10 prizes are shown.
                game.Until(() => game.Do("show Result/Icons").Split(new[] { "/Icon: sprite" }, System.StringSplitOptions.None).Length == 11);
                string ten = game.Do("show Result/Icons");
                // Counts the prizes of 200 coins among the ten.
                int coinPrizes = ten.Split(new[] { "Num: \"200\"" }, System.StringSplitOptions.None).Length - 1;
                // The ten-draw costs 9000. For example, with coins at 48000 and 3 coin prizes, the
                // total is 48000 - 9000 + 600 = 39600.
                game.Until(() => RoleDataService.Instance.M_RoleData.m_Coin == coins - 9000 + 200 * coinPrizes);
                // Every prize that is not coins is counted as one 30100. For example, with 3 coin
                // prizes after a free sword, that gives 10 - 3 + 1 = 8.
                int swords = 10 - coinPrizes + (coins == 48000 ? 1 : 0);
                Assert.Contains("equipNo=\"30100\" count=\"" + swords + "\"", game.Server.World.Find("player01").Element.Element("equips").ToString());
                game.Until(() => Client.Instance().Data.EquipInfoList.Exists(e => e.getEquipNo() == 30100 && e.getCount() == swords)); // the bag follows
            }
        }

        [Fact]
        public void ADrawWithoutItsCostOrFreeDrawIsRefused()
        {
            using (GameFixture game = new GameFixture())
            {
                // Set before login, so the client starts from 50 diamonds and 500 coins.
                Role(game).SetAttributeValue("gold", 50);
                Role(game).SetAttributeValue("coin", 500);
                game.EnterMainCity();
                game.Do("click yishiting");
                // The diamond box's cost being shown means the treasure screen is ready.
                game.Until(() => game.Do("show DiamondBox1").Contains("Cost: \"100\""));

                game.Do("click One_DiamondBuyButton"); // 50 diamonds are too few: the client asks to top up
                Assert.Contains("Not enough diamonds. Top up?", game.Do("show AlertViewManager"));
                game.Do("click ButtonCancel");
                // Cancelling the alert leaves no draw request sent.
                Assert.Equal(0, Sent(game, ServerMessage.SERVER_LOTTERYPLAY_REQ));

                // The diamond box's free draw is an hour away: the server refuses one asked anyway.
                LotteryReq request = new LotteryReq();
                // Type 2 is treated here as the diamond box, and isFree asks for its free draw.
                request.setLotteryType(2);
                request.setTimes(1);
                request.setIsFree(1);
                NetUtils.Send(ServerMessage.SERVER_LOTTERYPLAY_REQ, request, true);
                game.Until(() => Prompt(game).Contains("No free draw now."));
                // The refusal leaves the 50 diamonds unchanged.
                Assert.Equal("50", (string)Role(game).Attribute("gold"));

                // Again after the free gold draw costs 1000 coins: 500 are too few, however often it is tapped
                game.Do("click One_GoldBuyButton");
                // The result panel's AgainButton now costs 1000 coins, more than the 500 held.
                game.Until(() => game.Do("show Result/Again").Contains("CostLabel: \"1000\""));
                game.Do("click AgainButton");
                Assert.Contains("Not enough gold coins. Get more?", game.Do("show AlertViewManager"));
                // Accepting "get more" does not change the coins, so the second tap below is
                // refused the same way.
                game.Do("click ButtonOk");
                game.Do("wait 0.1");
                game.Do("click AgainButton");
                Assert.Contains("Not enough gold coins. Get more?", game.Do("show AlertViewManager"));
            }
        }

        [Fact]
        public void ARedeemCodeGivesItsRewardOnce()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                game.Do("click RoleBtn");
                // RoleBtn opens the role screen, whose DuiHuan part holds the code input.
                game.Until(() => game.Do("show DuiHuan").Contains("CodeInput"));

                game.Do("type CodeInput W"); // too short: not sent
                game.Do("click ButtonOK");
                game.Do("wait 0.3");
                // The client refused the one-letter code on its own, since the server received
                // nothing.
                Assert.Equal(0, Sent(game, ServerMessage.SERVER_ACTIVATE_REQ));

                game.Do("type CodeInput WELCOME100");
                game.Do("click ButtonOK");
                game.Until(() => Prompt(game).Contains("Code redeemed."));
                // WELCOME100 adds 100 diamonds, 250 to 350.
                game.Until(() => RoleDataService.Instance.M_RoleData.m_Gold == 350);

                // The input still holds WELCOME100, so the same code is sent again.
                game.Do("click ButtonOK");
                game.Until(() => Prompt(game).Contains("This code has been used already."));
                game.Do("type CodeInput NOPE99");
                game.Do("click ButtonOK");
                game.Until(() => Prompt(game).Contains("This code is not valid."));
                // Neither of the failed tries changed the server's 350.
                Assert.Equal("350", (string)Role(game).Attribute("gold"));
            }
        }

        [Fact]
        public void BuyingAMysteriousGoodSpendsTheCoinItNames()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                game.Do("click ShopBtn");
                // The cost sprite tells the currency: jinbi2 for Good_0 and baoshi2 for Good_1.
                game.Until(() => game.Do("show ShopView/Grid").Contains("Good_1/Cost: sprite \"baoshi2\""));
                Assert.Contains("Good_0/Name: \"Stamina potion\"", game.Do("show ShopView/Grid"));
                Assert.Contains("Good_0/Cost: sprite \"jinbi2\"", game.Do("show ShopView/Grid"));

                game.Do("click Good_0/BuyBtn");
                // Good_0 costs 3000 coins, 48000 to 45000.
                game.Until(() => Prompt(game).Contains("Bought.") && RoleDataService.Instance.M_RoleData.m_Coin == 45000);
                game.Do("click Good_1/BuyBtn");
                // Good_1 costs 30 diamonds, 250 to 220.
                game.Until(() => RoleDataService.Instance.M_RoleData.m_Gold == 220);
                string props = game.Server.World.Find("player01").Element.Element("props").ToString();
                Assert.Contains("propNo=\"30100\" count=\"1\"", props);
                // After the purchases, the server's props hold one 30100 and two 30101.
                Assert.Contains("propNo=\"30101\" count=\"2\"", props);
                game.Until(() => Client.Instance().Data.PropInfoList.Exists(p => p.getPropNo() == 30101 && p.getCount() == 2)); // the bag follows

                // After login the server's handlers run alongside the test, so the account is only
                // changed under the World's lock.
                lock (game.Server.World)
                {
                    Role(game).SetAttributeValue("coin", 100);
                }
                game.Do("click Good_0/BuyBtn");
                // 100 coins are below Good_0's 3000, and the server refuses.
                game.Until(() => Prompt(game).Contains("Not enough gold coins."));
            }
        }
    }
}
