using UnityEngine;

/// <summary>
/// The "CarbonMain" scene as a builder: the chapter globe Carbon3DUI with its globe, camera, red
/// dot, title and return button, and the snapping list of the twelve chapters (Carbon_1 ..
/// Carbon_12, each a SubLock with its lock, needed level and name, and its blink), which the
/// globe opens or locks by the role's progress and level.
/// </summary>
public static class CarbonMain
{
    public static void Build()
    {
        Transform ui = new GameObject("UI Root").transform;
        // Enabled last, so that its Awake finds the list in place.
        GameObject root = Scenes.Add(ui, "Carbon3DUI", false);
        Carbon3DUI globe = root.AddComponent<Carbon3DUI>();
        Transform t = root.transform;
        globe.CameraEarth = Scenes.Add(t, "CameraEarth").AddComponent<Camera>();
        globe.Earth3D = Scenes.Add(t, "Earth3D");
        globe.Level_1 = Scenes.Add(globe.Earth3D.transform, "Level_1");
        globe.Level_2 = Scenes.Add(globe.Earth3D.transform, "Level_2");
        globe.Level_3 = Scenes.Add(globe.Earth3D.transform, "Level_3");
        globe.Level_4 = Scenes.Add(globe.Earth3D.transform, "Level_4");
        globe.Level_5 = Scenes.Add(globe.Earth3D.transform, "Level_5");
        globe.Level_6 = Scenes.Add(globe.Earth3D.transform, "Level_6");
        globe.Level_7 = Scenes.Add(globe.Earth3D.transform, "Level_7");
        globe.Level_8 = Scenes.Add(globe.Earth3D.transform, "Level_8");
        globe.Level_9 = Scenes.Add(globe.Earth3D.transform, "Level_9");
        globe.Level_10 = Scenes.Add(globe.Earth3D.transform, "Level_10");
        globe.Level_11 = Scenes.Add(globe.Earth3D.transform, "Level_11");
        globe.Level_12 = Scenes.Add(globe.Earth3D.transform, "Level_12");
        globe.mLight = Scenes.Add(t, "Light", false);
        globe.mWater = Scenes.Add(t, "Water", false);
        globe.DragRect = Scenes.Button(t, "DragRect");
        globe.ReturnBtn = Scenes.Button(t, "ReturnBtn");
        globe.mTitle = Scenes.Label(t, "Title");
        globe.Dot_Red = Scenes.Add(t, "Dot_Red");
        globe.Left = Scenes.Add(t, "Left");
        globe.Right = Scenes.Add(t, "Right");

        GameObject panel = Scenes.Add(t, "List");
        panel.AddComponent<UIPanel>();
        panel.AddComponent<UIDraggablePanel>();
        globe.UIGrid = Scenes.Add(panel.transform, "Grid");
        globe.UIGrid.AddComponent<UIGrid>();
        globe.UIGrid.AddComponent<UICOC>();
        globe.DFC = globe.UIGrid.AddComponent<DragFinishClip>();
        for (int i = 1; i <= 12; i++)
        {
            GameObject item = Scenes.Button(globe.UIGrid.transform, "Carbon_" + i);
            SubLock sublock = item.AddComponent<SubLock>();
            sublock.LockImage = Scenes.Add(item.transform, "Lock");
            sublock.LockImage.AddComponent<UISprite>().spriteName = "suo";
            sublock.NeedLevel = Scenes.Label(item.transform, "NeedLevel");
            sublock.Name = Scenes.Label(item.transform, "Name");
            CarbonData chapter = XMLManager.Instance.CarbonXmlClass.GetCarbon(i.ToString());
            sublock.Name.text = chapter == null ? string.Empty : LocalizationManager.Instance.GetLocText(chapter.name);
            item.AddComponent<CarbonAnimation>().CarbonAni = Scenes.Add(item.transform, "Blink", false);
        }
        root.SetActive(true);
    }
}
