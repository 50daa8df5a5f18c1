using UnityEngine;

/// <summary>
/// The hero level-up screen (UIC_7_LevelUp): shows the hero's icon, its level against the level it
/// may reach, its HP and attack, and the coins the next level costs (HeroUpgrade, red when the
/// role has fewer). "LevelUpBtn" raises the hero one level (41239 HeroLevelUpReq); the reply
/// (41240) updates the hero and the role's coins and animates the changes. The guide may arm a
/// trigger (SetLevelTrigger) that fires when a level-up brings the hero to a given level.
/// </summary>
public class HLU_ControlCenter : UIController
{
	public delegate void LevelTriggerCallback();

	public HIHeroIconShow mHeroIcon;
	public HeroLevelChangesAni mLevelChanges;
	public UILabel mCostLabel;
	public GameObject mLevelUpBtn;

	private UIC_7_LevelUp mUIC;
	private QueryHeroInfoRe mHero;
	private HeroItemData mHeroData;
	private bool mWaitingReply;
	private bool mEventInited;

	private int mTriggerLevel;
	private int mTriggerId;
	private LevelTriggerCallback mTriggerCallback;

	public void InitWithHeroId(UIC_7_LevelUp uic, long heroId)
	{
		mUIC = uic;
		mHero = Client.Instance().Data.TryGetHeroInfoReById(heroId);
		mHeroData = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(mHero.getHeroNo().ToString());
		if (!mEventInited)
		{
			mEventInited = true;
			InitEvent();
		}
		Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_HEROLEVELUP_RESP, OnHeroLevelUpResp);

		Object prefab = null;
		string iconName = string.Empty;
		MainCityPreloadManager.Instance.GetIconPrefabByHeroNo(mHeroData.no, 0, ref prefab, ref iconName);
		mHeroIcon.mHeroIconSprite.spriteName = iconName;
		mHeroIcon.mHeroQualitySprite.spriteName = TaijiTools.HeroFrameColorSpriteNames[mHeroData.color - 1];
		mHeroIcon.mStarSprite.spriteName = TaijiTools.HeroIconStarsSpriteNames[mHeroData.startLevel - 1];
		mHeroIcon.mTroopSprite.spriteName = TaijiTools.TroopSimpleIconSpriteNames[CommonHelper.Instance.GetSoldierTypeByNo(mHeroData.SoldierType) - 1];
		int maxLevel = RoleDataService.Instance.GetHeroMaxLevel(mHeroData);
		mLevelChanges.SetValues(mHero.getHeroLevel(), maxLevel, mHero.getPower(), mHero.getStrength(), mHero.getGuild(), LevelRatio(mHero.getHeroLevel(), maxLevel));
		ShowLevelAndCost();
	}

	/// <summary>Stops listening and forgets the hero and any armed trigger (the screen is left).</summary>
	public void ClearAll()
	{
		Client.NetMessageDispather.removeEventListener(ServerMessage.SERVER_HEROLEVELUP_RESP);
		mWaitingReply = false;
		mUIC = null;
		mHero = null;
		mHeroData = null;
		mTriggerCallback = null;
	}

	/// <summary>
	/// Arms the guide's trigger: once a level-up brings the hero to level propNo or above, plot
	/// trigger triggerId plays and callback runs after it (at once when no plot plays).
	/// </summary>
	public void SetLevelTrigger(int propNo, int triggerId, LevelTriggerCallback callback)
	{
		mTriggerLevel = propNo;
		mTriggerId = triggerId;
		mTriggerCallback = callback;
	}

	protected override void ClickEvent(GameObject sender)
	{
		if (sender.name != "LevelUpBtn" || mHero == null || mWaitingReply)
		{
			return;
		}
		if (XMLManager.Instance.HeroUpgradeXmlClass.GetCostForNextLevel(mHero.getHeroLevel()) > RoleDataService.Instance.M_RoleData.m_Coin)
		{
			// The same text as the hero summon screen (UIC_35_GetHero).
			PromptManager.Instance.ShowText("金币不足", false, null);
			return;
		}
		mWaitingReply = true;
		PromptManager.Instance.ShowConnectToServer();
		HeroLevelUpReq req = new HeroLevelUpReq();
		req.setHeroId(mHero.getHeroId());
		NetUtils.Send(ServerMessage.SERVER_HEROLEVELUP_REQ, req, true);
	}

	private void OnHeroLevelUpResp(int messageId, object args)
	{
		PromptManager.Instance.HideConnectToServer();
		mWaitingReply = false;
		HeroLevelUpResp resp = (HeroLevelUpResp)args;
		int result = resp.getResult();
		if (result == 10008)
		{
			Client.Instance().SendAutoLoginMessage();
			return;
		}
		if (result != 1)
		{
			PromptManager.Instance.Error(result);
			return;
		}
		QueryHeroInfoRe hero = Client.Instance().Data.TryGetHeroInfoReById(resp.getHeroId());
		int oldLevel = hero.getHeroLevel();
		hero.setHeroLevel(resp.getHeroLevel());
		hero.setPower(resp.getPower());
		hero.setStrength(resp.getStrength());
		hero.setGuild(resp.getGuild());
		RoleDataService.Instance.M_RoleData.m_Coin = resp.getCoin();
		if (hero != mHero)
		{
			return;
		}
		int maxLevel = RoleDataService.Instance.GetHeroMaxLevel(mHeroData);
		mLevelChanges.SetAnimation(mHeroData.no, oldLevel, maxLevel, hero.getHeroLevel(), maxLevel, LevelRatio(oldLevel, maxLevel), LevelRatio(hero.getHeroLevel(), maxLevel));
		ShowLevelAndCost();
		if (mTriggerCallback != null && hero.getHeroLevel() >= mTriggerLevel)
		{
			LevelTriggerCallback callback = mTriggerCallback;
			mTriggerCallback = null;
			if (!PlotManager.Instance.PlotTrigger(mTriggerId, delegate(int plotId) { callback(); }))
			{
				callback();
			}
		}
	}

	private void ShowLevelAndCost()
	{
		int level = mHero.getHeroLevel();
		mHeroIcon.mHeroLevelLabel.text = level.ToString();
		bool canLevelUp = level < RoleDataService.Instance.GetHeroMaxLevel(mHeroData);
		mLevelUpBtn.SetActive(canLevelUp);
		if (canLevelUp)
		{
			int cost = XMLManager.Instance.HeroUpgradeXmlClass.GetCostForNextLevel(level);
			mCostLabel.text = cost > RoleDataService.Instance.M_RoleData.m_Coin ? TaijiTools.ColorRed + cost + TaijiTools.ColorEnd : cost.ToString();
		}
		else
		{
			mCostLabel.text = string.Empty;
		}
	}

	/// <summary>The bar shows how far the hero is on the way to the level it may reach.</summary>
	private static float LevelRatio(int level, int maxLevel)
	{
		return maxLevel > 0 ? Mathf.Min(1f, (float)level / maxLevel) : 1f;
	}

	public override void ClearUIReferences()
	{
		mHeroIcon = null;
		mLevelChanges = null;
		mCostLabel = null;
		mLevelUpBtn = null;
	}
}
