using System;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Boots the game through the start's builders against a game-server stand-in on a free
    /// loopback port, and drives it as a player would, through the console.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public readonly GameServer Server;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        public readonly StringWriter Output = new StringWriter();

        public GameFixture()
        {
            Directory.CreateDirectory(Dir);
            Server = new GameServer(0, Path.Combine(AppContext.BaseDirectory, "World.xml"));
            Server.Start();
            string list = Path.Combine(Dir, "ServerList.xml");
            File.WriteAllText(list, "<GameConfig><ServerListConfig><Server ip=\"127.0.0.1\" id=\"1\" name=\"Test\" region=\"1\" port=\""
                + Server.Port + "\" state=\"1\" stateName=\"Normal\" index=\"0\" /></ServerListConfig></GameConfig>");
            Player.Reset();
            Client.Instance().Data = new ClientData(); // as a new start has it: no list from a run before
            Scenes.Setup(Path.Combine(Dir, "save"), "file://" + list);
        }

        public void Boot()
        {
            Player.LoadScene("Boot");
            Until(() => Application.loadedLevelName == "Login" && UnityEngine.Object.FindObjectOfType<UILoginController>() != null);
            Player.RunFor(0.5f);
        }

        /// <summary>Logs in with an account of World.xml (player01 unless named) and waits for the main city's home panel.</summary>
        public UIC_Root EnterMainCity(string account = "player01", string password = "secret1")
        {
            Boot();
            Do("click UserName");
            Do("type Input_NewAccount " + account);
            Do("type Input_NewPassword " + password);
            Do("click QueDing_btn");
            Until(() => Active("StartGame"));
            Do("click Button_StartGame");
            Until(() => UnityEngine.Object.FindObjectOfType<UIC_Root>() != null && UnityEngine.Object.FindObjectOfType<UIC_Root>().CurrUIC is MainUIController);
            Until(() => Client.Instance().Data.HeroStateList.Count > 0); // the city's requests are answered before a test leaves it
            Player.RunFor(0.2f);
            return UnityEngine.Object.FindObjectOfType<UIC_Root>();
        }

        /// <summary>
        /// From the main city, once its chapter stars are in: the chapter's map, the current stage's
        /// panel and its formation, where the heroes of the team (list names such as "000_5001") are chosen.
        /// </summary>
        public void EnterFormation(int chapter, int stage, params string[] team)
        {
            Until(() => Server.Received.Exists(f => f.MessageId == ServerMessage.SERVER_CARBONSTARS_REQ));
            Do("wait 0.3");
            Do("click zhandoufuben");
            Until(() => UnityEngine.Object.FindObjectOfType<Carbon3DUI>() != null);
            Do("click Carbon_" + chapter);
            Until(() => UnityEngine.Object.FindObjectOfType<SubCarbonUI>() != null);
            Do("wait 0.2");
            Do("click Current_" + stage);
            Until(() => Do("show NewShowCarbonInfo").Contains("Times:"));
            Do("click EnterCarbon");
            foreach (string hero in team) Do("click " + hero);
        }

        /// <summary>Whether the object at this path under the Login screen is active.</summary>
        public bool Active(string path)
        {
            return UnityEngine.Object.FindObjectOfType<UILoginController>().transform.Find(path).gameObject.activeSelf;
        }

        /// <summary>Runs one console command and returns what it printed.</summary>
        public string Do(string command)
        {
            StringWriter output = new StringWriter();
            Player.Command(command, output);
            return output.ToString();
        }

        /// <summary>
        /// Runs the loop until the condition holds, in real time as a player's game runs: the game's
        /// clock goes no faster than the real one, so a slow answer lets no more game time pass than it
        /// takes (a dialog that closes by itself stays as long as it would for a player).
        /// </summary>
        public void Until(Func<bool> condition, float seconds = 20)
        {
            DateTime start = DateTime.Now, end = start.AddSeconds(seconds);
            float clock = Time.realtimeSinceStartup;
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException();
                if (Time.realtimeSinceStartup - clock < (DateTime.Now - start).TotalSeconds) Player.Frame();
                else Thread.Sleep(2);
            }
        }

        public void Dispose()
        {
            Client.Instance().CloseSocket();
            Server.Stop();
            Player.Reset();
        }
    }
}
