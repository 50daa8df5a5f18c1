// Stand-in of Unity's Application: level loading (deferred to the end of the frame, through
// Player's scene builders), paths (persistentDataPath is set by the start) and settings.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static string persistent;

        public static string loadedLevelName { get; internal set; } = "";
        public static bool isPlaying { get { return true; } }
        public static bool runInBackground { get; set; }

        /// <summary>Where PlayerPrefs and downloaded data live; the start sets it (default: a
        /// "persistent" folder beside the program).</summary>
        public static string persistentDataPath
        {
            get { return persistent ?? Path.Combine(AppContext.BaseDirectory, "persistent"); }
            set { persistent = value; }
        }

        public static void LoadLevel(string name) { LoadLevelAsync(name); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            if (Player.HasScene(name)) Player.RequestLevel(name, op);
            else
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                op.isDone = true;
            }
            return op;
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        /// <summary>Sends OnApplicationQuit to the scripts and stops Player.Run.</summary>
        public static void Quit()
        {
            if (Player.quitting) return;
            Player.quitting = true;
            foreach (MonoBehaviour b in Player.behaviours.ToArray())
                if (!b.destroyed && b.awoken) b.Message("OnApplicationQuit");
        }
    }
}
