using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It sets what the Inspector would, loads the boot scene
/// and reads console commands (see README) until quit or the end of input. Arguments: the save
/// folder, and "bundles" for the game's bundle mode.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "save");
        bool bundles = Array.IndexOf(args, "bundles") > 0;
        Scenes.Setup(data, "file://" + Path.Combine(AppContext.BaseDirectory, "ServerList.xml"), bundles);
        Player.LoadScene("Boot");
        Player.Run(Console.In, Console.Out);
    }
}
