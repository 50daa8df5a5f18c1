/*
 * Opens a notice that the monster slots are full: it hides NS.SBS, shows NS and NS.ROOT, and sets
 * a localized message. A click on L-HeroLevelUp or R-MonsterGroup stores the matching default tab
 * and preloads main city resources. It then clears the sub-carbon preload cache and switches to
 * the MainCity level.
 */
using UnityEngine;
using System;

public class ShowMonsterIsFull : NotifyOnClickRoot
{
    public NoticeShow NS;
    public UILabel INFOLABEL;     // 弹出提示（怪物位置已满）

    private void OnDestroy()
    {
        NS = null;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        NS.SBS.gameObject.SetActive(false);
        NS.gameObject.SetActive(true);
        NS.ROOT.gameObject.SetActive(true);
        INFOLABEL.text = "[452916]" + LocalizationManager.Instance.GetLocText("4-45-4") + "[-]";
    }

	
	public override void NotifyOnClick(GameObject sender)
    {
        base.NotifyOnClick(sender);
		
		if (sender.name.Contains("L-HeroLevelUp"))
		{	
			SwitchToHeroLevelUp();
		}
		else if (sender.name.Contains("R-MonsterGroup"))
		{
			SwitchToMonsters();
		}
    }
	

    private void SwitchToHeroLevelUp()
    {
        // The tab is stored on the client data before the scene switch.
        Client.Instance().Data.DefaultTab = UIC_0_Common.Tabs.HeroLevelUp;
        SwitchToMainCity();
    }

    private void SwitchToMonsters()
    {
        Client.Instance().Data.DefaultTab = UIC_0_Common.Tabs.MonsterGroup;
        SwitchToMainCity();
    }

    private void SwitchToMainCity()
    {
        MainCityPreloadManager.Instance.StartLoad(MainCityResReady);
    }

    /// <summary>
    /// Runs as StartLoad's callback, so the cache is cleared and the level switched only after main
    /// city resources are ready.
    /// </summary>
    private void MainCityResReady()
    {
        SubCarbonPreloadManager.Instance.Clear();
        SwitchLevel.Instance.Switch("MainCity");
    }
}
