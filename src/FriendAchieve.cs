using UnityEngine;

/// <summary>
/// One invite reward row: how many invited players must reach which level, how many have, the
/// reward hero and skill, and the claim button ("ButtonReward"), shown while the reward can be
/// claimed; a claimed reward shows mAlready instead.
/// </summary>
public class FriendAchieve : UIController
{
	public UILabel mNumLabel;
	public UILabel mLevelLabel;
	public UILabel mProgressLabel;
	public UISprite mHeroSprite;
	public UISprite mSkillSprite;
	public GameObject mRewardBtn;
	public GameObject mAlready;

	int mInviteNum;
	InviteViewController mRootController;

	void Start ()
	{
		InitEvent ();
	}

	/// <summary>inviteNum is the reward's invite count, sent back when it is claimed.</summary>
	public void UpdataData (ActivityInviteInfoRe info, int inviteNum, InviteViewController root)
	{
		mInviteNum = inviteNum;
		mRootController = root;
		mNumLabel.text = inviteNum.ToString ();
		mLevelLabel.text = "Lv." + info.getActivityLevel ();
		mProgressLabel.text = info.getInviteNum () + "/" + info.getActivityInviteNum ();
		mHeroSprite.spriteName = CommonHelper.Instance.GetHeroSmallIconFromHeroNo (info.getHeroNo ().ToString ());
		mSkillSprite.spriteName = XMLManager.Instance.HeroSkillXmlClass.GetHeroSkill (info.getHeroSkillNo ().ToString ()).Icon;
		mRewardBtn.SetActive (info.getCanAward () == 1 && info.getIsAward () == 0);
		mAlready.SetActive (info.getIsAward () == 1);
	}

	/// <summary>The claim went through: the button gives way to the claimed mark.</summary>
	public void RewardCallBack (bool success)
	{
		if (success) {
			mRewardBtn.SetActive (false);
			mAlready.SetActive (true);
		}
	}

	protected override void ClickEvent (GameObject sender)
	{
		if (sender.name.Equals ("ButtonReward")) {
			mRootController.RequireReward (mInviteNum);
		}
	}
}
