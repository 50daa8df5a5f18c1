using UnityEngine;

/// <summary>
/// The "DragonFight" scene (the trial tower) as a builder: DragonFightUI under the clipping panel
/// it moves, its sixteen floors (Floor_N, each a SubDragonLevel with its open floor Level_N, its
/// lock Lock_N and its glow), the resets left and the reset button with its confirmation, the
/// dragon stage panel (the campaign's CarbonInfoShow), the drop claimed and the drop preview, the
/// hero formation, and the global bar whose main-city entrance leaves.
/// </summary>
public static class DragonFight
{
    public static void Build()
    {
        Transform ui = new GameObject("UI Root").transform;
        GameObject panel = Scenes.Add(ui, "Panel");
        panel.AddComponent<UIPanel>();
        GameObject root = Scenes.Add(panel.transform, "DragonFightUI");
        DragonFightUI tower = root.AddComponent<DragonFightUI>();
        Transform t = root.transform;
        tower.LabelTime = Scenes.Label(t, "LabelTime");
        tower.SubContainer = Scenes.Add(t, "SubContainer");
        tower.LevelContainer = Scenes.Add(tower.SubContainer.transform, "LevelContainer");
        for (int i = 1; i <= 16; i++)
        {
            // The floor's number follows the first '_' in the floor's and its buttons' names.
            GameObject floor = Scenes.Add(tower.LevelContainer.transform, "Floor_" + i);
            floor.transform.localPosition = new Vector3(0, i * 120, 0);
            SubDragonLevel level = floor.AddComponent<SubDragonLevel>();
            level.Level = Scenes.Button(floor.transform, "Level_" + i);
            level.Level.AddComponent<UISprite>().spriteName = i % 2 == 0 ? "nomal_2_open" : "nomal_1";
            level.Lock = Scenes.Button(floor.transform, "Lock_" + i);
            level.Lock.AddComponent<UISprite>().spriteName = "nomal_1_lock";
            level.Ani = Scenes.Add(floor.transform, "Ani", false);
        }
        tower.Reset = Scenes.Button(t, "Reset");
        tower.mResetInfo = Scenes.Add(t, "ResetInfo", false);
        Scenes.Label(tower.mResetInfo.transform, "Text").text = "Reset the tower to floor 1?";
        tower.mBtnResetOk = Scenes.Button(tower.mResetInfo.transform, "ResetOk");
        tower.mBtnResetCancel = Scenes.Button(tower.mResetInfo.transform, "ResetCancel");

        tower.DragonDropInfo = Scenes.Add(t, "DragonDrop", false);
        DragonDropSet drop = tower.DragonDropInfo.AddComponent<DragonDropSet>();
        drop.Grid = Scenes.Add(drop.transform, "Grid").AddComponent<UIGrid>();
        drop.IconTemplate = Scenes.Add(drop.Grid.transform, "Icon", false);
        TreasureIcon icon = drop.IconTemplate.AddComponent<TreasureIcon>();
        icon.Bg = Scenes.Add(drop.IconTemplate.transform, "Bg").AddComponent<UISprite>();
        icon.Icon = Scenes.Add(drop.IconTemplate.transform, "Sprite").AddComponent<UISprite>();
        icon.NameLabel = Scenes.Label(drop.IconTemplate.transform, "Name");
        icon.NumLabel = Scenes.Label(drop.IconTemplate.transform, "Num");
        drop.CloseBtn = Scenes.Button(drop.transform, "DropClose");

        tower.DragonDropUnknowInfo = Scenes.Add(t, "DragonDropUnknow", false);
        DragonDropUnknow preview = tower.DragonDropUnknowInfo.AddComponent<DragonDropUnknow>();
        preview.MoneyLabel = Scenes.Label(preview.transform, "Money");
        preview.CloseBtn = Scenes.Button(preview.transform, "PreviewClose");

        tower.CIS = CarbonSub.StagePanel(ui);
        // The tower has no chapter map: an inactive one, so that the stage panel's SCU stays still.
        tower.CIS.SCU = Scenes.Add(ui, "NoMap", false).AddComponent<SubCarbonUI>();
        CarbonSub.Formation();
        GlobalBar();
    }

    /// <summary>The global bar: its arrow and, folded out, the main-city entrance.</summary>
    static void GlobalBar()
    {
        GameObject go = new GameObject("GlobalBar");
        GlobalBarController host = go.AddComponent<GlobalBarController>();
        GBInOutComponent bar = go.AddComponent<GBInOutComponent>();
        host.mUIComponent = bar;
        // No panels here: an inactive root, as only the main-city entrance is used.
        host.mUICROOT = Scenes.Add(go.transform, "NoRoot", false).AddComponent<UIC_Root>();
        bar.mHost = host;
        GameObject arrow = MainCity.Notify(go.transform, "ArrowBtn", bar);
        bar.mArrowBtnSprite = arrow.AddComponent<UISprite>();
        bar.mOutRootObject = Scenes.Add(go.transform, "Out", false);
        bar.mBgSprite = Scenes.Add(bar.mOutRootObject.transform, "Bg").AddComponent<UISprite>();
        bar.mButtonObjects = new[] { MainCity.Notify(bar.mOutRootObject.transform, "0_MainCityEntrance", bar) };
        bar.mNoticeObjects = new[] { Scenes.Add(bar.mButtonObjects[0].transform, "Notice").AddComponent<UISprite>() };
    }
}
