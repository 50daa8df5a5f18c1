/*
 * Builds a guide, plot and localization setup in memory, with no game server, and checks three
 * shared services. The services are click forwarding from a button to the nearest
 * NotifyOnClickRoot, a tutorial state that starts and ends, and a plot that is triggered and then
 * played line by line. The constructor resets the player and the static state, and points
 * persistent data at a new temporary folder. Dispose deletes that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The services every screen uses: click forwarding to NotifyOnClickRoot, tutorial progress, plots.
    public class GuideTests : IDisposable
    {
        /// <summary>
        /// Item 1 takes its text from 5-1-1 ("Hello") and its title from 5-1-3 ("Sage"). Item 2 has
        /// no TitleTextId, and the plot test expects the role name "Ann" in its place.
        /// TextAppearSpeed makes each line type out over time.
        /// </summary>
        const string Plots = "<Plot TextAppearSpeed='10'><Property No='61'><PlotGroup No='01'>"
            + "<Item Index='1' PlotSound='' ImageUrl='' ImageOffset='0,0' ImageScale='1,1' TextId='5-1-1' TextOffset='0,0' DialogueImageUrl='' PlotType='1' TitleTextId='5-1-3' TitleTextOffset='0,0' UpOffset='0,0' Rgba=''/>"
            + "<Item Index='2' PlotSound='' ImageUrl='' ImageOffset='0,0' ImageScale='1,1' TextId='5-1-2' TextOffset='0,0' DialogueImageUrl='' PlotType='1' TitleTextId='' TitleTextOffset='0,0' UpOffset='0,0' Rgba=''/>"
            + "</PlotGroup></Property></Plot>";

        public GuideTests()
        {
            Player.Reset();
            // The guide record is the server's, read at the login; none here.
            typeof(UserGuide).GetField("s_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "GuideTests-" + Guid.NewGuid().ToString("N"));
            // The plot test reads this role name back as the title of item 2.
            RoleDataService.Instance.M_RoleData = new RoleData { m_RoleUID = "r1", m_RoleName = "Ann" };
            XMLManager xml = new GameObject("XMLManager").AddComponent<XMLManager>();
            xml.PlotXmlClass = new PlotXmlVO { Data = Plots };
            // The plot test expects 1101 to be found through Property 11, Index 01, and expects
            // the callback to receive 6101.
            xml.PlotTriggerXmlClass = new PlotTriggerXmlVO { Data = "<PlotTrigger><Property No='11'><TriggerItem Index='01' TriggerID='6101'/></Property></PlotTrigger>" };
            // State 3 is entered when check type 1 holds for value 2. The guide test passes this
            // check by marking step 2 done.
            xml.UserGuideTriggerXmlClass = new UserGuideTriggerXmlVO { Data = "<UserGuideTrigger><Scene/><Scene><CheckPoints No='1' Desc='map'>"
                + "<EnterState State='3'><CheckItem CheckType='1' CheckValue='2'/></EnterState></CheckPoints></Scene></UserGuideTrigger>" };
            // The start operation puts the arrow on custom object 0, which is the guide test's
            // button. The end operation runs when that arrow is clicked.
            xml.UserGuideXmlClass = new UserGuideXmlVO { Data = "<UserGuide><Scene/><Scene><StateOperation No='3'>"
                + "<StateStart><Operation Note='arrow' Type='1' Parameters='{\"Id\":0}'/></StateStart>"
                + "<StateEnd><Operation Note='end' Type='5' Parameters='{\"Step\":999}'/></StateEnd></StateOperation></Scene></UserGuide>" };
            LocalizationManager.Instance.LocalizationText.Data = "<Localization><Property MainNo='5' SubNo='1' Index='1' Value='Hello'/>"
                + "<Property MainNo='5' SubNo='1' Index='2' Value='Bye'/><Property MainNo='5' SubNo='1' Index='3' Value='Sage'/></Localization>";
        }

        public void Dispose()
        {
            if (Directory.Exists(Application.persistentDataPath))
            {
                Directory.Delete(Application.persistentDataPath, true);
            }
        }

        /// <summary>
        /// Like GameFixture.Do, but static, because these tests have no fixture.
        /// </summary>
        static string Command(string line)
        {
            StringWriter output = new StringWriter();
            Player.Command(line, output);
            return output.ToString();
        }

        /// <summary>
        /// The parent chain makes console paths such as "Reward/UIROOT/EnterBtn" resolve.
        /// </summary>
        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        [Fact]
        public void AClickOnAButtonReachesTheNearestNotifyOnClickRoot()
        {
            GameObject root = new GameObject("Reward");
            // Components added to an inactive object wait until activation to run Awake. This lets
            // UIROOT be assigned first.
            root.SetActive(false);
            ArenaReward reward = root.AddComponent<ArenaReward>();
            reward.UIROOT = Child(root, "UIROOT");
            GameObject enter = Child(reward.UIROOT, "EnterBtn");
            // The collider lets the console's click hit the button.
            enter.AddComponent<BoxCollider>();
            enter.AddComponent<NotifyOnClick>();
            root.SetActive(true);

            Command("click Reward/UIROOT/EnterBtn");

            // The test expects ArenaReward to receive EnterBtn's forwarded click and hide its
            // UIROOT.
            Assert.False(reward.UIROOT.activeSelf);
        }

        [Fact]
        public void ATutorialStateStartsWhenItsChecksHoldAndEndsByAClickOnItsArrow()
        {
            GameObject root = new GameObject("Guide");
            // The object stays inactive until HighlightArrow and m_CustomGameObjects are set.
            root.SetActive(false);
            UG_CarbonMain guide = root.AddComponent<UG_CarbonMain>();
            guide.HighlightArrow = new GameObject("Arrow");
            GameObject button = Child(root, "Button");
            button.AddComponent<BoxCollider>();
            guide.m_CustomGameObjects = new[] { button };
            root.SetActive(true);

            guide.CheckAndShowIfNeedInMainCarbon(); // needs step 2 done
            Assert.Null(button.GetComponent<UGANotify>());
            UserGuide.Instance.MarkAndUpdateStep(UserGuide.STEP.S02_FirstFight);
            guide.CheckAndShowIfNeedInMainCarbon();
            Assert.NotNull(button.GetComponent<UGANotify>());

            Command("click Guide/Button");

            Assert.Null(button.GetComponent<UGANotify>());
            // State 3 comes from the XML, so the number is cast because it is not a named step.
            Assert.False(UserGuide.Instance.NeedShowOut((UserGuide.STEP)3));
            Assert.False(UserGuide.Instance.NeedShowOut(UserGuide.STEP.SSS_GuideEnd));
            guide.CheckAndShowIfNeedInMainCarbon(); // done states do not come back
            Assert.Null(button.GetComponent<UGANotify>());
        }

        [Fact]
        public void ATriggeredPlotShowsItsLinesOnceAndEndsWithTheCallback()
        {
            List<int> ended = new List<int>();
            // 1199 has no trigger entry, so the call returns false and nothing plays.
            Assert.False(PlotManager.Instance.PlotTrigger(1199, ended.Add));
            Assert.True(PlotManager.Instance.CanTriggerPlot(1101));
            Assert.True(PlotManager.Instance.PlotTrigger(1101, ended.Add));

            Assert.NotEqual("Hello", PlotManager.Instance.transform.Find("Text").GetComponent<UILabel>().text); // still typing
            Command("click PlotManager"); // shows the whole line
            Assert.Contains("PlotManager/Title: \"Sage\"", Command("show PlotManager"));
            Assert.Contains("PlotManager/Text: \"Hello\"", Command("show PlotManager"));
            Command("click PlotManager");
            // With no click, one second gives the second line time to type out in full.
            Player.RunFor(1);
            Assert.Contains("PlotManager/Title: \"Ann\"", Command("show PlotManager")); // the player's line
            Assert.Contains("PlotManager/Text: \"Bye\"", Command("show PlotManager"));
            Assert.Empty(ended);
            Command("click PlotManager");

            Assert.Equal(new[] { 6101 }, ended);
            Assert.False(PlotManager.Instance.gameObject.activeSelf);
            Assert.False(PlotManager.Instance.PlotTrigger(1101, ended.Add)); // seen
            // Passing true plays the plot even though it was already seen.
            Assert.True(PlotManager.Instance.RequirePlot(6101, ended.Add, true)); // the tutorial's own plots play anyway
        }
    }
}
