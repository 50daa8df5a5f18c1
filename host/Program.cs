using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's part. It sets what the Inspector would, loads the boot scene
/// and reads console commands (see README) until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "save");
        Scenes.Setup(data, "file://" + Path.Combine(AppContext.BaseDirectory, "ServerList.xml"));
        Player.LoadScene("Boot");
        Player.Run(Console.In, Console.Out);
    }
}
