using UnityEngine;

/// <summary>
/// One row of the friend list: the friend's portrait, name, level and signature, an online mark
/// or the time last seen, the buttons to give stamina ("ButtonSendPower") and to take the
/// stamina the friend gave ("ButtonReceivePower"), the button to write to the friend
/// ("ButtonMail"), and the delete checkbox of edit mode. Rows
/// are reused by role id and refilled.
/// </summary>
public class FriendItem : UIController
{
	public UISprite mHeroSprite;
	public UILabel mNameLabel;
	public UILabel mLvLabel;
	public UILabel mSignLabel;
	public UILabel mLogoutLabel;
	public GameObject mOnline;
	public GameObject mSendPowerBtn;
	public GameObject mReceivePowerBtn;
	public UICheckbox mDelMark;

	int mRoleId;
	FriendViewController mRootController;

	void Start ()
	{
		InitEvent ();
	}

	public void UpdateUIFromData (RoleForFriendInfoRe info, FriendViewController root)
	{
		mRoleId = info.getRoleId ();
		mRootController = root;
		mHeroSprite.spriteName = CommonHelper.Instance.GetHeroSmallIconFromHeroNo (info.getHeroNo ().ToString ());
		mNameLabel.text = info.getRoleName ();
		mLvLabel.text = "Lv." + info.getRoleLevel ();
		mSignLabel.text = info.getSign ();
		// loginStatus 1: online now; otherwise the time of the last logout.
		bool online = info.getLoginStatus () == 1;
		mOnline.SetActive (online);
		mLogoutLabel.text = online ? string.Empty : CommonHelper.Instance.GetRequiredTimeString (info.getLogoutTime ());
		// 1: stamina can be given today / stamina from the friend waits to be taken.
		mSendPowerBtn.SetActive (info.getSendPower () == 1);
		mReceivePowerBtn.SetActive (info.getReceivePower () == 1);
		// A reused row may still be checked from an earlier edit.
		mDelMark.isChecked = false;
		mDelMark.gameObject.SetActive (false);
	}

	public void RequireEdit ()
	{
		mDelMark.gameObject.SetActive (true);
	}

	/// <summary>The friend was deleted: the row goes.</summary>
	public void DeleteItem ()
	{
		Destroy (gameObject);
	}

	protected override void ClickEvent (GameObject sender)
	{
		if (sender.name.Equals ("ButtonSendPower")) {
			mRootController.RequireSendStrength (mRoleId, 1);
		} else if (sender.name.Equals ("ButtonReceivePower")) {
			mRootController.RequireSendStrength (mRoleId, 2);
		} else if (sender.name.Equals ("ButtonMail")) {
			mRootController.mFriendRoot.RequireSendMailToPlayer (mNameLabel.text);
		}
	}
}
