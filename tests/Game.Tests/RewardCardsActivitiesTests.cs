/*
 * The first test runs four GameFixture sessions one after another, each disposed before the next.
 * It fights troops08 to the reborn window and spends a revive card, then watches prop cooldowns in
 * the bag: a PropTime label counting down, and an item leaving the grid once its cooldown ends,
 * both with the bag closed and with it kept open. The second test reaches the everyday list
 * through the global bar and catches the share call on Console.Error. It then raises the role's
 * level on the server to open the arena and the records screen with their activity markers.
 */
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Revive cards, item cooldowns and the operating and everyday activities, played from the start
    // against the game-server stand-in: troops08 holds two revive cards; player01's coin pouch
    // (4002) cools down for an hour, operating activities 7 and 9 run for it and its everyday list
    // holds a share (110) and a fragment exchange (112); troops08's exp book cools down for 20 s.
    public class RewardCardsActivitiesTests
    {
        /// <summary>
        /// Returns the named child of an account's element in the server world; the tests read its
        /// attributes to check what the server stored.
        /// </summary>
        static XElement Part(GameFixture game, string account, string part)
        {
            return game.Server.World.Find(account).Element.Element(part);
        }

        [Fact]
        public void AReviveCardIsOfferedBeforeDiamondsAndSpentAndABagItemCountsDownItsCooldown()
        {
            using (GameFixture game = new GameFixture())
            {
                BattleTests.Fight(game, "troops08", "secret8", "000_8002", "001_8005");
                // Taking 1000 HP from heroes 1002 and 1205 is what brings up the reborn window
                // that the next line waits for.
                FightDataService.Instance.ChangeHPByHeroNo(1002, -1000);
                FightDataService.Instance.ChangeHPByHeroNo(1205, -1000);
                RebornWindowController reborn = EnemyItemManager.m_Instence.mReborn;
                game.Until(() => reborn.mMainWindow.activeSelf);
                string window = game.Do("show Reborn");
                // While a revive card is held, the window offers the card sprite and no coin
                // price. Confirming spends a card, so the account's cards fall to one and the gold
                // stays at 100.
                Assert.Contains("Window/Card: sprite \"fuhuoka\"", window);
                Assert.DoesNotContain("Window/Coin", window);
                game.Do("click Reborn/Window/ButtonSure");
                game.Until(() => !reborn.mMainWindow.activeSelf);
                Assert.Equal(1, (int)Part(game, "troops08", "revive").Attribute("cards"));
                Assert.Equal(100, RoleDataService.Instance.M_RoleData.m_Gold); // no diamonds spent
                // Hp_0 reads 480/480 again, so the revive brought that hero back to full HP.
                Assert.Contains("Hp_0/Label: \"480/480\"", game.Do("show HpBars"));
            }
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                game.Until(() => Client.Instance().Data.PropInfoList.Count == 2 && Client.Instance().Data.StuffInfoList.Count == 1);
                game.Do("click PropBtn");
                // Waits for the cell whose PropTime counts down from under an hour before sampling
                // it.
                game.Until(() => game.Do("show Row_1/Cell_4").Contains("PropTime: \"00:59:"));
                string before = game.Do("show Row_1/Cell_4/PropData/PropTime");
                game.Do("wait 2");
                string after = game.Do("show Row_1/Cell_4/PropData/PropTime");
                // PropTime is fixed-width hh:mm:ss text, so after two seconds the later label
                // sorts lower by ordinal order; the failure message shows both labels.
                Assert.True(string.CompareOrdinal(after, before) < 0, before + " then " + after);
            }
            using (GameFixture game = new GameFixture())
            {
                // troops08's single exp book cools down for 20 s: the bag opened after it has left, the pouch stays
                game.EnterMainCity("troops08", "secret8");
                game.Until(() => Client.Instance().Data.PropInfoList.Count == 2);
                game.Do("click PropBtn");
                // The book's countdown starts under a minute, at 00:00:..; BackButton then closes
                // the bag before the cooldown runs out.
                game.Until(() => game.Do("show Row_0/Cell_0").Contains("PropTime: \"00:00:"));
                game.Do("click BackButton");
                // wait 20 outlasts the book's 20 s with the bag closed. Reopened, the bag has the
                // pouch (dj_qiandai) in Row_0/Cell_0 and no dj_jingyanshu sprite anywhere in the
                // grid.
                game.Do("wait 20");
                game.Do("click PropBtn");
                game.Until(() => game.Do("show Row_0/Cell_0").Contains("Icon: sprite \"dj_qiandai\""));
                Assert.DoesNotContain("dj_jingyanshu", game.Do("show UIC_30_Props/Grid"));
            }
            using (GameFixture game = new GameFixture())
            {
                // the bag kept open past the book's 20 s: its countdown stops there and the book leaves the open bag
                game.EnterMainCity("troops08", "secret8");
                game.Until(() => Client.Instance().Data.PropInfoList.Count == 2);
                game.Do("click PropBtn");
                game.Until(() => game.Do("show Row_0/Cell_0").Contains("PropTime: \"00:00:"));
                // A 25-second Until outlasts the 20 s cooldown while the bag stays open.
                game.Until(() => game.Do("show Row_0/Cell_0").Contains("Icon: sprite \"dj_qiandai\""), 25);
                // At the end of the cooldown the label is emptied rather than left showing zeros.
                Assert.Contains("PropTime: \"\"", game.Do("show Row_0/Cell_0"));
                Assert.DoesNotContain("dj_jingyanshu", game.Do("show UIC_30_Props/Grid"));
            }
        }

        [Fact]
        public void OperatingActivitiesShowTheChallengeBannerAndTheItemMarkerAndEverydayRowsGoToShareAndHeroes()
        {
            using (GameFixture game = new GameFixture())
            {
                UIC_Root root = game.EnterMainCity();
                game.Do("click ArrowBtn");
                game.Do("click 2_ActivityEntrance");
                // The everyday rows arrive after the panel opens, so the test waits for row 112's
                // title before checking both rows.
                game.Until(() => game.Do("show UIC_22_AcivityEveryDay/Grid").Contains("112/Title"));
                string list = game.Do("show UIC_22_AcivityEveryDay/Grid");
                Assert.Contains("110/Title: \"Share the game\"", list);
                Assert.Contains("112/Title: \"Exchange fragments for a hero\"", list);
                // Row 112's GoToBtn makes the heroes panel current; BackButton returns home so the
                // list can be opened a second time.
                game.Do("click 112/GoToBtn");
                Assert.True(root.CurrUIC is UIC_5_Heros);
                game.Do("click BackButton");
                game.Do("click 2_ActivityEntrance");
                game.Until(() => game.Do("show UIC_22_AcivityEveryDay/Grid").Contains("110/Title"));
                // Console.Error is swapped for a StringWriter around the share click and restored
                // in finally even if the click throws. The captured text then shows that
                // ShareContent was called, while the home panel stays current.
                System.IO.TextWriter error = System.Console.Error;
                System.IO.StringWriter log = new System.IO.StringWriter();
                System.Console.SetError(log);
                try { game.Do("click 110/GoToBtn"); }
                finally { System.Console.SetError(error); }
                Assert.Contains("ShareManager.ShareContent(", log.ToString());
                Assert.True(root.CurrUIC is MainUIController);

                // LevelUp raises player01 to 20 on the server; the client's level changes only
                // when that reaches it, which the Until waits for.
                RoleHandler.LevelUp(game.Server, game.Server.World.Find("player01"), 20);
                game.Until(() => RoleDataService.Instance.M_RoleData.m_Level == 20);
                game.Do("click diaoxiang"); // the arena, once, so that it listens for the records' season
                game.Until(() => game.Do("show Arena/UIROOT/Title").Contains("ttempts"));
                game.Do("click ArenaBackBtn");
                game.Do("click tushuguan");
                // The records screen opened from tushuguan shows the season's end, and its first
                // two items carry the Activity9 marker.
                game.Until(() => game.Do("show PopRecords/UIROOT/EndDays").Contains("Season ends"));
                string items = game.Do("show PopRecords/UIROOT/Bar");
                Assert.Contains("Item_0/Activity9: sprite", items);
                Assert.Contains("Item_1/Activity9: sprite", items);
                // After 4.2 s the EndDays label has turned to the activity's text. Reopening the
                // arena then shows the same text on its own EndDaysLabel.
                game.Do("wait 4.2");
                Assert.Contains("EndDays: \"[452916]每日累计挑战5次", game.Do("show PopRecords/UIROOT/EndDays"));
                game.Do("click BackBtn");
                game.Do("click diaoxiang");
                game.Until(() => game.Do("show Arena/EndDaysLabel").Contains("每日累计挑战5次"), 10);
            }
        }
    }
}
