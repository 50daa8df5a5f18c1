using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The dungeon from the start against the game-server stand-in: the chapter globe, the chapter
    // map with its stars, the stage panel, the sweep, the star exchange, the formation and the
    // start of a fight. player01 is at chapter 1 stage 4 with 3, 2 and 3 stars on stages 1 to 3.
    public class DungeonTests
    {
        /// <summary>The server's part of player01 (changed under the world's lock, as its handlers run).</summary>
        static XElement Account(GameFixture game, string part)
        {
            return game.Server.World.Find("player01").Element.Element(part);
        }

        static string Prompt(GameFixture game)
        {
            return game.Do("show PromptManager/Text");
        }

        static void EnterGlobe(GameFixture game)
        {
            game.EnterMainCity();
            game.Until(() => game.Server.Received.Exists(f => f.MessageId == ServerMessage.SERVER_CARBONSTARS_REQ));
            game.Do("wait 0.3"); // the city's burst brings the stars
            game.Do("click zhandoufuben");
            game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
        }

        /// <summary>Logs in, enters the dungeon and opens chapter 1's map.</summary>
        static string EnterChapter(GameFixture game)
        {
            EnterGlobe(game);
            game.Do("click Carbon_1");
            game.Until(() => Object.FindObjectOfType<SubCarbonUI>() != null);
            game.Do("wait 0.2");
            return game.Do("show LevelContainer");
        }

        static string OpenStage(GameFixture game, string button)
        {
            game.Do("click " + button);
            game.Until(() => game.Do("show NewShowCarbonInfo").Contains("Times:"));
            return game.Do("show NewShowCarbonInfo");
        }

        [Fact]
        public void TheGlobeOpensTheReachedChapterAndReturnsToTheCity()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterGlobe(game);
                string globe = game.Do("show Carbon3DUI");
                Assert.Contains("Title: \"Chapter 1: The Border Road\"", globe);
                Assert.Contains("Carbon_1/Name: \"Chapter 1: The Border Road\"", globe);
                Assert.DoesNotContain("Carbon_1/Lock", globe);
                Assert.Contains("Carbon_2/Lock: sprite \"suo\"", globe);

                game.Do("click Carbon_2"); // locked: no click handler
                game.Do("wait 0.3");
                Assert.Equal("CarbonMain", Application.loadedLevelName);
                game.Do("click ReturnBtn");
                game.Until(() => Application.loadedLevelName == "MainCity");
            }
        }

        [Fact]
        public void AChapterReachedBelowItsLevelShowsTheLevelNeeded()
        {
            using (GameFixture game = new GameFixture())
            {
                Account(game, "carbon").SetAttributeValue("carbonIndex", 2); // chapter 2 needs level 15; player01 is 12
                EnterGlobe(game);
                string globe = game.Do("show Carbon3DUI");
                Assert.Contains("Carbon_2/NeedLevel: \"Level 15 needed\"", globe);
                Assert.Contains("Carbon_2/Lock", globe);
                Assert.Contains("Carbon_1/Name", globe); // an earlier chapter stays open
            }
        }

        [Fact]
        public void TheMapShowsTheStagesByProgressAndItsButtonsLeave()
        {
            using (GameFixture game = new GameFixture())
            {
                string map = EnterChapter(game);
                Assert.Contains("Level_2/Lock", map); // passed, not a boss
                Assert.Contains("Level_3/Passed_3", map); // passed boss stage
                Assert.Contains("Level_4/Current_4", map);
                Assert.Contains("Level_5/Lock", map);
                Assert.DoesNotContain("Current_5", map);
                Assert.Contains("Title: \"Chapter 1: The Border Road\"", game.Do("show UI-Carbon2DSub_1(Clone)/Top"));

                game.Do("click ReturnBtn");
                game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
                game.Do("click Carbon_1");
                game.Until(() => Object.FindObjectOfType<SubCarbonUI>() != null);
                game.Do("wait 0.2");
                game.Do("click ReturnMainBtn");
                game.Until(() => Application.loadedLevelName == "MainCity");
            }
        }

        [Fact]
        public void TheStarsOfTheChapterRiseAfterAWonFight()
        {
            using (GameFixture game = new GameFixture())
            {
                Account(game, "carbon").Element("stars").SetAttributeValue("currentStarsInfo", "322");
                string map = EnterChapter(game);
                Assert.Contains("Level_3/CarbonStars(Clone)/Star2: sprite \"Star_Golden\"", map);
                Assert.Contains("Level_3/CarbonStars(Clone)/Star3: sprite \"Star_Gray\"", map);
                Assert.Contains("Star: \"2\"", game.Do("show UI-Carbon2DSub_1(Clone)/Top"));

                lock (game.Server.World)
                {
                    CampaignHandler.Win(game.Server.World.Find("player01"), 1, 3, 3);
                    CampaignHandler.Win(game.Server.World.Find("player01"), 1, 4, 1);
                }
                game.Do("click ReturnMainBtn"); // the city asks for the progress and the stars again
                game.Until(() => Application.loadedLevelName == "MainCity" && Object.FindObjectOfType<UIC_Root>() != null);
                game.Until(() => RoleDataService.Instance.RoleCarbonData.SubCarbonIndex == 5);
                game.Do("wait 0.5");
                game.Do("click zhandoufuben");
                game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
                game.Do("click Carbon_1");
                game.Until(() => Object.FindObjectOfType<SubCarbonUI>() != null);
                game.Do("wait 0.2");
                map = game.Do("show LevelContainer");
                Assert.Contains("Level_3/CarbonStars(Clone)/Star3: sprite \"Star_Golden\"", map);
                Assert.Contains("Level_5/Current_5", map);
                Assert.Contains("Star: \"3\"", game.Do("show UI-Carbon2DSub_1(Clone)/Top"));
                Assert.Equal("3231", (string)Account(game, "carbon").Element("stars").Attribute("currentStarsInfo"));
            }
        }

        [Fact]
        public void TheStagePanelShowsTheStageAndRefusesWithoutAttemptsLeft()
        {
            using (GameFixture game = new GameFixture())
            {
                Account(game, "stages").Add(new XElement("stage", new XAttribute("duplicateNo", 1), new XAttribute("stepNo", 4),
                    new XAttribute("used", 10), new XAttribute("date", ActivityHandler.Today)));
                EnterChapter(game);
                string panel = OpenStage(game, "Current_4");
                Assert.Contains("Title: \"1-4 Old Bridge\"", panel);
                Assert.Contains("Desc: \"Clear the road at Old Bridge.\"", panel);
                Assert.Contains("Power/Stamina: \"[ff0000]6[-]\"", panel);
                Assert.Contains("LeftTime/Times: \"[ff0000]0/10[-]\"", panel);
                Assert.Contains("Monsters/1/Sprite: sprite \"enemy_11\"", panel);
                Assert.Contains("Drops/DropIcon(Clone)/Icon: sprite \"d7\"", panel); // gold coins
                Assert.False(Object.FindObjectOfType<NewShowCarbonInfo>().SwipeOut.activeInHierarchy); // no three stars: no sweep

                game.Do("click EnterCarbon");
                Assert.Contains("No attempts are left today for this stage.", Prompt(game));
                Assert.False(Object.FindObjectOfType<HeroFormation>().UIROOT.activeSelf);
                game.Do("click NewShowCarbonInfo/ReturnBtn");
                Assert.False(Object.FindObjectOfType<SubCarbonUI>().CIS.gameObject.activeSelf);
            }
        }

        [Fact]
        public void ASweepSpendsStaminaAndAttemptsAndGivesTheDrops()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterChapter(game);
                string panel = OpenStage(game, "Passed_3");
                NewShowCarbonInfo info = Object.FindObjectOfType<NewShowCarbonInfo>();
                Assert.True(info.Swipe_Button.gameObject.activeInHierarchy);
                Assert.False(info.Swipe_Ten_Button.gameObject.activeInHierarchy); // VIP only

                game.Do("click Button_one");
                Assert.Contains("Title: \"Sweep\"", game.Do("show AlertViewManager"));
                game.Do("click ButtonOk");
                game.Until(() => game.Do("show DropResult").Contains("Run 1"));
                string results = game.Do("show DropResult");
                Assert.Contains("Run(Clone)/Run: \"Run 1\"", results);
                Assert.Contains("Run(Clone)/Coins: \"300\"", results);
                Assert.Contains("Run(Clone)/Exp: \"10\"", results);
                game.Until(() => RoleDataService.Instance.M_RoleData.m_Coin == 48300);
                Assert.Equal("20", (string)Account(game, "force").Attribute("force"));
                Assert.Equal(9, CampaignHandler.Left(game.Server.World.Find("player01"), 1, 3));
            }
        }

        [Fact]
        public void TenSweepsForAVipAskNothingAndWithoutStaminaOfferToBuyIt()
        {
            using (GameFixture game = new GameFixture())
            {
                Account(game, "force").SetAttributeValue("force", 100);
                game.Server.World.Find("player01").Part("stages").SetAttributeValue("challengeTimes", 20);
                EnterChapter(game);
                RoleDataService.Instance.M_RoleData.goldVipLeftDays = 3;
                OpenStage(game, "Passed_3");
                game.Do("click Button_ten"); // a VIP is not asked
                game.Until(() => game.Do("show DropResult").Contains("Run 10"));
                Assert.Equal("0", (string)Account(game, "force").Attribute("force"));
                Assert.Equal(10, CampaignHandler.Left(game.Server.World.Find("player01"), 1, 3));
                game.Until(() => RoleDataService.Instance.M_RoleData.m_Coin == 51000);

                game.Do("click Button_one");
                game.Until(() => Prompt(game).Contains("Not enough stamina."));
                game.Until(() => game.Do("show BuySpirit").Contains("Spend 50 diamonds on 60 stamina?"));
            }
        }
    }
}
