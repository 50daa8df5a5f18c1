// Stand-in of the game's server: the console start. Usage: GameServer [port [world file]]; the port
// defaults to the client's 8080, the world to World.xml beside the program. Runs until killed or
// until its standard input closes. A line "levelup ACCOUNT LEVEL" on its standard input raises that
// account's role to the level, as a won fight's experience would, and pushes the level-up; a line
// "win ACCOUNT CHAPTER STAGE STARS" records a won campaign fight (stars and progress); a line
// "guide ACCOUNT STEPS" sets the steps done of its guide record (e.g. "1,2,8": the movie, the first
// fight and the naming), as the client would have marked them; a line "day ACCOUNT DAY" puts its
// login reward on that day, still to claim, as the days that passed would.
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
		string line;
		while ((line = Console.In.ReadLine ()) != null) {
			string[] words = line.Split (' ');
			Account account = words.Length == 3 && words [0] == "levelup" ? server.World.Find (words [1]) : null;
			if (account != null) {
				RoleHandler.LevelUp (server, account, int.Parse (words [2]));
			}
			account = words.Length == 5 && words [0] == "win" ? server.World.Find (words [1]) : null;
			if (account != null) {
				lock (server.World) {
					CampaignHandler.Win (account, int.Parse (words [2]), int.Parse (words [3]), int.Parse (words [4]));
				}
			}
			account = words.Length == 3 && words [0] == "day" ? server.World.Find (words [1]) : null;
			if (account != null) {
				lock (server.World) {
					account.Part ("loginReward").SetAttributeValue ("currentDay", words [2]);
					account.Part ("loginReward").SetAttributeValue ("claimed", string.Empty);
				}
			}
			account = words.Length == 3 && words [0] == "guide" ? server.World.Find (words [1]) : null;
			if (account != null) {
				lock (server.World) {
					account.Part ("guide").SetAttributeValue ("rate", words [2]);
				}
			}
		}
		server.Stop ();
	}
}
