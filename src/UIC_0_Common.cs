/*
 * Shared top bar used by screens. It shows the back-button row, an optional localized title and
 * three currency labels taken from RoleDataService. Enter refreshes the labels and subscribes to
 * role-data updates; Exit unsubscribes, so the two must be called in pairs. Clicks on the back
 * button or background are passed to Parent. Add-coin shows a panel, and add-gold switches to the
 * charge screen through UIC_Root. Several members have empty bodies.
 */
using System;
using UnityEngine;

public class UIC_0_Common : UIC
{
	/// <summary>
	/// GetTabByType returns null for every one of these tabs.
	/// </summary>
	public enum Tabs
	{
		BattleConfig,
		HeroGroup,
		TroopGroup,
		Tower,
		HeroLevelUp,
		HeroEvolution,
		HeroSwitch,
		DragonArea,
		HeroCollection,
		MonsterGroup,
		LotteryGamble,      // 0xA
		Recharge,
		ActivityEveryDay,
		ActivityAchievement,
		ActivityTimeLimit,
		StuffGroup,
		PropGroup,
		TBE,
		Heros, MarchGroup, Equip
	}

	public UILabel Num_1;
	
	public UILabel Num_2;
	
	public UILabel Num_3;
	
	public OnPressWindow OPW;
	
	public GameObject BackBtn;
	
	public DataServiceUpdate DataService;
	
	public GameObject AddCoinPanelRoot;
	
	public GameObject TitlePanelRoot;
	
	public UILabel TitleLabel;

	/// <summary>
	/// head and tail wrap each number in NGUI colour markup, so gold 250 shows as "[ffffff]250[-]".
	/// </summary>
	private string head = "[ffffff]";

	private string tail = "[-]";

	private void RequestActivityDot()
	{
	}

	private void OnDestroy()
	{
		this.Num_1 = null;
		this.Num_2 = null;
		this.Num_3 = null;
		this.OPW = null;
		this.BackBtn = null;
		this.AddCoinPanelRoot = null;
		this.DataService = null;
		this.TitlePanelRoot = null;
		this.TitleLabel = null;
	}

	private void ShowLongLinBi(bool shouldShow)
	{
	}

	public void InitCommon(bool showTopBar)
	{
		// Toggles the parent of BackBtn, so the whole top-bar row shows or hides together.
		this.BackBtn.transform.parent.gameObject.SetActive(showTopBar);
		this.ShowLongLinBi(false);
	}

	public void InitCommon(bool showTopBar, string title)
	{
		this.BackBtn.transform.parent.gameObject.SetActive(showTopBar);
		this.ShowLongLinBi(false);
		// A null or empty title hides the title panel. Anything else is used as a localization
		// key.
		if (!string.IsNullOrEmpty(title))
		{
			this.TitlePanelRoot.SetActive(true);
			this.TitleLabel.text = LocalizationManager.Instance.GetLocText(title);
		}
		else
		{
			this.TitlePanelRoot.SetActive(false);
		}
	}

	/// <summary>Callers hand the title key in a one-element array; it shows as InitCommon(bool, string).</summary>
	public void InitCommon(bool showTopBar, string[] titles)
	{
		this.InitCommon(showTopBar, titles[0]);
	}

	public void InitCommon(bool showCoins, bool showBackBtn, int iTabIndex, int[] iTabs)
	{
	}

	public void ShowLongLinCoinWithTitle(string title)
	{
		this.InitCommon(true, title);
		this.ShowLongLinBi(true);
	}

	public override void Enter()
	{
		// Refreshes before subscribing, so the labels are current even if no update event follows.
		this.RefreshRoleData();
		RoleDataService.Instance.m_UpdateRoleData += new UpdateRoleData(this.RefreshRoleData);
		base.Enter();
	}

	public override void Exit()
	{
		RoleDataService.Instance.m_UpdateRoleData -= new UpdateRoleData(this.RefreshRoleData);
		base.Exit();
	}

	private void clearNoticeDot()
	{
	}

	public override void NotifyOnClick(GameObject sender)
	{
		base.NotifyOnClick(sender);
		// Names are matched with Contains, so any sender whose name includes the text counts.
		if (sender.name.Contains("BackButton"))
		{
			this.Parent.NotifyOnClick(sender);
		}
		else if (sender.name.Contains("CommonBG"))
		{
			this.Parent.NotifyOnClick(sender);
		}
		else if (sender.name.Contains("AddCoinBtn"))
		{
			this.CallAddCoinPanel();
		}
		else if (sender.name.Contains("AddGoldBtn"))
		{
			this.CallAddGoldPanel();
		}
		else if (sender.name.Contains("Image Button_"))
		{
		}
	}

	public void CallAddCoinPanel()
	{
		if (this.AddCoinPanelRoot != null)
		{
			this.AddCoinPanelRoot.SetActive(true);
		}
	}

	public void CallAddGoldPanel()
	{
		// The cast throws InvalidCastException unless Parent is a UIC_Root.
		this.Parent.SwitchUICTo(((UIC_Root)this.Parent).GetUICByType(typeof(UIC_20_Charge)));
	}

	public void SetNoticeDot(int[] notices)
	{
	}

	public void SetNoticeDot(int index, int num)
	{
	}

	private void RefreshRoleData()
	{
		// Skips the update when the first two labels are missing, such as after OnDestroy has
		// cleared them.
		if (this.Num_1 != null && this.Num_2 != null)
		{
			this.Num_1.text = this.head + RoleDataService.Instance.M_RoleData.m_Gold + this.tail;
			this.Num_2.text = this.head + RoleDataService.Instance.M_RoleData.m_Coin + this.tail;
			this.Num_3.text = this.head + RoleDataService.Instance.M_RoleData.m_InfinitBattleCoin + this.tail;
		}
	}

	public void SetButtons(int index)
	{
	}

	public void SetButtons(int index, int[] indexes)
	{
	}

	private void SetButtons()
	{
	}

	private void ReSetAllButtons()
	{
	}

	public void SetVisible(bool visible)
	{
		base.gameObject.SetActive(visible);
	}

	public void SetBackBtnVisible(bool visible)
	{
	}

	public GameObject GetTabByType(UIC_0_Common.Tabs tab)
	{
		return null;
	}
}
