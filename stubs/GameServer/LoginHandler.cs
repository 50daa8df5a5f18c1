// Stand-in of the game's server: the login. A known account with its password gets its role
// (SERVER_LOGIN_RESP); an unknown one is created and gets its new role (SERVER_LOGINFIRST_RESP); a
// wrong password is refused.
public static class LoginHandler
{
	/// <summary>"Wrong account or password." in the ErrorCode table.</summary>
	public const int WRONG_PASSWORD = 70103;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_LOGIN_REQ] = Login;
	}

	private static void Login (Session session, byte[] body)
	{
		LoginReq request = GameServer.Decode<LoginReq> (body);
		World world = session.Server.World;
		Account account = world.Find (request.getAccount ());
		int reply = ServerMessage.SERVER_LOGIN_RESP;
		if (account == null) {
			account = world.Create (request.getAccount (), request.getPassword ());
			reply = ServerMessage.SERVER_LOGINFIRST_RESP;
		} else if (account.Password != request.getPassword ()) {
			LoginResp refused = new LoginResp ();
			refused.setResult (WRONG_PASSWORD);
			session.Send (ServerMessage.SERVER_LOGIN_RESP, refused);
			return;
		}
		session.Account = account;
		LoginResp response = World.Message<LoginResp> (account.Role);
		response.setResult (1);
		session.Send (reply, response);
	}
}
