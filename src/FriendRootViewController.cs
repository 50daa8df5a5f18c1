using UnityEngine;

/// <summary>
/// Root of the friends screen: switches between the friend list and the invite view (the tab
/// buttons mFriendTab / mInviteTab), opening on the friend list, and sends the player on to the
/// mail screen to write to another player.
/// </summary>
public class FriendRootViewController : RootViewController
{
	public UIController mFriendView;
	public UIController mInviteView;
	public GameObject mFriendTab;
	public GameObject mInviteTab;
	public UIC_15_Friend mFriendUIC;
	public MailRootViewController mMailRoot;

	void Start ()
	{
		UIEventListener.Get (mFriendTab).onClick = delegate { SwitchFriendView (FriendViewType.FriendPanel); };
		UIEventListener.Get (mInviteTab).onClick = delegate { SwitchFriendView (FriendViewType.InvitePanel); };
	}

	/// <summary>The request panel has no view; it leaves the current view unchanged.</summary>
	public void SwitchFriendView (FriendViewType type)
	{
		if (type == FriendViewType.FriendPanel) {
			RequireSwitchView (mFriendView);
		} else if (type == FriendViewType.InvitePanel) {
			RequireSwitchView (mInviteView);
		}
	}

	protected override void ShowInitView ()
	{
		SwitchFriendView (FriendViewType.FriendPanel);
	}

	/// <summary>
	/// Opens the mail screen first (entering it resets it to the mail list), then its compose view
	/// addressed to roleName.
	/// </summary>
	public void RequireSendMailToPlayer (string roleName)
	{
		mFriendUIC.QuickSendMail ();
		mMailRoot.RequireSendMailToPlayer (roleName);
	}
}
