// Stand-in of the game's server: the login. A known account with its password gets its role
// (SERVER_LOGIN_RESP); an unknown one is created and gets its new role (SERVER_LOGINFIRST_RESP); a
// wrong password is refused. The role's basic info (SERVER_QUERYROLEINFO_RESP, the same fields)
// answers its query and is pushed by every handler that changes the role's values, before its own
// reply, as the client's replies carry no totals. The endless battle's coins, attempts and cost
// come from InfiniteHandler.
public static class LoginHandler
{
	/// <summary>"Wrong account or password." in the ErrorCode table.</summary>
	public const int WRONG_PASSWORD = 70103;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_LOGIN_REQ] = Login;
		server.Handlers [ServerMessage.SERVER_QUERYROLEINFO_REQ] = (session, body) => PushRole (session);
	}

	/// <summary>Sends the role as the account has it now.</summary>
	public static void PushRole (Session session)
	{
		LoginResp response = World.Message<LoginResp> (session.Account.Role);
		InfiniteHandler.Fill (session.Account, response);
		response.setResult (1);
		session.Send (ServerMessage.SERVER_QUERYROLEINFO_RESP, response);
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
		InfiniteHandler.Fill (account, response);
		response.setResult (1);
		session.Send (reply, response);
	}
}
