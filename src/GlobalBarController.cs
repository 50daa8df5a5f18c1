/*
 * Hosts the global bar. It turns entrance clicks from GBInOutComponent into UI panel switches or a
 * scene load, and drives that component's notice dots from activity and hero data. On Start it
 * subscribes to the activity prompt and hero update events and applies the current values at once,
 * so the dots are right before any event fires. OnDestroy unsubscribes from both events.
 */
using System;
using UnityEngine;

public class GlobalBarController : MonoBehaviour
{
	public GBInOutComponent mUIComponent;
	public UIC_Root mUICROOT;
	private bool mIsInMainCityScene = true;
	/// <summary>
	/// Recomputed from the loaded scene name on every read, so the field is never stale when read
	/// through this property.
	/// </summary>
	public bool IsInMainCityScene
	{
		get
		{
			if (Application.loadedLevelName.Contains("MainCity"))
			{
				this.mIsInMainCityScene = true;
			}
			else
			{
				this.mIsInMainCityScene = false;
			}
			return this.mIsInMainCityScene;
		}
	}
	private void Start()
	{
		this.InitEvent();
	}
	private void OnDestroy()
	{
		this.UnregisterEvent();
		this.mUIComponent = null;
		this.mUICROOT = null;
	}
	public void SwitchToHeros()
	{
		this.mUICROOT.SwitchUICToType(typeof(UIC_5_Heros));
	}
	public void SwitchToMission()
	{
		this.mUICROOT.SwitchUICToType(typeof(UIC_23_AcivityAchievement));
	}
	public void SwitchToActivity()
	{
		this.mUICROOT.SwitchUICToType(typeof(UIC_22_AcivityEveryDay));
	}
	public void SwitchToMainCity()
	{
		// Reads IsInMainCityScene, which refreshes the cached field from the loaded scene.
		if (this.IsInMainCityScene)
		{
			return;
		}
		// The scene switch waits for the main city preload to finish; MainCityResReady is the
		// completion callback.
		MainCityPreloadManager.Instance.StartLoad(new MainCityPreloadManager.LoadCompleteDelegate(this.MainCityResReady));
	}
	private void MainCityResReady()
	{
		SwitchLevel.Instance.Switch("MainCity");
	}
	private void InitEvent()
	{
		ActivityDataService.Instance.mActivityPromptInfoDelegate += new QueryActivityPromptInfoDelegate(this.ActivityPromptInfoResp);
		ActivityDataService.Instance.Init();
		this.GameInCheckIcon();
		NetUtils.Send(41993, true);
		Client.Instance().Data.mHeroInfoUpdate += new UpdateRoleData(this.HeroInfoUpdated);
		// Called once directly to set the hero dot from the current data.
		this.HeroInfoUpdated();
	}
	private void UnregisterEvent()
	{
		ActivityDataService.Instance.mActivityPromptInfoDelegate -= new QueryActivityPromptInfoDelegate(this.ActivityPromptInfoResp);
		Client.Instance().Data.mHeroInfoUpdate -= new UpdateRoleData(this.HeroInfoUpdated);
	}
	private void HeroInfoUpdated()
	{
		if (this.mUIComponent != null)
		{
			// Dot index 3 is shown when ClientData reports a hero that can equip.
			this.mUIComponent.SetDotVisible(3, ClientData.bHasHeroCanEquip);
		}
	}
	private void ActivityPromptInfoResp(int type, bool flag)
	{
		// Re-evaluates both activity dots from ActivityDataService, whatever type and flag arrive.
		this.GameInCheckIcon();
	}
	private void GameInCheckIcon()
	{
		if (this.mUIComponent != null)
		{
			// Dot 2 follows activity 1 and dot 1 follows activity 2.
			this.mUIComponent.SetDotVisible(2, ActivityDataService.Instance.IsActivity(1));
		}
		if (this.mUIComponent != null)
		{
			this.mUIComponent.SetDotVisible(1, ActivityDataService.Instance.IsActivity(2));
		}
	}
}
