using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The result panel of a hero promotion on the hero info screen: Init shows the hero before and
/// after (portrait, name, name plate colour), asks the server for the heroes again (the promoted
/// hero has a new number), and when they arrive shows the promoted hero on the hero info screen.
/// A click on "CloseBtn" hides the panel.
/// </summary>
public class UpgradeHeroByFragmentResult : UIController
{
	public HeroDataShow mBeforeHero;
	public HeroDataShow mAfterHero;

	private UIC_6_HeroInfo mHeroInfo;
	private int mAfterHeroNo;
	private bool mEventInited;

	public void Init(long heroId, int beforeHeroNo, int afterHeroNo, UIC_6_HeroInfo heroInfo)
	{
		if (!mEventInited)
		{
			mEventInited = true;
			InitEvent();
		}
		mHeroInfo = heroInfo;
		mAfterHeroNo = afterHeroNo;
		ShowHero(mBeforeHero, beforeHeroNo);
		ShowHero(mAfterHero, afterHeroNo);
		gameObject.SetActive(true);
		HeroInfoState.Instance.SendHeroInfoMessage(0, OnHeroInfos);
	}

	private void ShowHero(HeroDataShow show, int heroNo)
	{
		HeroItemData data = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(heroNo.ToString());
		show.SetData(data.no, data.startLevel.ToString(), data.labelColor.ToString(), LocalizationManager.Instance.GetLocText(data.name), true);
	}

	private void OnHeroInfos(List<object> list)
	{
		HeroInfoState.Instance.RemoveHeroInfoRespEnventHandler(OnHeroInfos);
		Client.Instance().Data.RefreshHeroInfo(list);
		if (mHeroInfo != null && mHeroInfo.gameObject.activeInHierarchy)
		{
			mHeroInfo.SetHeroNo(mAfterHeroNo.ToString());
		}
	}

	protected override void ClickEvent(GameObject sender)
	{
		if (sender.name == "CloseBtn")
		{
			gameObject.SetActive(false);
		}
	}

	public override void ClearUIReferences()
	{
		HeroInfoState.Instance.RemoveHeroInfoRespEnventHandler(OnHeroInfos);
		mBeforeHero = null;
		mAfterHero = null;
		mHeroInfo = null;
	}
}
