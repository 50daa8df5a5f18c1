/*
 * Plays hero, troop, equipment, bag and fragment flows of player01 through the client UI and
 * checks each result in three places: the text the UI shows, the client's Data lists and the
 * server world's XML for player01. Each test builds its own GameFixture and starts from the same
 * account, so the worked numbers below assume 48000 starting coins. Heroes is the shared setup: it
 * logs in, waits for the login data burst and opens the hero list. Open then enters one hero's
 * info screen from that list. Every BackButton rebuilds the list, so Shelf must be awaited again
 * before the next book is clicked. Hero, Coin and Prompt read results back without going through
 * the screens.
 */
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Main-city jobs of heroes, troops, equipment, the props bag and fragments, played from the
    // start against the game-server stand-in.
    public class HeroTests
    {
        /// <summary>
        /// The tests treat Hunter and Gunner as owned heroes whose server records are heroId 5001
        /// and 5002. Witch is unowned and is the shelf's last book, which is the one Shelf waits
        /// for.
        /// </summary>
        const string Hunter = "HeroList/HeroId_000_1001_1001", Gunner = "HeroList/HeroId_001_1002_1002", Witch = "HeroList/HeroId_002_1003_1003";

        /// <summary>Logs in, waits for the data burst's heroes and bag, and opens the hero list.</summary>
        static UIC_Root Heroes(GameFixture game)
        {
            // The returned root is kept so that tests can check which screen CurrUIC holds after a
            // click.
            UIC_Root root = game.EnterMainCity();
            // The exact counts (3 fragments, 2 equipment, 2 props) show that the burst has fully
            // arrived. Later asserts that something left these lists would pass too early if the
            // lists were still filling.
            game.Until(() => Client.Instance().Data.FragmentInfoList.Count == 3 && Client.Instance().Data.EquipInfoList.Count == 2 && Client.Instance().Data.PropInfoList.Count == 2);
            game.Do("click jiangying");
            Shelf(game);
            return root;
        }

        /// <summary>Waits for the shelf's last book; its clicks are wired a frame later.</summary>
        static void Shelf(GameFixture game)
        {
            // Until re-runs the show command on each poll, so the whole HeroList dump is rebuilt
            // each time until the last book's name appears.
            game.Until(() => game.Do("show HeroList").Contains("HeroId_002_1003_1003/HeroName"));
            // Gives the frame that wires the books' click handlers time to run. A click sent at
            // once could hit an unwired book and do nothing.
            Player.RunFor(0.2f);
        }

        /// <summary>Opens a hero's info from the list.</summary>
        static void Open(GameFixture game, string book)
        {
            game.Do("click " + book);
            // The Level label only appears once UIC_6_HeroInfo has been filled in, so callers can
            // read its fields right after Open returns.
            game.Until(() => game.Do("show UIC_6_HeroInfo/Level").Contains("Level"));
        }

        static XElement Hero(GameFixture game, string heroId)
        {
            // Reads the server's copy, not the client's. First throws if no hero has that id, so a
            // wrong id fails the test loudly instead of returning null.
            return game.Server.World.Find("player01").Part("heroes").Elements("hero").First(h => (string)h.Attribute("heroId") == heroId);
        }

        static int Coin(GameFixture game)
        {
            // The coin value is read from the server role, so it shows what the server charged,
            // whatever the client displays.
            return game.Server.World.Find("player01").RoleValue("coin");
        }

        static string Prompt(GameFixture game)
        {
            // Returns the whole dump of the prompt label. Callers test it with Contains because
            // the dump holds more than the message.
            return game.Do("show PromptManager/Text");
        }

        [Fact]
        public void TheHeroListShowsTheShelfAndOpensAHeroOrItsSummon()
        {
            using (GameFixture game = new GameFixture())
            {
                UIC_Root root = Heroes(game);
                // The counter reads two owned heroes out of three, with the owned part and the
                // total in different colours.
                Assert.Contains("\"[ffffff]002[-][fac39b]/003[-]\"", game.Do("show UIC_5_Heros/HeroCounts"));
                // Only the unowned Witch book carries a slider label. Its click leads to the
                // summon screen instead of hero info.
                Assert.Contains("HeroId_002_1003_1003/Slider/Label: \"可兑换\"", game.Do("show HeroList"));
                game.Do("click " + Hunter);
                // Clicking an owned book swaps CurrUIC at once, so no wait is needed before the
                // type check.
                Assert.IsType<UIC_6_HeroInfo>(root.CurrUIC);
                game.Do("click BackButton");
                Shelf(game);
                game.Do("click " + Witch);
                // The unowned hero opens UIC_35_GetHero, the same screen the fragment test later
                // uses to make the Witch.
                Assert.IsType<UIC_35_GetHero>(root.CurrUIC);
                // Leaving it drops its hero-refresh handler (a static list) before the next test.
                game.Do("click Box");
            }
        }

        [Fact]
        public void TheHeroInfoShowsTheHeroItsEquipmentSkillsAndFragments()
        {
            using (GameFixture game = new GameFixture())
            {
                Heroes(game);
                Open(game, Hunter);
                // The screen is dumped once and then searched for each field below.
                string info = game.Do("show UIC_6_HeroInfo");
                // The coloured "+1" suffix is part of the name. After promotion in the fragment
                // test the name becomes plain "Ace Hunter".
                Assert.Contains("Name: \"Ace Hunter[7aaa05]+1\"", info);
                Assert.Contains("TroopName: \"[82746a]Hammer Soldier\"", info);
                Assert.Contains("HP: \"480\"", info);
                Assert.Contains("Equip0/Kuang: sprite \"pinzhi-lv\"", info);
                Assert.Contains("Skill2/Item/info: \"Unlocks at blue\"", info);
                // Hunter holds 12 fragments against 10 needed. That is why his promotion succeeds
                // and leaves 12 - 10 = 2.
                Assert.Contains("Fragments/Label: \"12/10\"", info);
                // The strengthen button that the troop-training tests click must be visible on
                // this hero.
                Assert.True(Object.FindObjectOfType<UIC_6_HeroInfo>().QiangHuaBtn.activeSelf);
            }
        }

        [Fact]
        public void FragmentsPromoteAHeroAndTooFewAreRefused()
        {
            using (GameFixture game = new GameFixture())
            {
                UIC_Root root = Heroes(game);
                Open(game, Gunner);
                game.Do("click EvolutionBtn");
                // Gunner is refused with a prompt straight away, with no confirmation dialog
                // first.
                Assert.Contains("碎片数量不足", Prompt(game));
                game.Do("click BackButton");
                Shelf(game);
                Open(game, Hunter);
                game.Do("click EvolutionBtn");
                // Hunter has enough fragments, so a confirmation dialog stating the coin cost
                // appears. The server is only asked after QueDing.
                Assert.Contains("5000 coins", game.Do("show Tishi"));
                game.Do("click QueDing");
                // The name losing its "+1" is the sign that the client has applied the server's
                // answer.
                game.Until(() => game.Do("show UIC_6_HeroInfo/Name").Contains("\"Ace Hunter\""));
                Assert.True(Object.FindObjectOfType<UIC_6_HeroInfo>().resultInfo.activeSelf);
                // Promotion changes heroNo while the heroId 5001 stays the same.
                Assert.Equal("1011", (string)Hero(game, "5001").Attribute("heroNo"));
                // 48000 - 5000 = 43000.
                Assert.Equal(43000, Coin(game));
                // 12 fragments held - 10 spent = 2 left.
                Assert.Equal(2, Client.Instance().Data.FragmentInfoList.First(f => f.getFragmentNo() == 3001).getFragmentNum());
            }
        }

        [Fact]
        public void AMixSlotIsMadeFromItsFormula()
        {
            using (GameFixture game = new GameFixture())
            {
                Heroes(game);
                Open(game, Hunter);
                // Equip2 is the mix slot, which at first holds no equipment.
                game.Do("click Equip2");
                // The formula shows a shard count of 2/2 (enough) and a coin cost of 500.
                Assert.Contains("Formula: \"Ring Shard 2/2\\n500\"", game.Do("show UI_Equipments"));
                int coin = Coin(game);
                game.Do("click MixBtn");
                // The equipment panel hides once the server's answer has been handled, so the
                // checks below run after the update.
                game.Until(() => !Object.FindObjectOfType<UIEquipments>().mPanel.activeSelf);
                Assert.Equal("2001,have,2003", (string)Hero(game, "5001").Attribute("equips")); // worn, as the client shows it
                Assert.Equal(coin - 500, Coin(game));
                // The made item 2003 goes straight onto the hero and is not added to the bag, and
                // 2101 is no longer in the bag either.
                Assert.DoesNotContain(Client.Instance().Data.EquipInfoList, e => e.getEquipNo() == 2003);
                Assert.DoesNotContain(Client.Instance().Data.EquipInfoList, e => e.getEquipNo() == 2101);
            }
        }

        [Fact]
        public void WearingTheHeldEquipmentAndFullEquipmentPromotion()
        {
            using (GameFixture game = new GameFixture())
            {
                Heroes(game);
                Open(game, Hunter);
                // Promotion is refused with a prompt while any slot is empty.
                game.Do("click ZhuanZhiBtn");
                Assert.Contains("装备未完全", Prompt(game));
                game.Do("click Equip1");
                // Equip1 shows held bag equipment with +50 health, ready to wear.
                Assert.Contains("Health: \"+50\"", game.Do("show UI_Equipments"));
                game.Do("click ConfirmWearBtn");
                // HP shows the equipment bonus in brackets once the wear has been applied.
                game.Until(() => game.Do("show UIC_6_HeroInfo/HP").Contains("(+50)"));
                // The second slot now holds 2002, and the third is still the unmade mix slot.
                Assert.Equal("2001,2002,mix", (string)Hero(game, "5001").Attribute("equips"));
                // Wearing moves 2002 out of the bag.
                Assert.DoesNotContain(Client.Instance().Data.EquipInfoList, e => e.getEquipNo() == 2002);
                game.Do("click BackButton");
                Shelf(game);
                Open(game, Gunner);
                game.Do("click ZhuanZhiBtn");
                // Gunner's slots are all filled, so the same button succeeds and the result panel
                // opens.
                game.Until(() => Object.FindObjectOfType<UIC_6_HeroInfo>().zhuanzhiInfo.activeSelf);
                Assert.Equal("1012", (string)Hero(game, "5002").Attribute("heroNo"));
            }
        }

        [Fact]
        public void LevelUpSpendsCoinsUpToTheHeroLevelCap()
        {
            using (GameFixture game = new GameFixture())
            {
                Heroes(game);
                Open(game, Hunter);
                game.Do("click LevelUpBtn");
                // The first level costs 1000. The second costs 1100, as the coin check below
                // shows.
                Assert.Contains("Cost: \"1000\"", game.Do("show UIC_7_LevelUp"));
                game.Do("click ControlCenter/LevelUpBtn");
                // Levels run 10 to 11 to 12, and 12 is the cap shown after the slash.
                game.Until(() => game.Do("show UIC_7_LevelUp").Contains("NewLevel: \"11/12\""));
                game.Do("click ControlCenter/LevelUpBtn");
                game.Until(() => game.Do("show UIC_7_LevelUp").Contains("NewLevel: \"12/12\""));
                // At the cap the client hides its level-up button.
                Assert.False(Object.FindObjectOfType<HLU_ControlCenter>().mLevelUpBtn.activeSelf);
                // 48000 - 1000 - 1100 = 45900.
                Assert.Equal(48000 - 1000 - 1100, Coin(game));
                Assert.Equal("12", (string)Hero(game, "5001").Attribute("heroLevel"));
                // The server holds the cap too.
                HeroLevelUpReq req = new HeroLevelUpReq();
                // The request goes to the server directly, past the hidden button, to show that
                // the server enforces the cap on its own.
                req.setHeroId(5001);
                NetUtils.Send(ServerMessage.SERVER_HEROLEVELUP_REQ, req, true);
                game.Until(() => Prompt(game).Contains("level cap"));
            }
        }

        [Fact]
        public void TroopTrainingCarriesExperienceOverALevelAndRebuilds()
        {
            using (GameFixture game = new GameFixture())
            {
                Heroes(game);
                Open(game, Hunter);
                // Opens UIC_37_TroopLevelUp. ItemsSprite then opens its item picker.
                game.Do("click QiangHuaBtn");
                game.Do("click ItemsSprite");
                // Three of the first item are added. The Col_01 item is added and taken back off
                // with JianBtn, so only the three count.
                for (int i = 0; i < 3; i++) game.Do("click Col_00");
                game.Do("click Col_01");
                game.Do("click Col_01/JianBtn");
                // The experience passes one troop level and 80 of the next level's 200 is kept.
                Assert.Contains("Exp: \"80/200\"", game.Do("show UIC_37_TroopLevelUp/ExpBar"));
                Assert.Contains("\"360\"", game.Do("show UIC_37_TroopLevelUp/Gold"));
                game.Do("click UIC_37_TroopLevelUp/QiangHuaBtn");
                game.Until(() => game.Do("show UIC_37_TroopLevelUp/TroopName").Contains("[7aaa05]"));
                Assert.Equal("102", (string)Hero(game, "5001").Attribute("soldierNo"));
                // 48000 - 360 = 47640.
                Assert.Equal(47640, Coin(game));
                // Every 4001 prop was used up, so none of that prop stays in the bag.
                Assert.Empty(Client.Instance().Data.PropInfoList.FindAll(p => p.getPropNo() == 4001));
            }
        }

        [Fact]
        public void TroopExperienceBeyondTheHerosColourIsNeitherKeptNorPaid()
        {
            using (GameFixture game = new GameFixture())
            {
                Heroes(game);
                Open(game, Gunner);
                game.Do("click QiangHuaBtn");
                game.Do("click ItemsSprite");
                for (int i = 0; i < 3; i++) game.Do("click Col_00");
                // The same three items cost 360 for Hunter but only 200 for Gunner, because
                // experience past the colour's limit is not charged.
                Assert.Contains("\"200\"", game.Do("show UIC_37_TroopLevelUp/Gold"));
                game.Do("click UIC_37_TroopLevelUp/QiangHuaBtn");
                // 48000 - 200 = 47800. The test waits on the server's coin because no UI change
                // marks the end here.
                game.Until(() => Coin(game) == 47800);
                Assert.Equal("201", (string)Hero(game, "5002").Attribute("soldierNo"));
                // The troop stays at 201 with its experience held at 100, so the surplus is
                // dropped.
                Assert.Equal("100", (string)Hero(game, "5002").Attribute("soldierExp"));
            }
        }

        [Fact]
        public void ThePropsBagUsesAndSellsItsProps()
        {
            using (GameFixture game = new GameFixture())
            {
                // This test only needs the bag, so it uses EnterMainCity and waits for props and
                // stuff, not the whole Heroes setup.
                game.EnterMainCity();
                game.Until(() => Client.Instance().Data.PropInfoList.Count == 2 && Client.Instance().Data.StuffInfoList.Count == 1);
                game.Do("click PropBtn");
                // Cell_4 holds the two Coin Purses. The bag grid is built once it shows their
                // count.
                game.Until(() => game.Do("show Row_1/Cell_4").Contains("Count: \"2\""));
                game.Do("click Row_1/Cell_4/PropData");
                Assert.Contains("PropName: \"Coin Purse\"", game.Do("show PropInfo"));
                game.Do("click Row_1/Cell_3/PropData"); // the next cell tapped takes the highlight
                Assert.DoesNotContain("Selected", game.Do("show Row_1/Cell_4"));
                game.Do("click Row_1/Cell_4/PropData");
                // Using a prop asks for confirmation, and ButtonOk sends the request.
                game.Do("click UseBtn");
                game.Do("click ButtonOk");
                game.Until(() => game.Do("show Row_1/Cell_4").Contains("Count: \"1\""));
                // One purse gives 2000, so 48000 becomes 50000.
                Assert.Equal(50000, Coin(game));
                game.Do("click Row_1/Cell_3/PropData");
                // Selling takes two confirmations, SellOkBtn and then ButtonOk.
                game.Do("click SaleBtn");
                game.Do("click SellOkBtn");
                game.Do("click ButtonOk");
                game.Until(() => game.Do("show Row_1/Cell_3").Contains("Count: \"2\""));
                // The sale adds 50 coins, 50000 to 50050, which the common bar shows once it has
                // been redrawn.
                game.Until(() => game.Do("show UIC_0_Common/Bar/Coin").Contains("50050"));
            }
        }

        [Fact]
        public void FragmentsMakeTheHeroAndTheirSourcesListTheStages()
        {
            using (GameFixture game = new GameFixture())
            {
                Heroes(game);
                // Marking the stage as fought once today changes the count that the stage source
                // shows.
                XElement stage = game.Server.World.Find("player01").Part("stages").Element("stage"); // 1-3, fought once today
                stage.SetAttributeValue("date", ActivityHandler.Today);
                stage.SetAttributeValue("used", 1);
                Open(game, Gunner);
                game.Do("click PatchBtn");
                // Way1 is the stage just marked, and its count reflects the one fight today.
                game.Until(() => game.Do("show HeroPatchWay").Contains("Way1/Count: \"(9)\""));
                Assert.Contains("Way2/Count: \"Locked\"", game.Do("show HeroPatchWay"));
                game.Do("click HeroPatchWay/BackBtn");
                game.Do("click BackButton");
                Shelf(game);
                game.Do("click " + Witch);
                // Confirming on the summon screen spends the Witch's fragments and coins.
                game.Do("click QueRenBtn");
                game.Until(() => game.Do("show UIC_35_GetHero").Contains("Desc: \"Frost Witch\""));
                Assert.Equal(3, Client.Instance().Data.HeroInfoList.Count);
                // Making the hero costs 3000, so 48000 becomes 45000.
                Assert.Equal(45000, Coin(game));
                // All of the 3003 fragments are spent, so that fragment leaves the list.
                Assert.DoesNotContain(Client.Instance().Data.FragmentInfoList, f => f.getFragmentNo() == 3003);
                // Leaving the screen removes its hero-refresh handler, as in the shelf test.
                game.Do("click Box");
            }
        }
    }
}
