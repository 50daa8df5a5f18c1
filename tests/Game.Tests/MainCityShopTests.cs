using System;
using System.Globalization;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Main-city jobs of the shop area, played from the start against the game-server stand-in:
    // the daily login reward, the diamond-to-gold exchange and stamina.
    public class MainCityShopTests
    {
        /// <summary>Logs in with player01 and waits for the main city and its data burst.</summary>
        static void EnterMainCity(GameFixture game)
        {
            game.EnterMainCity();
            game.Until(() => UnityEngine.Object.FindObjectOfType<DataServiceUpdate>().LoginRewardResp != null
                && RoleDataService.Instance.MaxGoldExchangeTime > 0
                && game.Do("show Stamina").Contains("/60"));
        }

        /// <summary>The server's account, to change before the login (under the world's lock, as its handlers run).</summary>
        static XElement Account(GameFixture game, string part)
        {
            return game.Server.World.Find("player01").Element.Element(part);
        }

        /// <summary>The seconds to the next stamina point that the stamina tips show.</summary>
        static int Countdown(string show)
        {
            int at = show.IndexOf("CD: \"[ffff00]") + "CD: \"[ffff00]".Length;
            return (int)TimeSpan.ParseExact(show.Substring(at, 8), "hh\\:mm\\:ss", CultureInfo.InvariantCulture).TotalSeconds;
        }

        static string Prompt(GameFixture game)
        {
            return game.Do("show PromptManager/Text");
        }

        [Fact]
        public void TheLoginRewardOfTodayIsClaimedOnceAndAddsItsDiamonds()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterMainCity(game);
                Assert.True(GameObject.Find("LoginRewardBtn").transform.Find("Point").gameObject.activeSelf);

                game.Do("click LoginRewardBtn");
                string panel = game.Do("show UIC_21_AcivityLogin");
                Assert.Contains("Items/Day1/Num: \"500\"", panel);
                Assert.Contains("Items/Day1/Check: sprite", panel); // yesterday's, claimed
                Assert.Contains("Items/Day2/Num: \"5\"", panel);
                Assert.Contains("Items/Day2/Flash: sprite", panel); // today's, to claim
                Assert.DoesNotContain("Items/Day2/Check", panel);
                Assert.DoesNotContain("Day7", panel); // the server has six days
                Assert.Contains("History: \"Days signed in: 1\"", panel);

                game.Do("click Day2");
                game.Until(() => Prompt(game).Contains("Login reward: 5 diamonds"));
                Assert.Equal(255, RoleDataService.Instance.M_RoleData.m_Gold);
                Assert.Contains("Num_1: \"[ffffff]255[-]\"", game.Do("show UIC_0_Common/Bar"));
                Assert.Equal("255", (string)Account(game, "role").Attribute("gold"));
                panel = game.Do("show UIC_21_AcivityLogin");
                Assert.Contains("Items/Day2/Check: sprite", panel);
                Assert.DoesNotContain("Items/Day2/Flash", panel);
                Assert.Contains("History: \"Days signed in: 2\"", panel);
                Assert.False(GameObject.Find("LoginRewardBtn").transform.Find("Point").gameObject.activeSelf);

                // A second claim the same day (as a second device would send it) is refused.
                UIC_21_AcivityLogin loginReward = UnityEngine.Object.FindObjectOfType<UIC_21_AcivityLogin>();
                loginReward.SendGetRewardRequest();
                game.Until(() => Prompt(game).Contains("Today's login reward has been claimed already."));
                Assert.Equal(255, RoleDataService.Instance.M_RoleData.m_Gold);

                game.Do("click CloseBtn");
                Assert.False(loginReward.gameObject.activeSelf);
            }
        }

        [Fact]
        public void GoldExchangeSpendsRisingDiamondsUntilNoneIsLeft()
        {
            using (GameFixture game = new GameFixture())
            {
                Account(game, "role").SetAttributeValue("gold", 45);
                Account(game, "exchange").SetAttributeValue("currentTimes", 4);
                EnterMainCity(game);

                game.Do("click ExchangeGoldBtn");
                string panel = game.Do("show UIC_32_ExchangeGold");
                Assert.Contains("LeftTime: \"1/5\"", panel);
                Assert.Contains("Cost/Diamonds: \"50\"", panel); // the fifth exchange of the day costs 5 x 10
                Assert.Contains("Get/Coins: \"1000\"", panel);

                game.Do("click ButEnter"); // 45 diamonds are too few
                game.Until(() => Prompt(game).Contains("Not enough diamonds."));
                Assert.Equal(48000, RoleDataService.Instance.M_RoleData.m_Coin);

                lock (game.Server.World)
                {
                    Account(game, "role").SetAttributeValue("gold", 100); // topped up meanwhile
                }
                game.Do("click ButEnter");
                game.Until(() => Prompt(game).Contains("Exchange done.") && game.Do("show UIC_32_ExchangeGold").Contains("LeftTime: \"0/5\""));
                Assert.Contains("Cost/Diamonds: \"0\"", game.Do("show UIC_32_ExchangeGold")); // no next exchange to cost
                Assert.Equal(50, RoleDataService.Instance.M_RoleData.m_Gold);
                Assert.Equal(49000, RoleDataService.Instance.M_RoleData.m_Coin);
                string bar = game.Do("show UIC_0_Common/Bar");
                Assert.Contains("Num_1: \"[ffffff]50[-]\"", bar);
                Assert.Contains("Num_2: \"[ffffff]49000[-]\"", bar);

                int sent = game.Server.Received.FindAll(f => f.MessageId == ServerMessage.SERVER_EXCHANGEGOLD_REQ).Count;
                game.Do("click ButEnter"); // none left: the client refuses by itself
                Assert.Contains("No exchanges left today.", Prompt(game));
                game.Do("wait 0.3");
                Assert.Equal(sent, game.Server.Received.FindAll(f => f.MessageId == ServerMessage.SERVER_EXCHANGEGOLD_REQ).Count);

                UIC_32_ExchangeGold exchange = UnityEngine.Object.FindObjectOfType<UIC_32_ExchangeGold>();
                game.Do("click ButClose"); // back to the home panel it was opened from
                Assert.False(exchange.gameObject.activeSelf);
                Assert.IsType<MainUIController>(exchange.Parent.CurrUIC);
                Assert.True(exchange.Parent.CurrUIC.gameObject.activeSelf);
            }
        }

        [Fact]
        public void StaminaComesBackWithTimeAndIsBoughtWithDiamonds()
        {
            using (GameFixture game = new GameFixture())
            {
                // The last point came 400 s ago; with operating activity 8 (player01's) a point takes 180 s.
                XElement force = Account(game, "force");
                force.SetAttributeValue("force", 10);
                force.SetAttributeValue("regainTime", DateTime.UtcNow.AddSeconds(-400).ToString("o", CultureInfo.InvariantCulture));
                Account(game, "role").SetAttributeValue("gold", 60);
                EnterMainCity(game);

                game.Do("press Stamina 1");
                string stamina = game.Do("show Stamina");
                Assert.Contains("SP: \"[ffff00]12[-][ffff00]/60[-]\"", stamina); // two points came
                int countdown = Countdown(stamina);
                Assert.InRange(countdown, 130, 140); // the third in 180 - 40 s
                Assert.Contains("D: \"[ffff00]One stamina point every 3 minutes[-]\"", stamina);
                game.Do("press Stamina 0");
                Player.RunFor(5); // counted down by the client
                game.Do("press Stamina 1");
                stamina = game.Do("show Stamina");
                Assert.InRange(Countdown(stamina), countdown - 6, countdown - 4);
                Assert.Contains("BUY: \"[ffff00]3[-]\"", stamina); // purchases left, redrawn each tick
                game.Do("press Stamina 0");

                game.Do("click Stamina");
                game.Until(() => game.Do("show AlertViewManager").Contains("Spend 50 diamonds on 60 stamina?"));
                game.Do("click ButtonOk");
                game.Until(() => game.Do("show Stamina").Contains("SP: \"[ff8900]72[-][ffff00]/60[-]\""));
                Assert.Equal(10, RoleDataService.Instance.M_RoleData.m_Gold);
                Assert.Contains("Num_1: \"[ffffff]10[-]\"", game.Do("show UIC_0_Common/Bar"));

                // The second purchase of the day costs 100: the alert asks, the server refuses.
                game.Do("click Stamina");
                game.Until(() => game.Do("show AlertViewManager").Contains("Spend 100 diamonds on 60 stamina?"));
                game.Do("click ButtonOk");
                game.Until(() => Prompt(game).Contains("Not enough diamonds."));
                Assert.Contains("SP: \"[ff8900]72[-]", game.Do("show Stamina"));
                Assert.Equal(10, RoleDataService.Instance.M_RoleData.m_Gold);
            }
        }
    }
}
