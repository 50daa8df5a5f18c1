/*
 * Root screen controller. On every activation it enters itself, adopts all SubUICs as children and
 * opens FirstSub or a pending tab from the client data. It also routes back clicks and tab
 * requests to sub screens found by their exact type.
 */
using System;
using UnityEngine;

public class UIC_Root : UIC
{
	public UIC FirstSub;

	public UIC[] SubUICs;

	private void OnDestroy()
	{
		for (int i = 0; i < this.SubUICs.Length; i++)
		{
			this.SubUICs[i] = null;
		}
		this.SubUICs = null;
		this.FirstSub = null;
	}

	private void OnEnable()
	{
		// Enter runs on each activation of the object, so the pending tab is checked every time
		// the root is shown.
		this.Enter();
	}

	public override void Enter()
	{
		base.Enter();
		Debug.Log("UIC_Root actived at " + Time.frameCount);
		for (int i = 0; i < this.SubUICs.Length; i++)
		{
			this.SubUICs[i].Parent = this;
		}
		ClientData data = Client.Instance().Data;
		if (data.DefaultTab == UIC_0_Common.Tabs.TBE)
		{
			// A pending unlocked building name is passed to the main city guide once and then
			// cleared.
			if (!(data.UnLockBuildingName == string.Empty))
			{
				if (UserGuide.Instance.MAINCITY != null)
				{
					UserGuide.Instance.MAINCITY.UnlockBuildingAcitved(data.UnLockBuildingName);
				}
				data.UnLockBuildingName = string.Empty;
			}
			this.SwitchUICTo(this.FirstSub);
		}
		else
		{
			// Opening FirstSub first makes it the LastUIC of the tab's screen, and resetting
			// DefaultTab makes the next activation open FirstSub. If FirstSub is already current,
			// this call only logs an error.
			this.SwitchUICTo(this.FirstSub);
			this.SwitchUICTo(data.DefaultTab);
			data.DefaultTab = UIC_0_Common.Tabs.TBE;
		}
	}

	public override void NotifyOnClick(GameObject sender)
	{
		base.NotifyOnClick(sender);
		// Any clicked object whose name contains BackButton or CommonBG counts as a back action.
		if (sender.name.Contains("BackButton") || sender.name.Contains("CommonBG"))
		{
			if (base.CurrUIC.GetType() == typeof(UIC_7_LevelUp) || base.CurrUIC.GetType() == typeof(UIC_19_Records) || base.CurrUIC.GetType() == typeof(UIC_HeroSelection))
			{
				if (UserGuide.Instance.MAINCITY != null)
				{
					UserGuide.Instance.MAINCITY.ExitCurGuide();
				}
			}
			if (base.CurrUIC.GetType() == typeof(UIC_6_HeroInfo))
			{
				// From hero info, back returns to the hero list if the previous screen was one of
				// these four, and to FirstSub otherwise.
				if (base.LastUIC.GetType() == typeof(UIC_5_Heros) || base.LastUIC.GetType() == typeof(UIC_7_LevelUp) || base.LastUIC.GetType() == typeof(UIC_33_GetTreasure) || base.LastUIC.GetType() == typeof(UIC_37_TroopLevelUp))
				{
					this.SwitchUICTo(this.GetUICByType(typeof(UIC_5_Heros)));
				}
				else
				{
					this.SwitchUICTo(this.FirstSub);
				}
			}
			else if (base.CurrUIC.GetType() != typeof(UIC_27_SaleForMoney))
			{
				// Reached for every screen except hero info and UIC_27_SaleForMoney, which back
				// clicks leave unchanged. The level-up screens return to hero info and all others
				// return to FirstSub.
				if (base.CurrUIC.GetType() == typeof(UIC_19_Records))
				{
					this.SwitchUICTo(this.FirstSub);
				}
				else if (base.CurrUIC.GetType() == typeof(UIC_7_LevelUp))
				{
					this.SwitchUICTo(this.GetUICByType(typeof(UIC_6_HeroInfo)));
				}
				else if (base.CurrUIC.GetType() == typeof(UIC_37_TroopLevelUp))
				{
					this.SwitchUICTo(this.GetUICByType(typeof(UIC_6_HeroInfo)));
				}
				else
				{
					this.SwitchUICTo(this.FirstSub);
				}
			}
		}
	}

	public void Return()
	{
		// Compares exact types, so nothing happens while a screen of FirstSub's type is current.
		if (base.CurrUIC.GetType() != this.FirstSub.GetType())
		{
			this.SwitchUICTo(this.FirstSub);
		}
	}

	public void SwitchUICTo(UIC_0_Common.Tabs tab)
	{
		switch (tab)
		{
		case UIC_0_Common.Tabs.BattleConfig:
			this.SwitchUICTo(this.GetUICByType(typeof(UIC_2_BattleConfig)));
			break;
		case UIC_0_Common.Tabs.DragonArea:
			this.SwitchUICTo(this.GetUICByType(typeof(UIC_20_Charge)));
			break;
		case UIC_0_Common.Tabs.HeroEvolution:
			this.SwitchUICTo(this.GetUICByType(typeof(UIC_19_Records)));
			break;
		case UIC_0_Common.Tabs.HeroGroup:
			this.SwitchUICTo(this.GetUICByType(typeof(UIC_5_Heros)));
			break;
		case UIC_0_Common.Tabs.HeroLevelUp:
			this.SwitchUICTo(this.GetUICByType(typeof(UIC_7_LevelUp)));
			break;
		case UIC_0_Common.Tabs.HeroSwitch:
			this.SwitchUICTo(this.GetUICByType(typeof(UIC_16_Shop)));
			break;
		default:
			// HeroCollection shares the shop with HeroSwitch, and Recharge shares the charge
			// screen with DragonArea. Tabs not listed here, TBE included, change nothing.
			if (tab != UIC_0_Common.Tabs.HeroCollection)
			{
				if (tab != UIC_0_Common.Tabs.Recharge)
				{
					if (tab == UIC_0_Common.Tabs.ActivityEveryDay)
					{
						this.SwitchUICTo(this.GetUICByType(typeof(UIC_22_AcivityEveryDay)));
					}
					else if (tab == UIC_0_Common.Tabs.ActivityAchievement)
					{
						this.SwitchUICTo(this.GetUICByType(typeof(UIC_23_AcivityAchievement)));
					}
					else if (tab == UIC_0_Common.Tabs.ActivityTimeLimit)
					{
						this.SwitchUICTo(this.GetUICByType(typeof(UIC_24_ActivityTimeLimit)));
					}
					else if (tab == UIC_0_Common.Tabs.StuffGroup)
					{
						this.SwitchUICTo(this.GetUICByType(typeof(UIC_26_StuffPage)));
					}
					else if (tab == UIC_0_Common.Tabs.PropGroup)
					{
						this.SwitchUICTo(this.GetUICByType(typeof(UIC_30_Props)));
					}
					else if (tab == UIC_0_Common.Tabs.TroopGroup)
					{
						this.SwitchUICTo(this.GetUICByType(typeof(UIC_1_Troops)));
					}
				}
				else
				{
					this.SwitchUICTo(this.GetUICByType(typeof(UIC_20_Charge)));
				}
			}
			else
			{
				this.SwitchUICTo(this.GetUICByType(typeof(UIC_16_Shop)));
			}
			break;
		}
	}

	public UIC GetUICByType(Type type)
	{
		for (int i = 0; i < this.SubUICs.Length; i++)
		{
			// Exact type match, so subclasses are not found; a missing type returns null, which
			// SwitchUICTo ignores.
			if (this.SubUICs[i].GetType() == type)
			{
				return this.SubUICs[i];
			}
		}
		return null;
	}

	public void SwitchUICToType(Type type)
	{
		for (int i = 0; i < this.SubUICs.Length; i++)
		{
			if (this.SubUICs[i].GetType() == type)
			{
				this.SwitchUICTo(this.SubUICs[i]);
				return;
			}
		}
		// Falls back to FirstSub when no sub screen has the requested type.
		this.SwitchUICTo(this.FirstSub);
	}
}
