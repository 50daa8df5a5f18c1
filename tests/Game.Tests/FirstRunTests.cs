using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The first run from the start against the game-server stand-in: the opening movie, the
    // main-city and chapter-map guides, the story plots, and bundle mode. rival01 has seen the movie
    // and won the first fight (guide record "1,2"); player01 has seen chapter 1's intro plot.
    public class FirstRunTests
    {
        /// <summary>
        /// The element is taken from the live server world, so values set before LogIn reach the
        /// client at login, and values read after a flow show what the client sent back.
        /// </summary>
        static XElement Guide(GameFixture game, string account)
        {
            return game.Server.World.Find(account).Element.Element("guide");
        }

        /// <summary>
        /// Boot has to run before any click. After the start button this returns at once without
        /// waiting for the next screen, so callers follow it with their own Until.
        /// </summary>
        static void LogIn(GameFixture game, string account, string password)
        {
            game.Boot();
            game.Do("click UserName");
            game.Do("type Input_NewAccount " + account);
            game.Do("type Input_NewPassword " + password);
            game.Do("click QueDing_btn");
            game.Do("click Button_StartGame");
        }

        /// <summary>
        /// Returns whatever the plot label shows at that moment, so callers poll it with Until and
        /// match a line with Contains rather than comparing the whole text.
        /// </summary>
        static string Plot(GameFixture game)
        {
            return game.Do("show PlotManager/Text");
        }

        /// <summary>Taps the plot on screen to its end: a tap shows the whole line, the next the next line.</summary>
        static void TapThrough(GameFixture game)
        {
            // Each line takes two taps, so the 20-tap cap covers about ten lines. The loop stops
            // as soon as the plot closes, and a plot that is already closed gets no taps at all.
            for (int i = 0; i < 20 && PlotManager.Instance.gameObject.activeSelf; i++)
            {
                game.Do("click PlotManager");
            }
        }

        [Fact]
        public void AFirstLoginPlaysTheMovieAndItsSkipStartsTheFirstFightOnce()
        {
            using (GameFixture game = new GameFixture())
            {
                LogIn(game, "newcomer", "secret2");
                game.Until(() => game.Active("CharacterPanel/Panel"));
                game.Do("click Button_ChooseCharacter");
                game.Until(() => Object.FindObjectOfType<SimMovieController>() != null);
                // Nothing waits for the movie's start here. The caption's alpha has to reach 1
                // inside these fixed four seconds for the next assert to pass.
                game.Do("wait 4"); // the first caption fades in and holds, then the movie plays
                Assert.Equal(1f, GameObject.Find("Movie/ROOT/Text0").GetComponent<UILabel>().color.a);
                Assert.Contains("\"The kingdom slept in peace for a hundred years.\"", game.Do("show Movie"));
                // The skip is pressed only after the client has sent the monster query, so the
                // first fight's request follows it.
                game.Until(() => game.Server.Received.Exists(f => f.MessageId == ServerMessage.SERVER_QUERYMONSTER_REQ));

                game.Do("click SkipBtn");
                game.Until(() => SwitchLevel.Instance.CurrentLevel == "FightScenes");
                // The two-second wait gives a second start-fight request time to arrive, and
                // Single then fails if one did; this is the "once" of the name.
                game.Do("wait 2");
                StartFightReq sent = game.Server.Received.Single(f => f.MessageId == ServerMessage.SERVER_STARTFIGHT_REQ).Decode<StartFightReq>();
                Assert.Equal(1, sent.getDuplicateNo());
                Assert.Equal(1, sent.getStepNo());
                // The server's record holds step "1" alone, because the fight has started but has
                // not been won.
                Assert.Equal("1", (string)Guide(game, "newcomer").Attribute("rate"));
            }
        }

        [Fact]
        public void TheFirstFightTutorialTeachesPlacingAndTheSkillAndItsVictoryLeadsToTheMainCity()
        {
            using (GameFixture game = new GameFixture())
            {
                LogIn(game, "newcomer", "secret2");
                game.Until(() => game.Active("CharacterPanel/Panel"));
                game.Do("click Button_ChooseCharacter");
                game.Until(() => Object.FindObjectOfType<SimMovieController>() != null);
                game.Until(() => game.Server.Received.Exists(f => f.MessageId == ServerMessage.SERVER_QUERYMONSTER_REQ));
                game.Do("click SkipBtn");
                game.Until(() => SwitchLevel.Instance.CurrentLevel == "FightScenes");
                game.Until(() => Plot(game).Contains("Goblins at the gate!"));
                TapThrough(game);
                // Only cell 0_6 is listed in the mask as open, while cells 1_6 and 2_6 must not
                // appear in it. The hand is checked in UG_Fight itself.
                string mask = game.Do("show UG_Fight/GridMask"); // the placing step: two open tiles and the hand
                Assert.Contains("GridMask/SoldierTile_0_6: sprite \"mask\"", mask);
                Assert.DoesNotContain("SoldierTile_1_6", mask);
                Assert.DoesNotContain("SoldierTile_2_6", mask);
                Assert.Contains("sprite \"hand\"", game.Do("show UG_Fight"));
                Assert.Contains("Hero_1/Energy: slider 0.97", game.Do("show FightBottomItem"));
                game.Do("drag SoldierTile/SoldierTile_1_2 0 10"); // a masked tile: the mask takes the touch
                game.Do("wait 1");
                // The hand still shows, so the blocked drag did not end the placing step.
                Assert.Contains("sprite \"hand\"", game.Do("show UG_Fight"));
                game.Do("drag SoldierTile_2_6 0 10"); // the first clear ends the step
                game.Until(() => Plot(game).Contains("A hero's energy is full."));
                TapThrough(game);
                // In slow motion the time scale is 1/ScaleRate; clicking the lit hero below puts
                // it back to 1.
                Assert.Equal(1f / BramedexTools.ScaleRate, Time.timeScale); // slow motion, the hero lit with an arrow
                Assert.Equal(1, Object.FindObjectOfType<UG_Fight>().ArrowRoot.transform.childCount);
                game.Do("click Hero_1");
                Assert.Equal(1f, Time.timeScale);
                game.Until(() => PauseManager.Instance.Paused); // the showcase
                game.Until(() => !PauseManager.Instance.Paused);
                Assert.Equal(1f, Time.timeScale); // the showcase's end keeps the step's own scale
                // Played to the victory: the other steps' lines ("Well done!") tapped through, swaps
                // over the enemies' columns, the boss step's hero tapped when its slow motion lights
                // it. The archers' arrows may fell the first wave early: then the boss step comes
                // before "Well done!".
                string[] swaps = { "SoldierTile_1_2 0 10", "SoldierTile_1_3 0 10", "SoldierTile_2_3 0 10" };
                // There are at most 80 rounds, and each does one thing: it handles the boss step,
                // taps an open plot, or makes a swap. Swaps cycle through the three drags by i %
                // 3, so i = 4 gives swaps[1]. The loop ends when "Victory!" shows.
                for (int i = 0; i < 80 && !Plot(game).Contains("Victory!"); i++)
                {
                    if (Plot(game).Contains("The boss arrives!"))
                    {
                        TapThrough(game);
                        game.Do("wait 0.1");
                        // The hero is clicked only once the boss step's slow motion is confirmed;
                        // clicking earlier could miss the lit hero.
                        Assert.Equal(1f / BramedexTools.ScaleRate, Time.timeScale);
                        game.Do("click Hero_2");
                    }
                    else if (PlotManager.Instance.gameObject.activeSelf)
                    {
                        game.Do("click PlotManager");
                    }
                    else
                    {
                        game.Do("drag " + swaps[i % swaps.Length]);
                        game.Do("wait 1.5");
                    }
                }
                // The values of DieEnemy are summed across all entries, so three deaths in total
                // are expected, whatever the keys.
                Assert.Equal(3, EnemyItemManager.m_Instence.DieEnemy.Values.Sum());
                TapThrough(game);
                // The main city counts as reached only when the root exists and its current
                // controller is MainUIController.
                game.Until(() => Object.FindObjectOfType<UIC_Root>() != null && Object.FindObjectOfType<UIC_Root>().CurrUIC is MainUIController);
                Assert.Equal(1f, Time.timeScale);
                // The win adds step 2 to the server's record, giving "1,2", which is rival01's
                // starting record.
                Assert.Equal("1,2", (string)Guide(game, "newcomer").Attribute("rate"));
                Assert.True(UserGuide.Instance.needShowInSubCarbon); // the chapter map's guide follows
            }
        }

        [Fact]
        public void TheMainCityGuideLeadsToTheFirstNamingAndKeepsItsStepsOnTheServer()
        {
            using (GameFixture game = new GameFixture())
            {
                LogIn(game, "rival01", "secret3");
                game.Until(() => Plot(game).Contains("Every commander needs a name."));
                GameObject[] targets = Object.FindObjectOfType<UG_Maincity>().m_CustomGameObjects;
                GameObject roleBtn = targets[0];
                // Single checks that the guide put exactly one notify and one highlight on the
                // role button, with no duplicates.
                Assert.Single(roleBtn.GetComponents<UGANotify>());
                Assert.Single(roleBtn.GetComponents<UGHighlight>());
                TapThrough(game);
                game.Do("click RoleBtn");
                game.Do("wait 1");
                // The click on the target takes its notify off, and the next guide line follows.
                Assert.Empty(roleBtn.GetComponents<UGANotify>());
                Assert.Contains("Tap Rename", Plot(game));
                TapThrough(game);
                game.Do("click ChangeNameBtn");
                game.Until(() => Plot(game).Contains("Type the name"));
                TapThrough(game);
                game.Do("type InputName Marshal");
                game.Do("click ChangeName/BtnOk");
                game.Until(() => Plot(game).Contains("A fine name!"));
                TapThrough(game);
                game.Do("click CloseXBtn");
                game.Until(() => Plot(game).Contains("The global bar"));
                TapThrough(game); // its end opens the global bar
                Assert.Contains("sprite \"bar-arrow-in\"", game.Do("show GlobalBar/ArrowBtn"));
                Assert.Single(targets[4].GetComponents<UGANotify>()); // the heroes entrance
                TapThrough(game);
                game.Do("click 3_HeroEntrance");
                game.Do("wait 1");
                Assert.Contains("Name: \"Ace Hunter", game.Do("show UIC_6_HeroInfo/Name")); // the guide ends in the first hero's info

                // Both lists are compared as whole strings, so the order in which steps and plots
                // are recorded matters as much as which ones appear.
                Assert.Equal("1,2,10,11,12,8,13,14,15,999", (string)Guide(game, "rival01").Attribute("rate"));
                Assert.Equal("7001,7006,7002,7003,7004,7005", (string)Guide(game, "rival01").Attribute("plots"));
            }
        }

        [Fact]
        public void TheGuideRecordComesFromTheServerAtTheLogin()
        {
            using (GameFixture game = new GameFixture())
            {
                // The record is changed before LogIn, so the client can only learn of step 8 from
                // the server's login data.
                Guide(game, "rival01").SetAttributeValue("rate", "1,2,8");
                LogIn(game, "rival01", "secret3");
                game.Until(() => Object.FindObjectOfType<UIC_Root>() != null && Object.FindObjectOfType<UIC_Root>().CurrUIC is MainUIController);
                game.Do("wait 1");
                Assert.False(PlotManager.Instance.gameObject.activeSelf); // named already: nothing to show
                // Step 8 in the record makes the naming guide unneeded, while the guide's end
                // still is.
                Assert.False(UserGuide.Instance.NeedShowOut(UserGuide.STEP.S08_FirstUserNamed));
                Assert.True(UserGuide.Instance.NeedShowOut(UserGuide.STEP.SSS_GuideEnd));
            }
        }

        [Fact]
        public void AChapterIntroPlotPlaysItsLinesOnceForTheRole()
        {
            using (GameFixture game = new GameFixture())
            {
                // An empty plots list means the role has seen no plot, so the chapter's intro
                // plays.
                Guide(game, "player01").SetAttributeValue("plots", "");
                game.EnterMainCity();
                game.Do("click zhandoufuben");
                game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
                game.Do("click Carbon_1");
                game.Until(() => Plot(game).Contains("the border villages burn"));
                Assert.Contains("Title: \"Sage\"", game.Do("show PlotManager"));
                // The first tap shows the Sage's whole line and the second moves on to the next
                // one, which is the role's own line.
                game.Do("click PlotManager");
                game.Do("click PlotManager");
                Assert.Contains("Title: \"Hero\"", game.Do("show PlotManager")); // the role's own line
                TapThrough(game);
                // The finished plot is written back to the server's record as its only entry.
                Assert.Equal("8101", (string)Guide(game, "player01").Attribute("plots"));

                game.Do("click ReturnBtn");
                game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
                game.Do("click Carbon_1");
                game.Until(() => Object.FindObjectOfType<SubCarbonUI>() != null);
                game.Do("wait 1");
                // With 8101 recorded, the second visit to the chapter opens its map with no plot.
                Assert.False(PlotManager.Instance.gameObject.activeSelf);
            }
        }

        [Fact]
        public void AfterTheFirstFightTheChapterMapGuidesToTheNextStage()
        {
            using (GameFixture game = new GameFixture())
            {
                game.EnterMainCity();
                // The flag is set by hand here, in place of playing the first fight.
                UserGuide.Instance.needShowInSubCarbon = true; // as the first fight's win sets it
                game.Do("click zhandoufuben");
                game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
                game.Do("click Carbon_1");
                game.Until(() => Plot(game).Contains("This map shows the chapter's stages."));
                TapThrough(game);
                GameObject stage = Object.FindObjectOfType<UG_SubCarbon>().mRefObjects[0];
                Assert.Equal("Current_2", stage.name);
                Assert.Single(stage.GetComponents<UGANotify>());
                // The flag is put back at the end so later tests that reach the chapter map
                // through UserGuide.Instance do not see it set.
                UserGuide.Instance.needShowInSubCarbon = false;
            }
        }

        [Fact]
        public void InBundleModeTheGameBootsLogsInAndReadsTheFightWavesFromTheBundles()
        {
            // ResourcesManager keeps its instance in a private static field, so the test reaches
            // it through reflection to drop the cached one.
            FieldInfo cache = typeof(ResourcesManager).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static);
            using (GameFixture game = new GameFixture())
            {
                try
                {
                    Scenes.Setup(Application.persistentDataPath, "file://" + Path.Combine(game.Dir, "ServerList.xml"), true);
                    // Without this the manager made in the earlier mode would be reused, and the
                    // bundle reads below would not be tried.
                    cache.SetValue(null, null); // made in the mode of its first use
                    game.EnterMainCity();
                    // The Config bundle must exist in the persistent data path, which is the path
                    // passed to Setup.
                    Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Config", "Config.unity3d")));
                    Assert.NotNull(ResourcesManager.Instance.LoadConfigXML("Hero"));

                    game.Do("click zhandoufuben");
                    game.Until(() => Object.FindObjectOfType<Carbon3DUI>() != null);
                    game.Do("click Carbon_1");
                    game.Until(() => Object.FindObjectOfType<SubCarbonUI>() != null);
                    game.Do("wait 1.3");
                    // The formation is written before the stage is opened, so the stage's fight
                    // uses heroes 5001 and 5002 in its first two slots.
                    HeroFormationRW.WriteFormation("R10001", 1, new System.Collections.Generic.List<long> { 5001, 5002, 0, 0 });
                    game.Do("click Current_4");
                    game.Until(() => game.Do("show NewShowCarbonInfo").Contains("Times:"));
                    game.Do("click EnterCarbon");
                    game.Do("click EnterBtn");
                    game.Until(() => SwitchLevel.Instance.CurrentLevel == "FightScenes"); // after the waves are read
                    Assert.NotEmpty(XMLManager.getInstance().FightLoadXml.Enemyobj); // CarbonFight_1, from module FightXML
                    Assert.NotNull(ResourcesManager.Instance.LoadConfigXML("CarbonFight_1"));
                    Assert.Null(ResourcesManager.Instance.LoadConfigXML("Hero")); // module Config was let go
                }
                finally
                {
                    // These two resets run even when an assert fails, so later tests start in
                    // non-bundle mode and build a fresh manager.
                    COMMDEF.IS_ASSETBUNDLE_LOAD = false;
                    cache.SetValue(null, null);
                }
            }
        }
    }
}
