using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "MainCity" scene as a builder: UIC_Root with every UIC_* panel as its SubUICs (the home
/// panel MainUIController first), the top bar UIC_0_Common, the global bar, DataServiceUpdate,
/// the main-city guide, the formation, the equipment panel, and the records and arena panels that
/// the home panel opens. Buttons are named as the controllers tell them apart.
/// </summary>
public static class MainCity
{
    /// <summary>The sub-panels after the home panel, each on an object named after its type.</summary>
    static readonly Type[] Panels =
    {
        typeof(UIC_1_Troops), typeof(UIC_2_BattleConfig), typeof(UIC_3_Evolution_0), typeof(UIC_4_Evolutuon_1),
        typeof(UIC_5_Heros), typeof(UIC_6_HeroInfo), typeof(UIC_7_LevelUp), typeof(UIC_11_Monsters),
        typeof(UIC_12_MonsterSelection), typeof(UIC_14_Mail), typeof(UIC_15_Friend), typeof(UIC_16_Shop),
        typeof(UIC_17_Gamble), typeof(UIC_18_GambleResult), typeof(UIC_19_Records), typeof(UIC_20_Charge),
        typeof(UIC_22_AcivityEveryDay), typeof(UIC_23_AcivityAchievement), typeof(UIC_24_ActivityTimeLimit),
        typeof(UIC_25_SystemControl), typeof(UIC_26_StuffPage), typeof(UIC_27_SaleForMoney), typeof(UIC_28_MysteriousShop),
        typeof(UIC_29_RoleDetail), typeof(UIC_30_Props), typeof(UIC_31_FirstCharge), typeof(UIC_32_ExchangeGold),
        typeof(UIC_33_GetTreasure), typeof(UIC_34_Treasure), typeof(UIC_35_GetHero), typeof(UIC_36_Vip),
        typeof(UIC_37_TroopLevelUp), typeof(UIC_40_ArenaRank), typeof(UIC_Empty), typeof(UIC_HeroSelection),
    };

    public static void Build()
    {
        Transform ui = new GameObject("UI Root").transform;
        // Enabled last, so that its Enter finds every panel in place.
        GameObject rootObject = Scenes.Add(ui, "UIC_Root", false);
        UIC_Root root = rootObject.AddComponent<UIC_Root>();

        UIC_0_Common common = Scenes.Add(rootObject.transform, "UIC_0_Common").AddComponent<UIC_0_Common>();
        common.Parent = root;
        TopBar(common);

        MainUIController home = Scenes.Add(rootObject.transform, "MainUIController", false).AddComponent<MainUIController>();
        List<UIC> subs = new List<UIC> { home };
        foreach (Type type in Panels)
        {
            subs.Add((UIC)Scenes.Add(rootObject.transform, type.Name, false).AddComponent(type));
        }
        foreach (UIC sub in subs)
        {
            sub.Parent = root;
        }
        // The canvas holds no panel logic: a disabled UIC, so that UIC_Root finds a parent there.
        root.Parent = ui.gameObject.AddComponent<UIC>();
        root.Parent.enabled = false;
        root.FirstSub = home;
        root.SubUICs = subs.ToArray();

        UIC_21_AcivityLogin loginReward = Scenes.Add(rootObject.transform, "UIC_21_AcivityLogin", false).AddComponent<UIC_21_AcivityLogin>();
        GameObject records = Scenes.Add(ui, "PopRecords", false);
        records.AddComponent<RecordsUIController>().Parent = root;
        GameObject arena = Scenes.Add(ui, "Arena", false);
        arena.AddComponent<AreanViewController>();
        foreach (UIC sub in subs)
        {
            // Panels that return to the home panel name it UIC_Maincity.
            System.Reflection.FieldInfo back = sub.GetType().GetField("UIC_Maincity");
            if (back != null)
            {
                back.SetValue(sub, home);
            }
        }
        UIC_22_AcivityEveryDay everyDay = root.GetUICByType(typeof(UIC_22_AcivityEveryDay)) as UIC_22_AcivityEveryDay;
        everyDay.PopRecords = records;
        everyDay.mArena = arena;

        DataServiceUpdate data = new GameObject("DataServiceUpdate").AddComponent<DataServiceUpdate>();
        data.AcivityLogin = loginReward;
        data.mainCity = home;
        data.popRecords = records.GetComponent<RecordsUIController>();
        data.spirit = Scenes.Add(common.transform, "Spirit").AddComponent<SpiritSpringComponent>();
        common.DataService = data;
        Home(home, data);
        home.PopRecords = records;
        home.mArena = arena;

        GlobalBar(root);

        UG_Maincity guide = new GameObject("UG_Maincity").AddComponent<UG_Maincity>();
        guide.UICROOT = rootObject;
        new GameObject("HeroFormation").AddComponent<HeroFormation>();
        new GameObject("UI_Equipments").AddComponent<UIEquipments>();
        rootObject.SetActive(true);
    }

    /// <summary>A clickable child whose clicks go to its panel through UICNotifyObject.</summary>
    internal static GameObject Notify(Transform parent, string name, UIC root)
    {
        GameObject go = Scenes.Button(parent, name);
        go.AddComponent<UICNotifyObject>().Root = root;
        return go;
    }

    /// <summary>A clickable child whose clicks go to the NotifyOnClickRoot given.</summary>
    internal static GameObject Notify(Transform parent, string name, NotifyOnClickRoot root)
    {
        GameObject go = Scenes.Button(parent, name);
        go.AddComponent<NotifyOnClick>().Root = root;
        return go;
    }

    /// <summary>The home panel: its buildings (each with a lock) and its entrances.</summary>
    static void Home(MainUIController home, DataServiceUpdate data)
    {
        string[] buildings = { "jiangying", "yishiting", "zhandoufuben", "shaota", "tushuguan", "diaoxiang" };
        home.mBuildings = new GameObject[buildings.Length];
        for (int i = 0; i < buildings.Length; i++)
        {
            home.mBuildings[i] = Notify(home.transform, buildings[i], home);
            Scenes.Add(home.mBuildings[i].transform, "Lock", false).AddComponent<UISprite>().spriteName = "suo";
        }
        data.TreasureIcon = Scenes.Add(home.mBuildings[1].transform, "TreasureIcon", false);
        foreach (string entrance in new[] { "RoleBtn", "MailBtn", "FriendBtn", "ChargeBtn", "VipBtn", "FirstChargeBtn", "ShopBtn", "ExchangeGoldBtn", "PropBtn" })
        {
            Notify(home.transform, entrance, home);
        }
        data.mLoginRewardPoint = Scenes.Add(Notify(home.transform, "LoginRewardBtn", home).transform, "Point", false);
        home.mActivity8 = Scenes.Add(home.transform, "Activity8", false);
    }

    static void TopBar(UIC_0_Common common)
    {
        Transform bar = Scenes.Add(common.transform, "Bar").transform;
        common.BackBtn = Notify(bar, "BackButton", common);
        common.Num_1 = Scenes.Label(Scenes.Add(bar, "Gold").transform, "Num_1");
        common.Num_2 = Scenes.Label(Scenes.Add(bar, "Coin").transform, "Num_2");
        common.Num_3 = Scenes.Label(Scenes.Add(bar, "InfiniteCoin").transform, "Num_3");
        Notify(bar, "AddCoinBtn", common);
        Notify(bar, "AddGoldBtn", common);
        Notify(bar, "CommonBG", common);
        common.TitlePanelRoot = Scenes.Add(common.transform, "Title", false);
        common.TitleLabel = Scenes.Label(common.TitlePanelRoot.transform, "TitleLabel");
        common.AddCoinPanelRoot = Scenes.Add(common.transform, "AddCoinPanelRoot", false);
    }

    static void GlobalBar(UIC_Root root)
    {
        GameObject go = new GameObject("GlobalBar");
        GlobalBarController host = go.AddComponent<GlobalBarController>();
        GBInOutComponent bar = go.AddComponent<GBInOutComponent>();
        host.mUIComponent = bar;
        host.mUICROOT = root;
        bar.mHost = host;
        GameObject arrow = Notify(go.transform, "ArrowBtn", bar);
        bar.mArrowBtnSprite = arrow.AddComponent<UISprite>();
        bar.mArrowBtnSprite.spriteName = "bar-arrow-out";
        bar.mNoticeRootSprite = Scenes.Add(arrow.transform, "Notice").AddComponent<UISprite>();
        bar.mNoticeRootSprite.spriteName = "hongdian";
        bar.mNoticeRootSprite.enabled = false;
        bar.mOutRootObject = Scenes.Add(go.transform, "Out", false);
        bar.mBgSprite = Scenes.Add(bar.mOutRootObject.transform, "Bg").AddComponent<UISprite>();
        string[] entrances = { "0_MainCityEntrance", "1_MissionEntrance", "2_ActivityEntrance", "3_HeroEntrance" };
        bar.mButtonObjects = new GameObject[entrances.Length];
        bar.mNoticeObjects = new UISprite[entrances.Length];
        for (int i = 0; i < entrances.Length; i++)
        {
            bar.mButtonObjects[i] = Notify(bar.mOutRootObject.transform, entrances[i], bar);
            bar.mNoticeObjects[i] = Scenes.Add(bar.mButtonObjects[i].transform, "Notice").AddComponent<UISprite>();
            bar.mNoticeObjects[i].spriteName = "hongdian";
            bar.mNoticeObjects[i].enabled = false;
        }
    }
}
