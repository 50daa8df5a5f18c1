// Stand-in of the game's server: the console start. Usage: GameServer [port [world file]]; the port
// defaults to the client's 8080, the world to World.xml beside the program. Runs until killed or
// until its standard input closes.
using System;
using System.IO;

internal static class Program
{
	private static void Main (string[] args)
	{
		int port = args.Length > 0 ? int.Parse (args [0]) : 8080;
		string world = args.Length > 1 ? args [1] : Path.Combine (AppContext.BaseDirectory, "World.xml");
		GameServer server = new GameServer (port, world);
		server.Start ();
		Console.WriteLine ("game server stand-in listening on 127.0.0.1:" + server.Port);
		while (Console.In.ReadLine () != null) {
		}
		server.Stop ();
	}
}
