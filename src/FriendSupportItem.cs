/*
 * Fills one row of a support-hero list from a FightHelpInfoRe. It shows the owner's name and hero
 * level, and the hero icon, star count, colour and quality sprites looked up by hero number in the
 * XMLManager hero table. It also shows the skill icon and localized skill name looked up by skill
 * number, the hp and fp bonuses, and a friend or stranger tag. Table entries that are missing are
 * logged and their sprite is hidden. The role id, hero number and owning controller are kept in
 * public fields.
 */
using System;
using UnityEngine;

public class FriendSupportItem : MonoBehaviour
{
	public UILabel  mLvLabel;
	public UILabel  mNameLabel;
	public UILabel  mSignLabel;
	public UILabel  mStarLabel;
	
	public UISprite mHeroSprite;
	public UISprite mSkillSprite;

	public int mRoleId;
	public int mRoleNo;

	public UILabel mFriendLabel;
	public UILabel mStrangerLabel;

	public UILabel mFpLabel;
	public UICheckbox mCheckBox;
	public UILabel mAddHpLabel;
	public UILabel mSkillLabel;

	public FriendSupportController mRootController;

	public UISprite mColorSprite;
	public UISprite mPinZhiSprite;
	
	// Use this for initialization
	void Start () {
		InitUI();
	}

	void InitUI()
	{
	}


	public void UpdateUIFromData(FightHelpInfoRe info, FriendSupportController rootController)
	{
		HeroXmlVO heroXml = XMLManager.getInstance().HeroXmlVOClass;
		HeroSkillXmlVO skillXml = XMLManager.getInstance().HeroSkillXmlClass;

		// mRoleId is set to -1 first and then replaced by the real id a few lines below.
		ResetItemState();
		
		mLvLabel.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-20-3") + info.getHeroLevel() ;

		mNameLabel.text = info.getRoleName();

		mRoleId = info.getRoleId();

		mRoleNo = info.getHeroNo();

		mRootController = rootController;



		string heroNo = info.getHeroNo().ToString();

		// When the hero number has no table entry, the hero icon is hidden and the star, colour
		// and quality elements keep whatever they showed before.
		if(heroXml.GetHeroItemData(heroNo) != null)
		{

			mHeroSprite.spriteName = CommonHelper.Instance.GetHeroSmallIconFromHeroNo(heroNo);

			int startLevel = heroXml.GetHeroItemData(heroNo).startLevel;

			mStarLabel.text = startLevel.ToString();

			int heroColor = heroXml.GetHeroItemData(heroNo).color;

			mColorSprite.spriteName = CommonHelper.Instance.GetColorSpriteNameFromColorType(heroColor);

			mPinZhiSprite.spriteName = CommonHelper.Instance.GetHeroColorSpriteFromHeroNo(info.getHeroNo());
		}
		else
		{
			Debug.LogError(heroNo + "not exit,check it");
			mHeroSprite.gameObject.SetActive(false);
		}//end	if



		string skillNo = info.getHeroSkillNo().ToString();

	
		if(skillXml.GetHeroSkill(skillNo) != null)
		{
			string iconStr = skillXml.GetHeroSkill (skillNo).Icon ;

			mSkillSprite.spriteName = iconStr;

		}else
		{

			Debug.LogError("hero:" + heroNo + ",with skill" + skillNo +"not exit ,check it");
			
			mSkillSprite.gameObject.SetActive(false);
		}//end	if


		int isFriend = info.getFriend();

		mFriendLabel.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-20-2");

		mStrangerLabel.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-20-1");


		mAddHpLabel.text = "hp+" + info.getHp();

		if(skillXml.GetHeroSkill(skillNo) != null)
		{
			// The skill Name field is a comma-separated list, and only its first entry is used as
			// the localization key; for example "a,b" looks up "a". This runs only when the skill
			// entry exists, otherwise mSkillLabel keeps its previous text.
			string[] SkillLocStr = skillXml.GetHeroSkill (skillNo).Name.Split (new char[] {','});
			
			string skillStr = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(SkillLocStr[0]);

			mSkillLabel.text = skillStr;
		}


		// A value of 1 shows the friend tag and 2 shows the stranger tag; any other value leaves
		// the visibility of both tags as it was.
		if(isFriend == 1)
		{
			mFriendLabel.gameObject.SetActive( true);
			mStrangerLabel.gameObject.SetActive(false);
		}
		else if(isFriend == 2)
		{
			mFriendLabel.gameObject.SetActive(false);
			mStrangerLabel.gameObject.SetActive(true);
		}

		mFpLabel.text = "+" + info.getFp().ToString();

	}//end	UpdateUIFromData

	// 重置角色Id
	void ResetItemState()
	{
		mRoleId = -1;



	}//end	ResetItemState



	void OnDestroy()
	{
		ClearUIRefrence();
	}//end	OnDestroy

	/// <summary>
	/// Nulls the serialized UI references when the object is destroyed.
	/// </summary>
	void ClearUIRefrence()
	{
		mLvLabel = null;
		mNameLabel = null;
		mSignLabel = null;
		mStarLabel = null;
		mHeroSprite = null;
		mSkillSprite = null;
		mFriendLabel = null;
		mStrangerLabel = null;
		mFpLabel = null;
		mCheckBox = null;
		mColorSprite = null;
		mPinZhiSprite = null;
	}
}
