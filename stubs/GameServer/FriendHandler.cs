// Stand-in of the game's server: friends and invites. Each account's friends are its <friends sign
// friendMax> element with <friend roleId sentDate received> rows: the signature, the list's cap,
// and per friend the day stamina was last given to them and the stamina they gave that waits to be
// taken. A friend row shows the friend's role (its iconName as the portrait), signature and
// whether a client is logged in with it. Giving stamina raises the friend's <force force> by
// GiftForce at once, once a day, and marks it on the friend's row of the giver; taking it answers
// with how much was given and clears the mark. Deleting a friend removes both rows. The invite part
// is <invite familyCode invitedBy> (familyCode by default "F" and the roleId) with <award
// activityInviteNum activityLevel heroNo heroSkillNo coin claimed> rows: a reward can be claimed once
// activityInviteNum of the players who entered this family code have reached activityLevel, and
// gives its coin (gold coins); a code is entered once, and never the own or an unknown one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public static class FriendHandler
{
	/// <summary>"You gave this friend stamina today already." in the ErrorCode table.</summary>
	public const int GIVEN_TODAY = 70521;
	/// <summary>"This friend has given you no stamina." in the ErrorCode table.</summary>
	public const int NOTHING_TO_TAKE = 70522;
	/// <summary>"This family code is wrong." in the ErrorCode table (unknown or own).</summary>
	public const int WRONG_CODE = 70523;
	/// <summary>"You have entered a family code already." in the ErrorCode table.</summary>
	public const int CODE_ENTERED = 70524;
	/// <summary>"This reward cannot be claimed." in the ErrorCode table.</summary>
	public const int REWARD_NOT_READY = 70525;
	/// <summary>The stamina a gift gives.</summary>
	public const int GiftForce = 5;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_FRIENDLIST_REQ] = List;
		server.Handlers [ServerMessage.SERVER_SIGNUPDATE_REQ] = ChangeSign;
		server.Handlers [ServerMessage.SERVER_DEALFRIEND_REQ] = Delete;
		server.Handlers [ServerMessage.SERVER_FRIENDPOWER_REQ] = Stamina;
		server.Handlers [ServerMessage.SERVER_QUERYINVITEINFO_REQ] = InviteInfo;
		server.Handlers [ServerMessage.SERVER_ADDINVITEINFO_REQ] = EnterCode;
		server.Handlers [ServerMessage.SERVER_INVITEREWARD_REQ] = Reward;
		server.Handlers [ServerMessage.SERVER_INVITEDETAIL_REQ] = Invited;
	}

	private static Account ByRoleId (World world, int roleId)
	{
		return world.Accounts ().FirstOrDefault (a => a.RoleValue ("roleId") == roleId);
	}

	private static XElement Friend (Account account, int roleId)
	{
		return account.Part ("friends").Elements ("friend").FirstOrDefault (f => (int)f.Attribute ("roleId") == roleId);
	}

	private static void List (Session session, byte[] body)
	{
		QueryFriendInfoReq request = GameServer.Decode<QueryFriendInfoReq> (body);
		XElement friends = session.Account.Part ("friends");
		List<object> rows = new List<object> ();
		foreach (XElement row in friends.Elements ("friend")) {
			Account friend = ByRoleId (session.Server.World, (int)row.Attribute ("roleId"));
			if (friend == null) {
				continue;
			}
			RoleForFriendInfoRe info = new RoleForFriendInfoRe ();
			info.setRoleId (friend.RoleValue ("roleId"));
			info.setRoleName ((string)friend.Role.Attribute ("roleName"));
			info.setHeroNo (friend.RoleValue ("iconName"));
			info.setRoleLevel (friend.RoleValue ("level"));
			info.setLoginStatus (session.Server.Online (friend) ? 1 : 0);
			info.setLogoutTime ((long?)friend.Role.Attribute ("logoutTime") ?? 0);
			info.setSign ((string)friend.Part ("friends").Attribute ("sign") ?? string.Empty);
			info.setSendPower ((byte)((string)row.Attribute ("sentDate") == ActivityHandler.Today ? 0 : 1));
			info.setReceivePower ((byte)(((int?)row.Attribute ("received") ?? 0) > 0 ? 1 : 0));
			rows.Add (info);
		}
		QueryFriendInfoResp response = new QueryFriendInfoResp ();
		response.setResult (1);
		response.setFriendCount (rows.Count);
		response.setFriendMax ((int?)friends.Attribute ("friendMax") ?? 50);
		response.setSign ((string)friends.Attribute ("sign") ?? string.Empty);
		response.setRoleInfo (rows.Skip (request.getStartIndex ()).Take (request.getSize ()).ToList ());
		response.setRoleInfoCount (response.getRoleInfo ().Count);
		session.Send (ServerMessage.SERVER_FRIENDLIST_RESP, response);
	}

	private static void ChangeSign (Session session, byte[] body)
	{
		string sign = GameServer.Decode<SignUpdateReq> (body).getNewSign ();
		session.Account.Part ("friends").SetAttributeValue ("sign", sign);
		SignUpdateResp response = new SignUpdateResp ();
		response.setResult (1);
		response.setSign (sign);
		session.Send (ServerMessage.SERVER_SIGNUPDATE_RESP, response);
	}

	/// <summary>roleIds: the friends' role ids joined by commas; each friendship goes on both sides.</summary>
	private static void Delete (Session session, byte[] body)
	{
		foreach (string id in GameServer.Decode<DelFriendInfoReq> (body).getRoleIds ().Split (new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) {
			int roleId = int.Parse (id);
			XElement row = Friend (session.Account, roleId);
			if (row != null) {
				row.Remove ();
			}
			Account friend = ByRoleId (session.Server.World, roleId);
			XElement back = friend == null ? null : Friend (friend, session.Account.RoleValue ("roleId"));
			if (back != null) {
				back.Remove ();
			}
		}
		DelFriendInfoResp response = new DelFriendInfoResp ();
		response.setResult (1);
		session.Send (ServerMessage.SERVER_DEALFRIEND_RESP, response);
	}

	/// <summary>manageType 1 gives the friend stamina, 2 takes the stamina the friend gave.</summary>
	private static void Stamina (Session session, byte[] body)
	{
		FriendPowerReq request = GameServer.Decode<FriendPowerReq> (body);
		XElement row = Friend (session.Account, request.getFriendRoleId ());
		Account friend = ByRoleId (session.Server.World, request.getFriendRoleId ());
		FriendPowerResp response = new FriendPowerResp ();
		response.setManageType (request.getManageType ());
		if (request.getManageType () == 1) {
			if (row == null || friend == null || (string)row.Attribute ("sentDate") == ActivityHandler.Today) {
				response.setResult (GIVEN_TODAY);
			} else {
				XElement force = friend.Part ("force");
				force.SetAttributeValue ("force", ((int?)force.Attribute ("force") ?? 0) + GiftForce);
				row.SetAttributeValue ("sentDate", ActivityHandler.Today);
				XElement back = Friend (friend, session.Account.RoleValue ("roleId"));
				if (back != null) {
					back.SetAttributeValue ("received", ((int?)back.Attribute ("received") ?? 0) + GiftForce);
				}
				response.setForce (GiftForce);
				response.setResult (1);
			}
		} else {
			int received = row == null ? 0 : (int?)row.Attribute ("received") ?? 0;
			if (received <= 0) {
				response.setResult (NOTHING_TO_TAKE);
			} else {
				row.SetAttributeValue ("received", 0);
				response.setForce (received);
				response.setResult (1);
			}
		}
		session.Send (ServerMessage.SERVER_FRIENDPOWER_RESP, response);
	}

	private static XElement Invite (Account account)
	{
		XElement invite = account.Part ("invite");
		if (invite.Attribute ("familyCode") == null) {
			invite.SetAttributeValue ("familyCode", "F" + account.RoleValue ("roleId"));
		}
		return invite;
	}

	/// <summary>The accounts that entered this account's family code.</summary>
	private static List<Account> InvitedBy (World world, Account account)
	{
		string code = (string)Invite (account).Attribute ("familyCode");
		return world.Accounts ().Where (a => (string)a.Part ("invite").Attribute ("invitedBy") == code).ToList ();
	}

	private static ActivityInviteInfoRe Award (World world, Account account, XElement row)
	{
		ActivityInviteInfoRe info = World.Message<ActivityInviteInfoRe> (row);
		info.setInviteNum (InvitedBy (world, account).Count (a => a.RoleValue ("level") >= info.getActivityLevel ()));
		info.setCanAward ((byte)(info.getInviteNum () >= info.getActivityInviteNum () ? 1 : 0));
		info.setIsAward ((byte)((string)row.Attribute ("claimed") == "1" ? 1 : 0));
		return info;
	}

	private static void InviteInfo (Session session, byte[] body)
	{
		XElement invite = Invite (session.Account);
		QueryInviteInfoResp response = new QueryInviteInfoResp ();
		response.setResult (1);
		response.setFamilyCode ((string)invite.Attribute ("familyCode"));
		response.setCanBeInvite ((byte)(string.IsNullOrEmpty ((string)invite.Attribute ("invitedBy")) ? 1 : 0));
		response.setAwardInfo (invite.Elements ("award").Select (row => (object)Award (session.Server.World, session.Account, row)).ToList ());
		response.setAwardInfoCount (response.getAwardInfo ().Count);
		session.Send (ServerMessage.SERVER_QUERYINVITEINFO_RESP, response);
	}

	private static void EnterCode (Session session, byte[] body)
	{
		string code = GameServer.Decode<AddInviteInfoReq> (body).getFamilyCode ();
		XElement invite = Invite (session.Account);
		AddInviteInfoResp response = new AddInviteInfoResp ();
		bool known = session.Server.World.Accounts ().Any (a => a != session.Account && (string)Invite (a).Attribute ("familyCode") == code);
		if (!string.IsNullOrEmpty ((string)invite.Attribute ("invitedBy"))) {
			response.setResult (CODE_ENTERED);
		} else if (!known) {
			response.setResult (WRONG_CODE);
		} else {
			invite.SetAttributeValue ("invitedBy", code);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_ADDINVITEINFO_RESP, response);
	}

	/// <summary>value: the reward's invite count. Hands out its gold coins and pushes the role.</summary>
	private static void Reward (Session session, byte[] body)
	{
		int value = GameServer.Decode<FriendActivityAwardReq> (body).getValue ();
		XElement row = Invite (session.Account).Elements ("award").FirstOrDefault (a => (int)a.Attribute ("activityInviteNum") == value);
		ActivityAwardResp response = new ActivityAwardResp ();
		response.setValue (value);
		response.setRewardInfo (string.Empty);
		response.setRewardList (new List<object> ());
		ActivityInviteInfoRe award = row == null ? null : Award (session.Server.World, session.Account, row);
		if (award == null || award.getCanAward () == 0 || award.getIsAward () == 1) {
			response.setResult (REWARD_NOT_READY);
		} else {
			int coin = (int)row.Attribute ("coin");
			row.SetAttributeValue ("claimed", "1");
			session.Account.AddToRole ("coin", coin);
			response.setRewardInfo ("4-17-3");
			ActivityAwardInfoRe amount = new ActivityAwardInfoRe ();
			amount.setValue (coin.ToString ());
			response.getRewardList ().Add (amount);
			response.setRewardListSize (1);
			response.setResult (1);
			LoginHandler.PushRole (session);
		}
		session.Send (ServerMessage.SERVER_INVITEREWARD_RESP, response);
	}

	private static void Invited (Session session, byte[] body)
	{
		FamilyRolesInfoResp response = new FamilyRolesInfoResp ();
		response.setResult (1);
		response.setFamilyRolesInfo (InvitedBy (session.Server.World, session.Account).Select (a => {
			FamilyRolesInfoRe info = new FamilyRolesInfoRe ();
			info.setRoleId (a.RoleValue ("roleId"));
			info.setRoleName ((string)a.Role.Attribute ("roleName"));
			info.setRoleLevel (a.RoleValue ("level"));
			return (object)info;
		}).ToList ());
		response.setFamilyRolesInfoCount (response.getFamilyRolesInfo ().Count);
		session.Send (ServerMessage.SERVER_INVITEDETAIL_RESP, response);
	}
}
