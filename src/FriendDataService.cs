using System.Collections.Generic;
using static Client;

/// <summary>
/// Singleton that receives the friend and invite replies, keeps the last friend list
/// (mFriendList, mTotalFriendCount) and calls the delegate the friend and invite views
/// subscribed. A result other than 1 is shown as its error text instead.
/// </summary>
public class FriendDataService
{
	public FriendListReqDelegate mQueryFrinedListDelegate;
	public FriendSendPowerRespDelegate mFriendSendPowerDelegate;
	public FriendDetailDelegate mFriendDetailDelegate;
	public InviteInfoDelegate mInviteInfoDelegate;
	public InviteRewardDelegate mInviteRewardDelegate;
	public FamilyCodeRespDelegate mFamilyCodeDelegate;
	public ChangeSignDelegate mChangeSignDelegate;

	public List<RoleForFriendInfoRe> mFriendList = new List<RoleForFriendInfoRe> ();
	public int mTotalFriendCount;

	private static FriendDataService _Instance;

	public static FriendDataService Instance {
		get {
			if (_Instance == null)
				_Instance = new FriendDataService ();
			return _Instance;
		}
	}

	/// <summary>The listeners are registered once, when the first view asks for the service.</summary>
	private FriendDataService ()
	{
		NetMessageDispather.addEventListener (ServerMessage.SERVER_FRIENDLIST_RESP, ServerFriendListResp);
		NetMessageDispather.addEventListener (ServerMessage.SERVER_SIGNUPDATE_RESP, ServerSignUpdateResp);
		NetMessageDispather.addEventListener (ServerMessage.SERVER_DEALFRIEND_RESP, ServerDelFriendResp);
		NetMessageDispather.addEventListener (ServerMessage.SERVER_FRIENDPOWER_RESP, ServerFriendPowerResp);
		NetMessageDispather.addEventListener (ServerMessage.SERVER_QUERYINVITEINFO_RESP, ServerInviteInfoResp);
		NetMessageDispather.addEventListener (ServerMessage.SERVER_ADDINVITEINFO_RESP, ServerAddInviteInfoResp);
		NetMessageDispather.addEventListener (ServerMessage.SERVER_INVITEDETAIL_RESP, ServerInviteDetailResp);
		NetMessageDispather.addEventListener (ServerMessage.SERVER_INVITEREWARD_RESP, ServerInviteRewardResp);
	}

	private bool Ok (int result)
	{
		if (result != 1) {
			PromptManager.Instance.Error (result);
			return false;
		}
		return true;
	}

	private void ServerFriendListResp (int messageId, object args)
	{
		QueryFriendInfoResp resp = (QueryFriendInfoResp)args;
		if (!Ok (resp.getResult ())) {
			return;
		}
		mFriendList.Clear ();
		foreach (object role in resp.getRoleInfo ()) {
			mFriendList.Add ((RoleForFriendInfoRe)role);
		}
		mTotalFriendCount = resp.getFriendCount ();
		if (mQueryFrinedListDelegate != null) {
			mQueryFrinedListDelegate (resp);
		}
	}

	/// <summary>The signature as the server keeps it goes back to the friend view.</summary>
	private void ServerSignUpdateResp (int messageId, object args)
	{
		SignUpdateResp resp = (SignUpdateResp)args;
		if (Ok (resp.getResult ()) && mChangeSignDelegate != null) {
			mChangeSignDelegate (resp.getSign ());
		}
	}

	/// <summary>Friend deletion: the view does not wait for it, only a refusal is shown.</summary>
	private void ServerDelFriendResp (int messageId, object args)
	{
		Ok (((DelFriendInfoResp)args).getResult ());
	}

	private void ServerFriendPowerResp (int messageId, object args)
	{
		FriendPowerResp resp = (FriendPowerResp)args;
		if (Ok (resp.getResult ()) && mFriendSendPowerDelegate != null) {
			mFriendSendPowerDelegate (resp);
		}
	}

	private void ServerInviteInfoResp (int messageId, object args)
	{
		QueryInviteInfoResp resp = (QueryInviteInfoResp)args;
		if (Ok (resp.getResult ()) && mInviteInfoDelegate != null) {
			mInviteInfoDelegate (resp);
		}
	}

	/// <summary>The invite view is told either way: a refused code shows the entry page again.</summary>
	private void ServerAddInviteInfoResp (int messageId, object args)
	{
		bool ok = Ok (((AddInviteInfoResp)args).getResult ());
		if (mFamilyCodeDelegate != null) {
			mFamilyCodeDelegate (ok);
		}
	}

	private void ServerInviteDetailResp (int messageId, object args)
	{
		FamilyRolesInfoResp resp = (FamilyRolesInfoResp)args;
		if (Ok (resp.getResult ()) && mFriendDetailDelegate != null) {
			mFriendDetailDelegate (resp);
		}
	}

	private void ServerInviteRewardResp (int messageId, object args)
	{
		ActivityAwardResp resp = (ActivityAwardResp)args;
		if (Ok (resp.getResult ()) && mInviteRewardDelegate != null) {
			mInviteRewardDelegate (resp);
		}
	}
}
