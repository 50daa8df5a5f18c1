// Stand-in of the game's server: the role. A rename keeps the new roleName in the role, unless it is
// blank or another account's role bears it; a picture change keeps the hero's number as the role's
// iconName; a logout forgets the session's login. LevelUp raises the role's level and pushes the
// level-up (40987) with the values before and after, from the role and the account's stamina
// <force force upperLimit> (named as QueryForceResp's fields).
using System.Xml.Linq;

public static class RoleHandler
{
	/// <summary>"This name is already taken." in the ErrorCode table.</summary>
	public const int NAME_TAKEN = 70227;
	/// <summary>"The name cannot be empty." in the ErrorCode table.</summary>
	public const int NAME_EMPTY = 70228;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_CHANGENAME_REQ] = ChangeName;
		server.Handlers [ServerMessage.SERVER_CHANGEPIC_REQ] = ChangePicture;
		server.Handlers [ServerMessage.SERVER_LOGOUT_REQ] = Logout;
	}

	private static void ChangeName (Session session, byte[] body)
	{
		string name = GameServer.Decode<UpdateNameReq> (body).getRoleName ();
		UpdateNameResp response = new UpdateNameResp ();
		Account holder = session.Server.World.FindRole (name);
		if (string.IsNullOrWhiteSpace (name)) {
			response.setResult (NAME_EMPTY);
		} else if (holder != null && holder != session.Account) {
			response.setResult (NAME_TAKEN);
		} else {
			session.Account.Role.SetAttributeValue ("roleName", name);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_CHANGENAME_RESP, response);
	}

	/// <summary>The reply has no result: the client offers only the heroes the account owns.</summary>
	private static void ChangePicture (Session session, byte[] body)
	{
		session.Account.Role.SetAttributeValue ("iconName", GameServer.Decode<ChangePicReq> (body).getHeroNo ());
		session.Send (ServerMessage.SERVER_CHANGEPIC_RESP, new ChangePicResp ());
	}

	/// <summary>The client closes its connection right after; the answer has no body.</summary>
	private static void Logout (Session session, byte[] body)
	{
		session.Account = null;
		session.Send (ServerMessage.SERVER_LOGINOUT_RESP, null);
	}

	/// <summary>
	/// Raises the account's role to that level and pushes the level-up to its sessions. Each level
	/// gained raises the hero level cap and the stamina cap by one, and refills the stamina to the
	/// new cap if it is below.
	/// </summary>
	public static void LevelUp (GameServer server, Account account, int level)
	{
		PushRoleLevelUpResp push = new PushRoleLevelUpResp ();
		lock (server.World) {
			XElement role = account.Role;
			XElement force = account.Part ("force");
			int before = account.RoleValue ("level");
			int gained = level - before;
			int heroCap = account.RoleValue ("curHeroLevelLimit");
			int stamina = (int?)force.Attribute ("force") ?? 0;
			int staminaCap = (int?)force.Attribute ("upperLimit") ?? 0;
			push.setResult (1);
			push.setRoleLevelBefore (before);
			push.setRoleLevelCurrent (level);
			push.setHeroMaxLevelBeforeLevelUp (heroCap);
			push.setHeroMaxLevelAfterLevelUp (heroCap + gained);
			push.setForceBeforeLevelUp (stamina);
			push.setForceMaxBeforeLevelUp (staminaCap);
			push.setForceMaxAfterLevelUp (staminaCap + gained);
			push.setForceAfterLevelUp (System.Math.Max (stamina, staminaCap + gained));
			role.SetAttributeValue ("level", level);
			role.SetAttributeValue ("curHeroLevelLimit", push.getHeroMaxLevelAfterLevelUp ());
			force.SetAttributeValue ("force", push.getForceAfterLevelUp ());
			force.SetAttributeValue ("upperLimit", push.getForceMaxAfterLevelUp ());
		}
		server.Push (account, ServerMessage.SERVER_RoleLevelUp_RESP, push);
	}
}
