/// <summary>
/// The socket's settings: the address of the game server, as GameConfig holds it once the player
/// has picked a server.
/// </summary>
public class Config
{
	private static Config instance;

	public string ServerIp = string.Empty;
	public int ServerPort;

	public static Config getInstance ()
	{
		if (instance == null) {
			instance = new Config ();
		}
		return instance;
	}

	public void loadConfig ()
	{
		if (GameConfig.Instance != null) {
			ServerIp = GameConfig.Instance.GAME_SERVER_IP;
			ServerPort = GameConfig.Instance.GAME_SERVER_PORT;
		}
	}
}
