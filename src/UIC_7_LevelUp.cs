/*
 * Level-up screen for the hero whose id is in HEROID, which OnEnter and OnExit read, so it must be
 * set before switching to this screen.
 */
using UnityEngine;

public class UIC_7_LevelUp : UIC
{
	public UIC_0_Common UIC_Common;

	public HLU_ControlCenter mControlCenter;

	private long mHeroId;

	public long HEROID
	{
		get
		{
			return this.mHeroId;
		}
		set
		{
			this.mHeroId = value;
		}
	}

	private void OnDestroy()
	{
		this.UIC_Common = null;
		this.mControlCenter = null;
	}

	protected override void OnEnter()
	{
		// Sets up the shared common bar with this screen's localization key.
		this.UIC_Common.InitCommon(true, "4-11-1");
		if (this.mControlCenter != null)
		{
			this.mControlCenter.InitWithHeroId(this, this.HEROID);
		}
		if (UserGuide.Instance.MAINCITY != null)
		{
			UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInHeroLevelUp();
		}
		base.OnEnter();
	}

	protected override void OnExit()
	{
		if (this.mControlCenter != null)
		{
			this.mControlCenter.ClearAll();
		}
		// After clearing the control center, passes the hero's number to the hero info screen;
		// this requires Parent to be a UIC_Root that holds a UIC_6_HeroInfo.
		UIC_6_HeroInfo uIC_6_HeroInfo = (base.Parent as UIC_Root).GetUICByType(typeof(UIC_6_HeroInfo)) as UIC_6_HeroInfo;
		uIC_6_HeroInfo.SetHeroNo(Client.Instance().Data.TryGetHeroInfoReById(this.HEROID).getHeroNo().ToString());
		base.OnExit();
	}
}
