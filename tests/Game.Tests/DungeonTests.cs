/*
 * These end-to-end dungeon tests drive the client through GameFixture. game.Do takes text commands
 * such as click, show, wait, press and drag, and returns a text description of the UI; game.Until
 * waits for a condition; and game.Server holds each account as XML and records the frames it
 * receives. Most tests edit player01's XML before entering, then check both what the screens show
 * and what the server's world holds afterwards. The helpers build on one another, from EnterGlobe
 * to OpenMap, EnterChapter, OpenStage and OpenFormation, and each waits for its screen before
 * returning. Each fixture is disposed by its using block.
 */
using System.Linq;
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
            // Returns a named child of the account element, such as "carbon", "force", "stages" or
            // "heroes".
            return game.Server.World.Find("player01").Element.Element(part);
        }

        static string Prompt(GameFixture game)
        {
            // Reads the prompt's text as game.Do shows it, so tests can check which message came
            // up last.
            return game.Do("show PromptManager/Text");
        }

        static void EnterGlobe(GameFixture game)
        {
            game.EnterMainCity();
            // Waits until the city has asked for the chapter stars, so the globe opens with star
            // data on hand.
            game.Until(() => game.Server.Received.Exists(f => f.MessageId == ServerMessage.SERVER_CARBONSTARS_REQ));
            game.Do("wait 0.3"); // the city's burst brings the stars
            game.Do("click zhandoufuben");
            // The globe is ready once a Carbon3DUI exists.
            game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
        }

        /// <summary>Opens a chapter's map from the globe.</summary>
        static void OpenMap(GameFixture game, string chapter)
        {
            game.Do("click " + chapter);
            game.Until(() => Object.FindObjectOfType<SubCarbonUI>() != null);
            // A short wait after the map appears gives its stage buttons time to be built.
            game.Do("wait 0.2");
        }

        /// <summary>Logs in, enters the dungeon and opens chapter 1's map.</summary>
        static string EnterChapter(GameFixture game)
        {
            EnterGlobe(game);
            OpenMap(game, "Carbon_1");
            return game.Do("show LevelContainer");
        }

        static string OpenStage(GameFixture game, string button)
        {
            game.Do("click " + button);
            // The panel is ready only once its text contains "Times:"; until then the stage data
            // has not been filled in.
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
                // The reached chapter shows its name and has no lock.
                Assert.DoesNotContain("Carbon_1/Lock", globe);
                Assert.Contains("Carbon_2/Lock: sprite \"suo\"", globe);

                // Clicking a locked chapter does nothing: the scene stays CarbonMain.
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
                // Chapter 2 is reached, but at level 12 the player is below its level 15, so the
                // globe shows the level needed and keeps the lock.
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
                // Each stage button's name and children follow progress: stage 4 is current and
                // stage 5 and later are locked.
                Assert.Contains("Level_2/Lock", map); // passed, not a boss
                Assert.Contains("Level_3/Passed_3", map); // passed boss stage
                Assert.Contains("Level_4/Current_4", map);
                Assert.Contains("Level_5/Lock", map);
                Assert.DoesNotContain("Current_5", map);
                Assert.Contains("Title: \"Chapter 1: The Border Road\"", game.Do("show UI-Carbon2DSub_1(Clone)/Top"));

                // ReturnBtn goes back to the globe, and ReturnMainBtn goes back to the city.
                game.Do("click ReturnBtn");
                game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
                OpenMap(game, "Carbon_1");
                game.Do("click ReturnMainBtn");
                game.Until(() => Application.loadedLevelName == "MainCity");
            }
        }

        [Fact]
        public void TheStarsOfTheChapterRiseAfterAWonFight()
        {
            using (GameFixture game = new GameFixture())
            {
                // One digit per stage: with "322", stage 3 has two stars, so its third star shows
                // gray.
                Account(game, "carbon").Element("stars").SetAttributeValue("currentStarsInfo", "322");
                string map = EnterChapter(game);
                Assert.Contains("Level_3/CarbonStars(Clone)/Star2: sprite \"Star_Golden\"", map);
                Assert.Contains("Level_3/CarbonStars(Clone)/Star3: sprite \"Star_Gray\"", map);
                Assert.Contains("Star: \"2\"", game.Do("show UI-Carbon2DSub_1(Clone)/Top"));

                lock (game.Server.World)
                {
                    // Stage 3 is won again with 3 stars and stage 4 with 1 star, so the stored
                    // digits become "3231" and progress moves to stage 5.
                    CampaignHandler.Win(game.Server.World.Find("player01"), 1, 3, 3);
                    CampaignHandler.Win(game.Server.World.Find("player01"), 1, 4, 1);
                }
                game.Do("click ReturnMainBtn"); // the city asks for the progress and the stars again
                game.Until(() => Application.loadedLevelName == "MainCity" && Object.FindObjectOfType<UIC_Root>() != null);
                // Waits until the client has taken in the new progress, so the map opened next is
                // built from it.
                game.Until(() => RoleDataService.Instance.RoleCarbonData.SubCarbonIndex == 5);
                game.Do("wait 0.5");
                game.Do("click zhandoufuben");
                game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
                OpenMap(game, "Carbon_1");
                map = game.Do("show LevelContainer");
                Assert.Contains("Level_3/CarbonStars(Clone)/Star3: sprite \"Star_Golden\"", map);
                Assert.Contains("Level_5/Current_5", map);
                // The chapter's star count at the top rises from 2 to 3.
                Assert.Contains("Star: \"3\"", game.Do("show UI-Carbon2DSub_1(Clone)/Top"));
                Assert.Equal("3231", (string)Account(game, "carbon").Element("stars").Attribute("currentStarsInfo"));
            }
        }

        [Fact]
        public void TheStagePanelShowsTheStageAndRefusesWithoutAttemptsLeft()
        {
            using (GameFixture game = new GameFixture())
            {
                // A stage record dated today with 10 used attempts leaves none, which the panel
                // shows in red as 0/10.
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
                // Stage 4 has not been won with three stars, so the sweep controls stay hidden.
                Assert.False(Object.FindObjectOfType<NewShowCarbonInfo>().SwipeOut.activeInHierarchy); // no three stars: no sweep

                game.Do("click EnterCarbon");
                // Entering is refused with a prompt, and the formation stays closed.
                Assert.Contains("No attempts are left today for this stage.", Prompt(game));
                Assert.False(Object.FindObjectOfType<HeroFormation>().UIROOT.activeSelf);
                game.Do("click NewShowCarbonInfo/ReturnBtn");
                // The panel's ReturnBtn closes it: the map's info panel is inactive again.
                Assert.False(Object.FindObjectOfType<SubCarbonUI>().CIS.gameObject.activeSelf);
            }
        }

        [Fact]
        public void ASweepSpendsStaminaAndAttemptsAndGivesTheDrops()
        {
            using (GameFixture game = new GameFixture())
            {
                // Chapter 2 is reached and the level raised to 15, so chapter 2's map opens before
                // chapter 1's.
                Account(game, "carbon").SetAttributeValue("carbonIndex", 2); // chapter 2's map is built first
                Account(game, "role").SetAttributeValue("level", 15);
                EnterGlobe(game);
                OpenMap(game, "Carbon_2");
                game.Do("click ReturnBtn");
                game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
                OpenMap(game, "Carbon_1");
                string panel = OpenStage(game, "Passed_3");
                NewShowCarbonInfo info = Object.FindObjectOfType<NewShowCarbonInfo>();
                Assert.True(info.Swipe_Button.gameObject.activeInHierarchy);
                // The ten-sweep button stays hidden for a player who is not a VIP.
                Assert.False(info.Swipe_Ten_Button.gameObject.activeInHierarchy); // VIP only

                game.Do("click Button_one");
                // A single sweep asks for confirmation first in an alert titled "Sweep".
                Assert.Contains("Title: \"Sweep\"", game.Do("show AlertViewManager"));
                game.Do("click ButtonOk");
                game.Until(() => game.Do("show DropResult").Contains("Run 1"));
                string results = game.Do("show DropResult");
                Assert.Contains("Run(Clone)/Run: \"Run 1\"", results);
                // There is one run row, and no row with an empty run label.
                Assert.DoesNotContain("Run(Clone)/Run: \"\"", results);
                Assert.Contains("Run(Clone)/Coins: \"300\"", results);
                Assert.Contains("Run(Clone)/Exp: \"10\"", results);
                // One run's 300 coins bring the client's total to 48300, so the starting total was
                // 48000.
                game.Until(() => RoleDataService.Instance.M_RoleData.m_Coin == 48300);
                Assert.Equal("20", (string)Account(game, "force").Attribute("force"));
                // A sweep uses one attempt: 9 are left of the stage's 10.
                Assert.Equal(9, CampaignHandler.Left(game.Server.World.Find("player01"), 1, 3));
            }
        }

        [Fact]
        public void TenSweepsForAVipAskNothingAndWithoutStaminaOfferToBuyIt()
        {
            using (GameFixture game = new GameFixture())
            {
                // 100 stamina is enough for ten sweeps, 20 daily attempts are allowed, and the VIP
                // days make the ten-sweep button usable.
                Account(game, "force").SetAttributeValue("force", 100);
                game.Server.World.Find("player01").Part("stages").SetAttributeValue("challengeTimes", 20);
                game.Server.World.Find("player01").Role.SetAttributeValue("goldVipLeftDays", 3);
                EnterChapter(game);
                OpenStage(game, "Passed_3");
                game.Do("click Button_ten"); // a VIP is not asked
                game.Until(() => game.Do("show DropResult").Contains("Run 10"));
                // Ten sweeps use up all 100 stamina, 10 each, and leave 10 of the 20 attempts.
                Assert.Equal("0", (string)Account(game, "force").Attribute("force"));
                Assert.Equal(10, CampaignHandler.Left(game.Server.World.Find("player01"), 1, 3));
                // 10 runs at 300 coins each add 3000 to the 48000 start, giving 51000.
                game.Until(() => RoleDataService.Instance.M_RoleData.m_Coin == 51000);

                game.Do("click Button_one");
                // With no stamina left, a single sweep shows a prompt and then offers stamina for
                // diamonds.
                game.Until(() => Prompt(game).Contains("Not enough stamina."));
                game.Until(() => game.Do("show BuySpirit").Contains("Spend 50 diamonds on 60 stamina?"));
            }
        }

        [Fact]
        public void TheChapterStarsBuyItsHeroAndTooFewAreRefused()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterChapter(game);
                game.Do("click StarExchangeHeroBtn");
                string exchange = game.Do("show UIC_ExchangeHero");
                // The chapter's three stars meet the hero's price of three.
                Assert.Contains("Stars: \"3/3\"", exchange);
                Assert.Contains("Grid/1003/Name: \"Frost Witch\"", exchange);
                Assert.Contains("BtnEnter/Label: \"立即领取\"", exchange);
                game.Do("click BtnEnter");
                // Once claimed, the button's label changes, and the server marks hero 1003 with
                // status 1.
                game.Until(() => game.Do("show UIC_ExchangeHero").Contains("BtnEnter/Label: \"已领取\""));
                XElement hero = Account(game, "heroes").Elements("hero").First(h => (string)h.Attribute("heroNo") == "1003");
                Assert.Equal("1", (string)hero.Attribute("status"));
            }
            using (GameFixture game = new GameFixture())
            {
                // With "321" the chapter shows 1 of the 3 stars needed.
                Account(game, "carbon").Element("stars").SetAttributeValue("currentStarsInfo", "321");
                EnterChapter(game);
                game.Do("click StarExchangeHeroBtn");
                Assert.Contains("Stars: \"1/3\"", game.Do("show UIC_ExchangeHero"));
                game.Do("click BtnEnter"); // too few: nothing is sent
                game.Do("wait 0.5");
                // The client refuses before sending, so the server never receives an exchange
                // request.
                Assert.DoesNotContain(game.Server.Received, f => f.MessageId == ServerMessage.SERVER_CARBONSTAREXCHANGE_REQ);
            }
        }

        /// <summary>Opens stage 4's formation from its stage panel.</summary>
        static HeroFormation OpenFormation(GameFixture game)
        {
            OpenStage(game, "Current_4");
            // Enter opens the formation only when attempts and the other checks pass; the assert
            // confirms it opened.
            game.Do("click EnterCarbon");
            HeroFormation formation = Object.FindObjectOfType<HeroFormation>();
            Assert.True(formation.UIROOT.activeSelf);
            return formation;
        }

        [Fact]
        public void TheFormationTakesOneHeroOfEachTypeKeepsItAndStartsTheFight()
        {
            using (GameFixture game = new GameFixture())
            {
                // A second hero of soldier type 101 (as 1001's): only one of them may go.
                Account(game, "heroes").Add(new XElement("hero", new XAttribute("heroId", 5009), new XAttribute("heroNo", 1011),
                    new XAttribute("heroLevel", 5), new XAttribute("soldierNo", 101), new XAttribute("status", 1), new XAttribute("seriesNo", 4),
                    new XAttribute("equips", ""), new XAttribute("hp", 100)));
                EnterChapter(game);
                HeroFormation formation = OpenFormation(game);
                Assert.Contains("Grid/001_5002/Icon: sprite \"Airennvhuoqiangshou\"", game.Do("show Selections"));

                game.Do("click EnterBtn"); // nobody chosen
                // An empty formation is refused with a prompt.
                Assert.Contains("Choose at least one hero.", Prompt(game));
                game.Do("click 000_5001");
                game.Do("click 002_5009");
                // Choosing 5009 after 5001 is refused, since both have soldier type 101.
                Assert.Contains("Only one hero of each soldier type can go into battle.", Prompt(game));
                game.Do("click 001_5002");
                Assert.Contains("Slot_1/5002/Level: \"8\"", game.Do("show Formation"));
                // Press, drag 100 units right, then release: dropping 5001 on the next slot swaps
                // it with 5002.
                game.Do("press Slot_0 1"); // drag 5001 onto the next slot: the two swap
                game.Do("drag Slot_0 100 0");
                game.Do("press Slot_0 0");
                string slots = game.Do("show Formation");
                Assert.Contains("Slot_0/5002", slots);
                Assert.Contains("Slot_1/5001", slots);
                // The formation is saved under the role id and stage as four slots, with 0 for an
                // empty slot.
                Assert.Equal(new long[] { 5002, 5001, 0, 0 }, HeroFormationRW.ReadFormation("R10001", 1).ToArray());

                game.Do("click CloseBtn");
                Assert.False(formation.UIROOT.activeSelf);
                game.Do("click NewShowCarbonInfo/ReturnBtn");
                game.Do("wait 1.3");
                // Reopening the formation after closing both panels shows the saved order again.
                OpenFormation(game); // the formation is kept
                Assert.Contains("Slot_0/5002", game.Do("show Formation"));

                // The first empty Enter press started the 6-second lock, so the test waits it out.
                game.Do("wait 6"); // Enter is locked for 6 s after a press
                game.Do("click EnterBtn");
                game.Until(() => SwitchLevel.Instance.CurrentLevel == "FightScenes"); // the fight scene has no builder yet
                StartFightReq sent = game.Server.Received.Last(f => f.MessageId == ServerMessage.SERVER_STARTFIGHT_REQ).Decode<StartFightReq>();
                // The hero ids are sent in slot order, each followed by a comma, with empty slots
                // left out.
                Assert.Equal("5002,5001,", sent.getFightHeroIds());
                Assert.Equal(4, sent.getStepNo());
                // The server has taken stage 4's stamina cost.
                Assert.Equal("24", (string)Account(game, "force").Attribute("force"));
            }
        }

        [Fact]
        public void WithoutStaminaTheFightOffersToBuyIt()
        {
            using (GameFixture game = new GameFixture())
            {
                Account(game, "force").SetAttributeValue("force", 2);
                EnterChapter(game);
                // The formation is written directly so that Enter has heroes and reaches the
                // stamina check.
                HeroFormationRW.WriteFormation("R10001", 1, new System.Collections.Generic.List<long> { 5001, 5002, 0, 0 });
                OpenFormation(game);
                game.Do("click EnterBtn");
                game.Until(() => game.Do("show BuySpirit").Contains("Spend 50 diamonds on 60 stamina?"));
                // Without stamina the fight does not start, and the game offers to buy stamina.
                Assert.NotEqual("FightScenes", SwitchLevel.Instance.CurrentLevel);
            }
        }

        [Fact]
        public void AfterAFightReplayOpensTheFormationAgainOnce()
        {
            using (GameFixture game = new GameFixture())
            {
                EnterChapter(game);
                HeroFormationRW.WriteFormation("R10001", 1, new System.Collections.Generic.List<long> { 5001, 5002, 0, 0 });
                OpenFormation(game);
                game.Do("click EnterBtn");
                game.Until(() => SwitchLevel.Instance.CurrentLevel == "FightScenes");

                // As the fight's end does: the option, then back to the chapter.
                RoleDataService.Instance.FightEndOption = 1;
                // With FightEndOption set to 1, the chapter scene reopens the formation for the
                // stage just fought.
                SwitchLevel.Instance.Switch("CarbonSub_1");
                game.Until(() => Object.FindObjectOfType<HeroFormation>() != null && Object.FindObjectOfType<HeroFormation>().UIROOT.activeSelf);
                HeroFormation formation = Object.FindObjectOfType<HeroFormation>();
                // The reopened formation is for stage 4 and keeps the saved heroes.
                Assert.Equal(4, formation.mCurrentSubIndex);
                Assert.Contains("Slot_1/5002", game.Do("show Formation"));

                // The option is used once: leaving and coming back only shows the map.
                game.Do("click CloseBtn");
                game.Do("click ReturnBtn");
                game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
                game.Do("click Carbon_1");
                game.Until(() => Object.FindObjectOfType<SubCarbonUI>() != null);
                game.Do("wait 0.5");
                // The option is used up, so opening the chapter map again leaves the formation
                // closed.
                Assert.False(Object.FindObjectOfType<HeroFormation>().UIROOT.activeSelf);
            }
        }
    }
}
