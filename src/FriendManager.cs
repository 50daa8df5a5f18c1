/// <summary>
/// Singleton that sends the friend and invite requests; FriendDataService receives the replies.
/// </summary>
public class FriendManager
{
	private static FriendManager _Instance;

	public static FriendManager Instance {
		get {
			if (_Instance == null)
				_Instance = new FriendManager ();
			return _Instance;
		}
	}

	/// <summary>size friends from startIndex, with the own signature and the friend count.</summary>
	public void RequireFriendList (int startIndex, int size)
	{
		QueryFriendInfoReq req = new QueryFriendInfoReq ();
		req.setStartIndex (startIndex);
		req.setSize (size);
		NetUtils.Send (ServerMessage.SERVER_FRIENDLIST_REQ, req, true);
	}

	public void RequireChangeSign (string sign)
	{
		SignUpdateReq req = new SignUpdateReq ();
		req.setNewSign (sign);
		NetUtils.Send (ServerMessage.SERVER_SIGNUPDATE_REQ, req, true);
	}

	/// <summary>roleIds: the friends' role ids joined by commas.</summary>
	public void RequireDelFriends (string roleIds)
	{
		DelFriendInfoReq req = new DelFriendInfoReq ();
		req.setRoleIds (roleIds);
		NetUtils.Send (ServerMessage.SERVER_DEALFRIEND_REQ, req, true);
	}

	/// <summary>manageType 1 gives the friend stamina, 2 takes the stamina the friend gave.</summary>
	public void RequireSendStrength (int roleId, byte manageType)
	{
		FriendPowerReq req = new FriendPowerReq ();
		req.setFriendRoleId (roleId);
		req.setManageType (manageType);
		NetUtils.Send (ServerMessage.SERVER_FRIENDPOWER_REQ, req, true);
	}

	/// <summary>The own family code, whether a code may still be entered, and the invite rewards.</summary>
	public void RequireInviteinfo ()
	{
		NetUtils.Send (ServerMessage.SERVER_QUERYINVITEINFO_REQ, true);
	}

	/// <summary>Enters the family code of the player who invited this one.</summary>
	public void AddFamilyCode (string familyCode)
	{
		AddInviteInfoReq req = new AddInviteInfoReq ();
		req.setFamilyCode (familyCode);
		NetUtils.Send (ServerMessage.SERVER_ADDINVITEINFO_REQ, req, true);
	}

	/// <summary>The players this one has invited.</summary>
	public void RequireInvitedDetail ()
	{
		NetUtils.Send (ServerMessage.SERVER_INVITEDETAIL_REQ, true);
	}

	/// <summary>Claims the invite reward of the given invite count.</summary>
	public void RequireReward (int inviteNum)
	{
		FriendActivityAwardReq req = new FriendActivityAwardReq ();
		req.setValue (inviteNum);
		NetUtils.Send (ServerMessage.SERVER_INVITEREWARD_REQ, req, true);
	}
}
