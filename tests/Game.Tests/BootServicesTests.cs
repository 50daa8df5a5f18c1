/*
 * These tests cover the boot-time singletons: localization lookups, the error prompt, the saved
 * account slots in PlayerPrefsManager, and SwitchLevel's scene loading. The constructor resets
 * Player and points Application.persistentDataPath at a fresh temp directory, and Dispose puts the
 * path back and deletes the directory, so saved settings never carry from one test to the next.
 * The constructor also builds an XMLManager with two localization rows, which the prompt and
 * localization tests read. Frames advance only through Player.Frame and Player.RunFor, and
 * RunUntil caps a wait at 300 frames.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Notes which level SwitchLevel names when the scene's objects start.
    public class LevelProbe : MonoBehaviour
    {
        /// <summary>
        /// Static, so it gathers entries from every probe in every test; the switch test clears it
        /// before loading anything.
        /// </summary>
        public static List<string> Seen = new List<string>();
        /// <summary>
        /// Start runs after the scene's objects are built, so the recorded value shows what
        /// CurrentLevel held by then; the switch test expects it to already name the new level.
        /// </summary>
        void Start() { Seen.Add(SwitchLevel.Instance.CurrentLevel); }
    }

    public class BootServicesTests : IDisposable
    {
        /// <summary>
        /// Captured at construction so that Dispose can restore the path the process had before
        /// this test.
        /// </summary>
        readonly string savedPath = Application.persistentDataPath;
        /// <summary>
        /// The "N" GUID gives each test instance its own directory, so one run never reads prefs
        /// another run saved.
        /// </summary>
        readonly string prefsDir = Path.Combine(Path.GetTempPath(), "BootServicesTests-" + Guid.NewGuid().ToString("N"));
        readonly XMLManager xml;

        public BootServicesTests()
        {
            Player.Reset();
            // With the prefs directory new and empty, the accounts test can expect an empty user
            // name and a count of 0.
            Application.persistentDataPath = prefsDir;
            xml = new GameObject("XMLManager").AddComponent<XMLManager>();
            // Keeps the XMLManager alive through the scene loads that SwitchLevel does in the
            // switch test.
            UnityEngine.Object.DontDestroyOnLoad(xml.gameObject);
            xml.LocalizationXmlClass = new LocalizationXmlVO();
            // Two rows keyed by MainNo-SubNo-Index, one plain and one with {0} and {1}
            // placeholders for GetMixLocText.
            LocalizationManager.Instance.LocalizationText.Data = "<Localization>"
                + "<Property MainNo=\"4\" SubNo=\"26\" Index=\"7\" Value=\"Connection failed\"/>"
                + "<Property MainNo=\"4\" SubNo=\"7\" Index=\"10\" Value=\"Day {0} of {1}\"/>"
                + "</Localization>";
        }

        public void Dispose()
        {
            Application.persistentDataPath = savedPath;
            if (Directory.Exists(prefsDir)) Directory.Delete(prefsDir, true);
        }

        static void RunUntil(Func<bool> done)
        {
            // Stops as soon as done() holds; the final assert turns a condition still false after
            // 300 frames into a failure instead of a hang.
            for (int i = 0; i < 300 && !done(); i++) Player.Frame();
            Assert.True(done());
        }

        static UILabel Label(MonoBehaviour owner, string child)
        {
            return owner.transform.Find(child).GetComponent<UILabel>();
        }

        [Fact]
        public void LocTextKeysAreNumbersAndAMissingKeyComesBackAsItIs()
        {
            LocalizationManager loc = LocalizationManager.Instance;

            Assert.Equal("Connection failed", loc.GetLocText("4-26-7"));
            // Zero-padded parts find the same row, so the key parts are compared as numbers and
            // not as text.
            Assert.Equal("Connection failed", loc.GetLocText("04-026-07"));
            Assert.Equal("Connection failed", xml.LocalizationXmlClass.LocalizationText.GetLocText("4-26-7"));
            // A key with no row is returned unchanged.
            Assert.Equal("4-26-8", loc.GetLocText("4-26-8"));
            // The placeholders are filled in order: {0} gets 5 and {1} gets "7", giving "Day 5 of
            // 7".
            Assert.Equal("Day 5 of 7", loc.GetMixLocText("04-07-10", 5, "7"));
        }

        [Fact]
        public void PromptShowsAnErrorCodesTextAndHidesItAfterAFewSeconds()
        {
            xml.ErrorCodeXmlClass = new ErrorCodeXmlVO();
            // Maps error code 70812 to a localization key, so Error shows that key's text.
            xml.ErrorCodeXmlClass.Data = "<error><item code=\"70812\" value=\"4-26-7\"/></error>";
            PromptManager prompt = PromptManager.Instance;
            UILabel text = Label(prompt, "Text");

            prompt.Error(70812);
            Assert.Equal("Connection failed", text.text);
            Assert.True(text.gameObject.activeInHierarchy);
            // A code with no entry in the table shows the code's digits.
            prompt.Error(12345);
            Assert.Equal("12345", text.text);

            // Five seconds of frames are enough for the prompt to hide its text.
            Player.RunFor(5);
            Assert.False(text.gameObject.activeInHierarchy);

            prompt.ShowConnectToServer();
            Assert.True(prompt.transform.Find("ConnectToServer").gameObject.activeInHierarchy);
            prompt.HideConnectToServer();
            Assert.False(prompt.transform.Find("ConnectToServer").gameObject.activeInHierarchy);
        }

        [Fact]
        public void SavedAccountsKeepTheirSlotsAcrossRestartsAndShiftUpOnRemoval()
        {
            PlayerPrefsManager prefs = PlayerPrefsManager.Instance;
            Assert.Equal("", prefs.GetUserName());
            Assert.Equal(0, prefs.GetUserCount());

            // Added as the Login screen adds them, then slot 1 removed as its Close_btn does.
            string[] names = { "alice01", "bobby02", "carol03" };
            // Slots are numbered from 1, and the count is raised before each slot is written, as
            // the Login screen does.
            for (int i = 1; i <= names.Length; i++)
            {
                prefs.SetUserCount(i);
                prefs.SetUserName(i, names[i - 1]);
                prefs.SetPassword(i, "pw" + i);
            }
            int count = prefs.GetUserCount();
            // Removing slot 1 moves every later slot down one: slot 1 becomes bobby02/pw2 and slot
            // 2 becomes carol03/pw3, and lowering the count to 2 drops slot 3.
            for (int i = 1; i < count; i++)
            {
                prefs.SetUserName(i, prefs.GetUserName(i + 1));
                prefs.SetPassword(i, prefs.GetPassword(i + 1));
            }
            prefs.SetUserCount(count - 1);
            // The slot-less name and password hold the current user, reset here to whoever now
            // sits in slot 1.
            prefs.SetUserName(prefs.GetUserName(1));
            prefs.SetPassword(prefs.GetPassword(1));

            // After the reset the values come back from the prefs directory, so the asserts check
            // what was saved, not what is held in memory.
            Player.Reset();   // a restart: the settings are read back from the device
            Assert.Equal(2, prefs.GetUserCount());
            Assert.Equal("bobby02", prefs.GetUserName(1));
            Assert.Equal("pw3", prefs.GetPassword(2));
            Assert.Equal("bobby02", prefs.GetUserName());
            Assert.Equal("pw2", prefs.GetPassword());
        }

        [Fact]
        public void SwitchNamesTheLevelBeforeItStartsAndSkipsTheCurrentOneUnlessCleared()
        {
            COMMDEF.IS_ASSETBUNDLE_LOAD = false;
            xml.TipsClass = new TipsXmlVO();
            // Tip 0 is the text the loading label shows during the switch.
            xml.TipsClass.Data = "<Tips><Tip No=\"0\" Text=\"Tip zero\"/></Tips>";
            new GameObject("DownloadManager").AddComponent<DownloadManager>();
            Player.Frame();
            int built = 0;
            // The builder counts its runs and puts a LevelProbe in each scene it builds.
            Player.AddScene("CarbonSub_1", () => { built++; new GameObject("Probe").AddComponent<LevelProbe>(); });
            LevelProbe.Seen.Clear();
            SwitchLevel level = SwitchLevel.Instance;
            UILabel loading = Label(level, "Loading");

            // The loading label shows straight away, before any frame runs.
            level.Switch("CarbonSub_1");
            Assert.True(loading.gameObject.activeInHierarchy);
            Assert.Equal("Tip zero", loading.text);
            RunUntil(() => LevelProbe.Seen.Count == 1);
            Assert.Equal("CarbonSub_1", LevelProbe.Seen[0]);
            Assert.Equal("CarbonSub_1", Application.loadedLevelName);
            Player.RunFor(1);
            Assert.False(loading.gameObject.activeInHierarchy);

            // Switching to the level already current does nothing: the builder does not run again.
            level.Switch("CarbonSub_1");
            Player.RunFor(1);
            Assert.Equal(1, built);

            // Clearing CurrentLevel lets the same level load a second time.
            level.CurrentLevel = string.Empty;
            level.Switch("CarbonSub_1");
            RunUntil(() => built == 2 && LevelProbe.Seen.Count == 2);
            Assert.Equal("CarbonSub_1", LevelProbe.Seen[1]);
        }
    }
}
