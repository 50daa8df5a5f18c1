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
        LoginReward(loginReward);
        ExchangeGold((UIC_32_ExchangeGold)root.GetUICByType(typeof(UIC_32_ExchangeGold)));
        GameObject records = Scenes.Add(ui, "PopRecords", false);
        RecordsUIController recordsPanel = records.AddComponent<RecordsUIController>();
        recordsPanel.Parent = root;
        GameObject arena = Scenes.Add(ui, "Arena", false);
        AreanViewController arenaPanel = arena.AddComponent<AreanViewController>();
        // The records and arena panels show their own currency in the top bar instead of the coins.
        UILabel scales = Scenes.Label(Scenes.Add(common.BackBtn.transform.parent, "Long", false).transform, "m_LongLabel");
        UILabel medals = Scenes.Label(Scenes.Add(common.BackBtn.transform.parent, "HuiZhang", false).transform, "m_HuiZhangLabel");
        recordsPanel.m_CoinLabel = arenaPanel.m_CoinLabel = common.Num_2;
        recordsPanel.m_LongLabel = scales;
        arenaPanel.m_HuiZhangLabel = medals;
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
        everyDay.m_CoinLabel = common.Num_2.gameObject;
        everyDay.m_HuiZhangLabel = medals.gameObject;

        DataServiceUpdate data = new GameObject("DataServiceUpdate").AddComponent<DataServiceUpdate>();
        data.AcivityLogin = loginReward;
        data.mainCity = home;
        data.popRecords = records.GetComponent<RecordsUIController>();
        data.spirit = Scenes.Add(common.transform, "Spirit").AddComponent<SpiritSpringComponent>();
        Stamina(common, data.spirit);
        common.DataService = data;
        Home(home, data);
        home.PopRecords = records;
        home.mArena = arena;

        GlobalBar(root);
        UIC_25_SystemControl settings = (UIC_25_SystemControl)root.GetUICByType(typeof(UIC_25_SystemControl));
        RoleDetail((UIC_29_RoleDetail)root.GetUICByType(typeof(UIC_29_RoleDetail)), settings);
        Settings(settings);
        LevelUpPopup();

        UIC_14_Mail mail = (UIC_14_Mail)root.GetUICByType(typeof(UIC_14_Mail));
        Mail(mail, common);
        Friend((UIC_15_Friend)root.GetUICByType(typeof(UIC_15_Friend)), mail);
        Notice();
        ActivityEveryDay((UIC_22_AcivityEveryDay)root.GetUICByType(typeof(UIC_22_AcivityEveryDay)));
        Achievement((UIC_23_AcivityAchievement)root.GetUICByType(typeof(UIC_23_AcivityAchievement)), root);
        Charge((UIC_20_Charge)root.GetUICByType(typeof(UIC_20_Charge)));
        FirstCharge((UIC_31_FirstCharge)root.GetUICByType(typeof(UIC_31_FirstCharge)));
        Vip((UIC_36_Vip)root.GetUICByType(typeof(UIC_36_Vip)));
        Treasure((UIC_34_Treasure)root.GetUICByType(typeof(UIC_34_Treasure)));
        RedeemCode((UIC_29_RoleDetail)root.GetUICByType(typeof(UIC_29_RoleDetail)));
        MysteriousShop((UIC_28_MysteriousShop)root.GetUICByType(typeof(UIC_28_MysteriousShop)));
        HeroPatchWay ways = PatchWays(rootObject.transform);
        Heroes((UIC_5_Heros)root.GetUICByType(typeof(UIC_5_Heros)), ways);
        HeroInfo((UIC_6_HeroInfo)root.GetUICByType(typeof(UIC_6_HeroInfo)), ways);
        HeroLevelUp((UIC_7_LevelUp)root.GetUICByType(typeof(UIC_7_LevelUp)));
        TroopLevelUp((UIC_37_TroopLevelUp)root.GetUICByType(typeof(UIC_37_TroopLevelUp)));
        Props((UIC_30_Props)root.GetUICByType(typeof(UIC_30_Props)));
        GetHero((UIC_35_GetHero)root.GetUICByType(typeof(UIC_35_GetHero)));
        Records(recordsPanel);
        Arena(arenaPanel);

        UG_Maincity guide = new GameObject("UG_Maincity").AddComponent<UG_Maincity>();
        guide.UICROOT = rootObject;
        guide.m_CustomGameObjects = GuideTargets(rootObject.transform);
        CarbonSub.Formation();
        Equipments(new GameObject("UI_Equipments").AddComponent<UIEquipments>());
        // UG_Maincity's Awake shows the inactive UIC_Root, so that the guide is there when the home
        // panel enters.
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

    /// <summary>
    /// The role detail panel: its close and settings buttons and, under its root view controller,
    /// the page with the role's labels and avatar, the rename panel and the avatar picker (four
    /// fixed rows of four slots, and a row that it clones for more heroes).
    /// </summary>
    static void RoleDetail(UIC_29_RoleDetail detail, UIC_25_SystemControl settings)
    {
        detail.UIC_Setting = settings;
        Notify(detail.transform, "CloseXBtn", detail);
        detail.mRoot = Scenes.Add(detail.transform, "Root").AddComponent<RoleDetailRootViewController>();
        RoleDetailViewController page = Scenes.Add(detail.mRoot.transform, "RoleDetail", false).AddComponent<RoleDetailViewController>();
        detail.mRoot.mRoleDetail = page;
        Transform t = page.transform;
        page.mBg = Scenes.Add(t, "Bg").transform;
        page.mRoleNameLabel = Scenes.Label(t, "RoleName");
        page.mRoleLeveLabel = Scenes.Label(t, "RoleLevel");
        page.mRoleExpLabel = Scenes.Label(t, "RoleExp");
        page.mRoleHeroLimit = Scenes.Label(t, "HeroLevelLimit");
        page.mIconRoot = Scenes.Add(t, "Icon").transform;
        page.mSpriteObj = Scenes.Add(page.mIconRoot, "Sprite").AddComponent<UISprite>();
        page.mChangeNameBtn = Scenes.Button(t, "ChangeNameBtn");
        page.mChangePicBtn = Scenes.Button(t, "ChangePicBtn");
        page.mDuiHuan = Scenes.Add(t, "DuiHuan", false);
        page.mSettingBtn = Notify(t, "SystemSetting", detail);

        RoleChangeName rename = Scenes.Add(t, "ChangeName", false).AddComponent<RoleChangeName>();
        page.mRoleChangeName = rename;
        rename.mNeedDiamond = Scenes.Label(rename.transform, "NeedDiamond");
        rename.mInputName = Scenes.Input(rename.transform, "InputName").transform.parent.GetComponent<UIInput>();
        rename.mBtnRandom = Scenes.Button(rename.transform, "BtnRandom");
        rename.mBtnOk = Scenes.Button(rename.transform, "BtnOk");
        rename.mBtnCancel = Scenes.Button(rename.transform, "BtnCancel");

        HeadIconPickerController picker = Scenes.Add(t, "HeadIconPicker", false).AddComponent<HeadIconPickerController>();
        page.mRoleChangePic = picker;
        picker.mDraggablePanel = Scenes.Add(picker.transform, "Panel").transform;
        picker.mGrid = picker.mDraggablePanel.gameObject.AddComponent<UIGrid>();
        for (int row = 0; row < 4; row++)
        {
            IconRow(picker.mDraggablePanel, "row_" + row);
        }
        picker.mIconPrefab = IconRow(picker.mDraggablePanel, "RowPrefab");
        picker.mIconPrefab.SetActive(false);
        picker.mBtnOk = Scenes.Button(picker.transform, "BtnOk");
        picker.mBtnCancel = Scenes.Button(picker.transform, "BtnCancel");
    }

    /// <summary>A row of the avatar picker: four slots col_0..col_3, each an icon and its selection mark.</summary>
    static GameObject IconRow(Transform panel, string name)
    {
        GameObject row = Scenes.Add(panel, name);
        for (int col = 0; col < 4; col++)
        {
            HeadIconItem item = Scenes.Button(row.transform, "col_" + col).AddComponent<HeadIconItem>();
            item.HeroIcon = Scenes.Add(item.transform, "Icon").AddComponent<UISprite>();
            item.HeroSelect = Scenes.Add(item.transform, "Select").AddComponent<UISprite>();
            item.HeroSelect.spriteName = "xuanzhong";
        }
        return row;
    }

    /// <summary>
    /// The settings panel: the music and sound sliders with their step buttons, the saved account,
    /// the website, notice and back-to-login buttons, and the scene's music (SceneAudioManager),
    /// which the music slider sets.
    /// </summary>
    static void Settings(UIC_25_SystemControl settings)
    {
        Transform t = settings.transform;
        Notify(t, "BgMarsk", settings);
        settings.Bg = Scenes.Add(t, "Bg").transform;
        settings.SliderMusic = Scenes.Add(t, "SliderMusic").AddComponent<UISlider>();
        settings.SliderSound = Scenes.Add(t, "SliderSound").AddComponent<UISlider>();
        foreach (string button in new[] { "BtnSubMusic", "BtnAddMusic", "BtnSubSound", "BtnAddSound", "BtnBack" })
        {
            Notify(t, button, settings);
        }
        settings.Info = Scenes.Add(t, "Info", false);
        settings.Account = Scenes.Label(settings.Info.transform, "Account");
        settings.Psw = Scenes.Label(settings.Info.transform, "Psw");
        settings.Btns = Scenes.Add(t, "Btns").transform;
        foreach (string button in new[] { "BtnMainWeb", "BtnNotice", "BackToLogin" })
        {
            Notify(settings.Btns, button, settings);
        }
        settings.Guan = Scenes.Add(settings.Btns, "Guan", false);

        GameObject music = new GameObject("SceneAudio");
        SceneAudioManager audio = music.AddComponent<SceneAudioManager>();
        audio.mAudioSource = music.AddComponent<AudioSource>();
        settings.musicBg = audio.mAudioSource;
    }

    /// <summary>
    /// The level-up popup at the scene's root, where it shows as soon as the server's push comes:
    /// the before and after values, the list of cities unlocked (clones of Label0 in a grid) and
    /// the unlock overlay (clones of City0) with its guide buttons.
    /// </summary>
    static void LevelUpPopup()
    {
        RoleUpgrade popup = new GameObject("RoleUpgrade").AddComponent<RoleUpgrade>();
        popup.go = Scenes.Add(popup.transform, "Panel", false);
        Transform t = popup.go.transform;
        popup.commonBG = Scenes.Button(t, "CommonBG");
        popup.commonBG.AddComponent<UISprite>().depth = -1;
        popup.bg = Scenes.Add(t, "Bg").transform;
        popup.level1 = Scenes.Label(t, "Level1");
        popup.level2 = Scenes.Label(t, "Level2");
        popup.strength1 = Scenes.Label(t, "Strength1");
        popup.strength2 = Scenes.Label(t, "Strength2");
        popup.strengthLimit1 = Scenes.Label(t, "StrengthLimit1");
        popup.strengthLimit2 = Scenes.Label(t, "StrengthLimit2");
        popup.levelLimit1 = Scenes.Label(t, "LevelLimit1");
        popup.levelLimit2 = Scenes.Label(t, "LevelLimit2");
        popup.City = Scenes.Add(t, "City", false);
        GameObject cities = Scenes.Add(popup.City.transform, "Cities");
        cities.AddComponent<UIGrid>();
        popup.Label0 = Scenes.Label(cities.transform, "Label0").gameObject;
        popup.Label0.SetActive(false);
        popup.unlockCity = Scenes.Add(t, "UnlockCity", false);
        popup.unlockCity.AddComponent<UIGrid>();
        popup.City0 = Scenes.Add(popup.unlockCity.transform, "City0", false);
        Scenes.Label(popup.City0.transform, "Label");
        Scenes.Add(popup.City0.transform, "Sprite").AddComponent<UISprite>();
        popup.Guide = Scenes.Add(t, "Guide", false);
        popup.CancleBtn = Scenes.Button(popup.Guide.transform, "CancleBtn");
        popup.ConfirmBtn = Scenes.Button(popup.Guide.transform, "ConfirmBtn");
    }

    /// <summary>
    /// The daily login reward panel: a strip of seven day tiles (a tile past the server's days
    /// hides itself), the sign-in count, the rules and the reward detail, each closed by a click on
    /// it, and the close button.
    /// </summary>
    static void LoginReward(UIC_21_AcivityLogin panel)
    {
        Transform t = panel.transform;
        Notify(t, "CloseBtn", panel);
        Notify(t, "InfoBtn", panel);
        panel.mHistroyLabel = Scenes.Label(t, "History");
        panel.mRuleInfoPanel = Notify(t, "RulesPanel", panel);
        panel.mRuleInfoPanel.SetActive(false);
        GameObject info = Notify(t, "ItemInfoPanel", panel);
        info.SetActive(false);
        panel.mItemInfoShow = info.AddComponent<LoginRewardItemInfoShow>();
        panel.mItemInfoShow.mHost = panel;

        panel.mItems = Scenes.Add(t, "Items").AddComponent<LoginRewardItems>();
        panel.mItems.mItemShow = new LoginRewardItemShow[7];
        for (int i = 0; i < panel.mItems.mItemShow.Length; i++)
        {
            // A tile gets its own click (LoginRewardItemShow.OnClick): today's claims, another shows its detail.
            GameObject tile = Scenes.Button(panel.mItems.transform, "Day" + (i + 1));
            LoginRewardItemShow show = tile.AddComponent<LoginRewardItemShow>();
            panel.mItems.mItemShow[i] = show;
            show.mItemFrameSprite = Sprite(tile.transform, "Frame", "NormalFrame", true);
            show.mItemGoldCoinSprite = Sprite(tile.transform, "Icon", "jinbi", true);
            show.mItemPropSprite = Sprite(tile.transform, "Prop", "", false);
            show.mItemHeroSprite = Sprite(tile.transform, "Hero", "", false);
            show.mItemHeroPatchSprite = Sprite(tile.transform, "Patch", "", false);
            show.mItemNumLabel = Scenes.Label(tile.transform, "Num");
            show.mMarskSprite = Sprite(tile.transform, "Mask", "zhezhao", false);
            show.mMarskCheckSprite = Sprite(tile.transform, "Check", "duigou", false);
            show.mItemFlashShow = Sprite(tile.transform, "Flash", "xuanzhongkuang", false);
        }
    }

    /// <summary>
    /// The diamond-to-gold exchange: the exchanges left today, the diamonds the next one costs
    /// (m_CoinLabel) and the gold coins it gives (m_GoldLabel), the exchange and close buttons and
    /// the grey background, which closes too.
    /// </summary>
    static void ExchangeGold(UIC_32_ExchangeGold panel)
    {
        Transform t = panel.transform;
        Notify(t, "GrayBG", panel);
        panel.mLeftTime = Scenes.Label(t, "LeftTime");
        panel.m_CoinLabel = Scenes.Label(Scenes.Add(t, "Cost").transform, "Diamonds");
        panel.m_GoldLabel = Scenes.Label(Scenes.Add(t, "Get").transform, "Coins");
        panel.mIconRoot = Scenes.Add(t, "IconRoot").transform;
        Notify(t, "ButEnter", panel);
        Notify(t, "ButClose", panel);
    }

    /// <summary>
    /// Stamina in the top bar (SpiritShowInMainCity, the SHOW of the SpiritSpringComponent on
    /// UIC_0_Common/Spirit): stamina over its cap and a bar; pressed, its tips show the purchases
    /// left today and, below the cap, the time to the next point, the time to full and the
    /// regeneration period, at the cap the full notice. A click on it asks to buy stamina, as the
    /// scene's button message calls its OnClickAdd.
    /// </summary>
    static void Stamina(UIC_0_Common common, SpiritSpringComponent spirit)
    {
        GameObject go = Scenes.Button(common.transform.Find("Bar"), "Stamina");
        SpiritShowInMainCity show = go.AddComponent<SpiritShowInMainCity>();
        spirit.SHOW = show;
        show.ROOT = spirit;
        show.SP = Scenes.Label(go.transform, "SP");
        show.mSpiritSlider = Scenes.Add(go.transform, "Slider").AddComponent<UISlider>();
        show.Tips = Scenes.Add(go.transform, "Tips", false);
        show.BUY = Scenes.Label(show.Tips.transform, "BUY");
        show.Lab = Scenes.Add(show.Tips.transform, "Lab");
        show.CD = Scenes.Label(show.Lab.transform, "CD");
        show.TOTAL = Scenes.Label(show.Lab.transform, "TOTAL");
        show.D = Scenes.Label(show.Lab.transform, "D");
        show.Tishi = Scenes.Add(show.Tips.transform, "Tishi", false);
        UIEventListener.Get(go).onClick += delegate(GameObject sender) { sender.SendMessage("OnClickAdd"); };
    }

    static UISprite Sprite(Transform parent, string name, string spriteName, bool active)
    {
        UISprite sprite = Scenes.Add(parent, name, active).AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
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

    /// <summary>
    /// The mail screen: its close button and, under its root view controller, the list (title,
    /// count, currencies, the inbox, system, edit, delete and write buttons, and a grid of clones of
    /// an inactive row: sender, title, time, unread/read/attachment marks and the delete
    /// checkbox), the content (sender, title, text, attachment icons cloned from one template per
    /// kind, the claim, claimed, reply and back buttons) and the compose view (receiver, title and
    /// text inputs, send and back).
    /// </summary>
    static void Mail(UIC_14_Mail mail, UIC_0_Common common)
    {
        mail.UIC_Common = common;
        Notify(mail.transform, "CloseXBtn", mail);
        MailRootViewController root = Scenes.Add(mail.transform, "Root").AddComponent<MailRootViewController>();
        mail.mMailRootViewController = root;

        MailTitleController list = Scenes.Add(root.transform, "MailTitle", false).AddComponent<MailTitleController>();
        root.mMailTitleView = list;
        list.mMailRoot = root;
        Transform t = list.transform;
        list.mTitleLabel = Scenes.Label(t, "Title");
        list.mMailNumLabel = Scenes.Label(t, "MailNum");
        list.mNum1Label = Scenes.Label(t, "Gold");
        list.mNum2Label = Scenes.Label(t, "Coin");
        foreach (string button in new[] { "ButtonInBox", "ButtonSystem", "ButtonEdit", "ButtonWrite" })
        {
            Scenes.Button(t, button);
        }
        list.mButtonDel = Scenes.Button(t, "ButtonDel");
        list.mBlockingObj = Scenes.Add(t, "Blocking", false);
        list.mHugeBlock = Scenes.Add(t, "HugeBlock", false);
        list.mDraggablePanel = Scenes.Add(t, "Panel").AddComponent<UIDraggablePanel>();
        list.mRoot = Scenes.Add(list.mDraggablePanel.transform, "Grid");
        list.mTitleGrid = list.mRoot.AddComponent<UIGrid>();
        GameObject row = Scenes.Button(t, "MailItem");
        row.SetActive(false);
        SingleMailItem item = row.AddComponent<SingleMailItem>();
        item.mMailName = Scenes.Label(row.transform, "Sender");
        item.mMailTitle = Scenes.Label(row.transform, "MailTitle");
        item.mMailTime = Scenes.Label(row.transform, "Time");
        item.mUnReadSprite = Sprite(row.transform, "Unread", "weidu", false);
        item.mReadSprite = Sprite(row.transform, "Read", "yidu", false);
        item.mAttachMentSprite = Sprite(row.transform, "Attachment", "fujian", false);
        item.mDelMark = Scenes.Button(row.transform, "DelMark").AddComponent<UICheckbox>();
        list.mMailItemPrefab = row;

        MailContentUIController content = Scenes.Add(root.transform, "MailContent", false).AddComponent<MailContentUIController>();
        root.mMailContentView = content;
        content.mRoot = root;
        t = content.transform;
        content.mSenderLabel = Scenes.Label(t, "Sender");
        content.mTitleLabel = Scenes.Label(t, "MailTitle");
        content.mContentLabel = Scenes.Label(t, "Content");
        content.mReplyObj = Scenes.Add(t, "Reply");
        Scenes.Button(t, "ButtonReply");
        Scenes.Button(t, "CloseXBtn1");
        content.mDrawObj = Scenes.Button(t, "ButtonDraw");
        content.mAlready = Sprite(t, "Already", "yilingqu", false).gameObject;
        content.mFuJian = Scenes.Add(t, "FuJian");
        content.mXian = Scenes.Add(t, "Xian");
        content.mAttachmentGrid = Scenes.Add(t, "Attachments").AddComponent<UIGrid>();
        // The icon templates stand for prefabs: active themselves, under an inactive holder.
        Transform icons = Scenes.Add(t, "Icons", false).transform;
        content.mCoinIcon = AttachmentIcon(icons, "Coin", "Icon_30002");
        content.mGoldIcon = AttachmentIcon(icons, "Gold", "Icon_30005");
        content.mTili = AttachmentIcon(icons, "Stamina", "Icon_30008");
        content.mExp = AttachmentIcon(icons, "Exp", "Icon_30024");
        content.mLongIcon = AttachmentIcon(icons, "Long", "Icon_30027");
        content.mHuiZhangIcon = AttachmentIcon(icons, "HuiZhang", "Icon_30030");
        content.mHeroIcon = AttachmentIcon(icons, "Hero", "");
        content.mPatchIcon = AttachmentIcon(icons, "Patch", "");
        content.mEquipIcon = AttachmentIcon(icons, "Equip", "");
        content.mEquipPatchIcon = AttachmentIcon(icons, "EquipPatch", "");
        content.mPropIcon = AttachmentIcon(icons, "Prop", "");

        SendMailUIController send = Scenes.Add(root.transform, "MailSend", false).AddComponent<SendMailUIController>();
        root.mMailSendView = send;
        root.mMailSender = send;
        send.mRootViewController = root;
        t = send.transform;
        send.mReceiverName = Scenes.Input(t, "Receiver").transform.parent.GetComponent<UIInput>();
        send.mTitle = Scenes.Input(t, "MailTitle").transform.parent.GetComponent<UIInput>();
        send.mContent = Scenes.Input(t, "Content").transform.parent.GetComponent<UIInput>();
        send.mBlockingObj = Scenes.Add(t, "Blocking", false);
        Scenes.Button(t, "ButtonSend");
        Scenes.Button(t, "CloseXBtn1");
    }

    /// <summary>An attachment icon template: its sprite, frame, count and the count's backing, and a hidden tooltip.</summary>
    static GameObject AttachmentIcon(Transform parent, string name, string spriteName)
    {
        GameObject go = Scenes.Add(parent, name);
        AttachmentItem item = go.AddComponent<AttachmentItem>();
        item.Sprite = Sprite(go.transform, "Sprite", spriteName, true);
        item.SpriteKuang = Sprite(go.transform, "Kuang", "pinzhi-lan", true);
        item.NumBg = Scenes.Add(go.transform, "NumBg").transform;
        item.Num = Scenes.Label(item.NumBg, "Num");
        item.Tips = Scenes.Add(go.transform, "Tips", false).AddComponent<TreasureIconTipsController>();
        return go;
    }

    /// <summary>
    /// The friends screen: its close button, the friend and invite tabs and, under its root view
    /// controller, the friend list (count, signature input and its confirm button, edit and delete
    /// buttons, a grid of clones of an inactive row) and the invite view: page 1 the family-code
    /// entry, page 2 the own code and the button to the invited players, page 3 the reward rows,
    /// page 4 sharing, page 5 the invited players (rows with a mail button).
    /// </summary>
    static void Friend(UIC_15_Friend friend, UIC_14_Mail mail)
    {
        friend.UIC_Mail = mail;
        Notify(friend.transform, "CloseXBtn", friend);
        FriendRootViewController root = Scenes.Add(friend.transform, "Root").AddComponent<FriendRootViewController>();
        friend.mFriendRoot = root;
        root.mFriendUIC = friend;
        root.mMailRoot = mail.mMailRootViewController;
        root.mFriendTab = Scenes.Button(friend.transform, "FriendTab");
        root.mInviteTab = Scenes.Button(friend.transform, "InviteTab");

        FriendViewController list = Scenes.Add(root.transform, "FriendList", false).AddComponent<FriendViewController>();
        root.mFriendView = list;
        list.mFriendRoot = root;
        Transform t = list.transform;
        list.mFriendNumLabel = Scenes.Label(t, "FriendNum");
        list.mSignInput = Scenes.Input(t, "SpecialSign").transform.parent.GetComponent<UIInput>();
        list.mEnterBtn = Scenes.Button(t, "EnterButton");
        Scenes.Button(t, "ButtonEdit");
        list.mButtonDel = Scenes.Button(t, "ButtonDel");
        list.mButtonDel.SetActive(false);
        list.mBlockingObj = Scenes.Add(t, "Blocking", false);
        list.mHugeBlock = Scenes.Add(t, "HugeBlock", false);
        list.mDraggablePanel = Scenes.Add(t, "Panel").AddComponent<UIDraggablePanel>();
        list.mRoot = Scenes.Add(list.mDraggablePanel.transform, "Grid");
        list.mTitleGrid = list.mRoot.AddComponent<UIGrid>();
        GameObject row = Scenes.Add(t, "FriendItem", false);
        FriendItem item = row.AddComponent<FriendItem>();
        item.mHeroSprite = Sprite(row.transform, "Hero", "", true);
        item.mNameLabel = Scenes.Label(row.transform, "Name");
        item.mLvLabel = Scenes.Label(row.transform, "Lv");
        item.mSignLabel = Scenes.Label(row.transform, "Sign");
        item.mLogoutLabel = Scenes.Label(row.transform, "Logout");
        item.mOnline = Sprite(row.transform, "Online", "zaixian", false).gameObject;
        item.mSendPowerBtn = Scenes.Button(row.transform, "ButtonSendPower");
        Scenes.Label(item.mSendPowerBtn.transform, "Label").text = "Give stamina";
        item.mReceivePowerBtn = Scenes.Button(row.transform, "ButtonReceivePower");
        Scenes.Label(item.mReceivePowerBtn.transform, "Label").text = "Take stamina";
        Scenes.Button(row.transform, "ButtonMail");
        item.mDelMark = Scenes.Button(row.transform, "DelMark").AddComponent<UICheckbox>();
        list.mFriendPrefab = row;

        InviteViewController invite = Scenes.Add(root.transform, "Invite", false).AddComponent<InviteViewController>();
        root.mInviteView = invite;
        t = invite.transform;
        invite.mPage1 = Scenes.Add(t, "Page1");
        invite.mNameInput = Scenes.Input(invite.mPage1.transform, "FamilyCodeInput").transform.parent.GetComponent<UIInput>();
        Scenes.Button(invite.mPage1.transform, "ButtonEnter");
        invite.mPage2 = Scenes.Add(t, "Page2");
        invite.mFamilyCodeLabel = Scenes.Label(invite.mPage2.transform, "FamilyCode");
        // The scene's button message: it opens the invited players' page.
        UIEventListener.Get(Scenes.Button(invite.mPage2.transform, "ButtonInvited")).onClick += delegate { invite.ShowFriendDetailPage(); };
        invite.mPage3 = Scenes.Add(t, "Page3");
        invite.mRoot = Scenes.Add(invite.mPage3.transform, "Grid");
        invite.mGrid = invite.mRoot.AddComponent<UIGrid>();
        GameObject award = Scenes.Add(invite.mPage3.transform, "AwardItem", false);
        FriendAchieve achieve = award.AddComponent<FriendAchieve>();
        achieve.mNumLabel = Scenes.Label(award.transform, "Num");
        achieve.mLevelLabel = Scenes.Label(award.transform, "Level");
        achieve.mProgressLabel = Scenes.Label(award.transform, "Progress");
        achieve.mHeroSprite = Sprite(award.transform, "Hero", "", true);
        achieve.mSkillSprite = Sprite(award.transform, "Skill", "", true);
        achieve.mRewardBtn = Scenes.Button(award.transform, "ButtonReward");
        achieve.mAlready = Sprite(award.transform, "Already", "yilingqu", false).gameObject;
        invite.mItemPrefab = award;
        invite.mPage4 = Scenes.Add(t, "Page4", false);
        invite.mShareTitleLabel = Scenes.Label(invite.mPage4.transform, "ShareTitle");
        invite.mShareInput = Scenes.Input(invite.mPage4.transform, "ShareInput").transform.parent.GetComponent<UIInput>();
        Scenes.Button(invite.mPage4.transform, "ButtonShare");
        Scenes.Button(invite.mPage4.transform, "ButtonInviteClose");

        InvitePage5ViewController page5 = Scenes.Add(t, "Page5", false).AddComponent<InvitePage5ViewController>();
        invite.mPage5 = page5.gameObject;
        page5.mFriendRoot = root;
        page5.mInviteLabel = Scenes.Label(page5.transform, "InviteNum");
        page5.mRoot = Scenes.Add(page5.transform, "Grid");
        page5.mGrid = page5.mRoot.AddComponent<UIGrid>();
        Scenes.Button(page5.transform, "P5ButtonClose");
        GameObject invited = Scenes.Add(page5.transform, "InviteItem", false);
        InviteItem invitedItem = invited.AddComponent<InviteItem>();
        invitedItem.mLvLabel = Scenes.Label(invited.transform, "Lv");
        invitedItem.mNameLabel = Scenes.Label(invited.transform, "Name");
        Scenes.Button(invited.transform, "ButtonMail");
        page5.mItemPrefab = invited;
    }

    /// <summary>The server's announcement: ChatProxy and its popup (title and text; a click closes it).</summary>
    static void Notice()
    {
        ChatProxy proxy = new GameObject("ChatProxy").AddComponent<ChatProxy>();
        GameObject popup = Scenes.Button(proxy.transform, "Notice");
        popup.SetActive(false);
        Notice notice = popup.AddComponent<Notice>();
        notice.mTitleLabel = Scenes.Label(popup.transform, "Title");
        notice.mContentLabel = Scenes.Label(popup.transform, "Text");
        proxy.mNotice = popup;
    }

    /// <summary>
    /// The everyday activities: the grid and the row template (icon, title, task, progress and
    /// reward, and its claim and go-to buttons, whose clicks reach the panel).
    /// </summary>
    static void ActivityEveryDay(UIC_22_AcivityEveryDay panel)
    {
        panel.grid = Scenes.Add(panel.transform, "Grid").AddComponent<UIGrid>();
        GameObject row = Scenes.Add(panel.transform, "ItemObj", false);
        ActivityEveryDayItem item = row.AddComponent<ActivityEveryDayItem>();
        item.mIcon = Sprite(row.transform, "Icon", "", true);
        item.mTitle = Scenes.Label(row.transform, "Title");
        item.mQuest = Scenes.Label(row.transform, "Quest");
        item.mRate = Scenes.Label(row.transform, "Rate");
        item.mReward = Scenes.Label(row.transform, "Reward");
        item.CanAwardBtn = Notify(row.transform, "CanAwardBtn", panel);
        item.GoToBtn = Notify(row.transform, "GoToBtn", panel);
        // The panel walks up from a clicked button to its row.
        item.CanAwardBtn.placeholderBacked = item.GoToBtn.placeholderBacked = false;
        panel.ItemObj = row;
    }

    /// <summary>
    /// The achievements: the grid and the row template, clickable as a whole (a claim, or the
    /// heroes screen that SwitchToUICType names for a row still to finish), with its award sign.
    /// </summary>
    static void Achievement(UIC_23_AcivityAchievement panel, UIC_Root root)
    {
        panel.grid = Scenes.Add(panel.transform, "Grid").AddComponent<UIGrid>();
        GameObject row = Notify(panel.transform, "ItemObj", panel);
        row.SetActive(false);
        ActivityChenJiuItem item = row.AddComponent<ActivityChenJiuItem>();
        item.mIcon = Sprite(row.transform, "Icon", "", true);
        item.mQuest = Scenes.Label(row.transform, "Quest");
        item.mRate = Scenes.Label(row.transform, "Rate");
        item.mReward = Scenes.Label(row.transform, "Reward");
        item.mAwardSign = Sprite(row.transform, "AwardSign", "lingqu", false).gameObject;
        item.SwitchToUICType = root.GetUICByType(typeof(UIC_5_Heros));
        panel.ItemObj = row;
    }

    /// <summary>
    /// The charge shop: the grid, the row template (icon, name, text, price, recommendation
    /// badge and its button) and, under it, the purchase panel ChargeInfo with the item, its price,
    /// the balance and the shortfall line.
    /// </summary>
    static void Charge(UIC_20_Charge panel)
    {
        panel.gird = Scenes.Add(panel.transform, "Grid").AddComponent<UIGrid>();
        panel.ChagerList = panel.gird.gameObject;
        GameObject row = Scenes.Add(panel.transform, "ItemClone", false);
        ChargeItemCtl item = row.AddComponent<ChargeItemCtl>();
        item.icon = Sprite(row.transform, "Icon", "", true);
        item.tuijian = Sprite(row.transform, "Tuijian", "tuijian", false).gameObject;
        item.LabName = Scenes.Label(row.transform, "Name");
        item.LabDec = Scenes.Label(row.transform, "Desc");
        item.LabPrice = Scenes.Label(row.transform, "Price");
        item.bgBtn = Scenes.Button(row.transform, "bgBtn");
        panel.itemClone = row;

        ChargeInfo info = Scenes.Add(panel.transform, "ChargeInfo", false).AddComponent<ChargeInfo>();
        Transform t = info.transform;
        info.Root = panel;
        info.labTitle = Scenes.Label(t, "Title");
        info.lab1 = Scenes.Label(t, "ItemText");
        info.lab1_1 = Scenes.Label(t, "Item");
        info.lab2 = Scenes.Label(t, "PriceText");
        info.lab2_1 = Scenes.Label(t, "Price");
        info.lab3 = Scenes.Label(t, "BalanceText");
        info.lab3_1 = Scenes.Label(t, "Balance");
        info.lab4 = Scenes.Label(t, "Short");
        info.BtnPay = Scenes.Button(t, "BtnPay");
        Scenes.Button(t, "BtnCharge");
        Scenes.Button(t, "BtnClose");
    }

    /// <summary>The first-charge gift: title, text, the gift grid with its template, and the buttons.</summary>
    static void FirstCharge(UIC_31_FirstCharge panel)
    {
        Transform t = panel.transform;
        panel.m_LabTitle = Scenes.Label(t, "Title");
        panel.m_LabDes = Scenes.Label(t, "Desc");
        panel.gird = Scenes.Add(t, "Grid").AddComponent<UIGrid>();
        GameObject gift = Scenes.Add(t, "ItemClone", false);
        GiftChargeItemCtl item = gift.AddComponent<GiftChargeItemCtl>();
        item.icon = Sprite(gift.transform, "Icon", "", true);
        item.LabAtt = Scenes.Label(gift.transform, "Level");
        item.LabHp = Scenes.Label(gift.transform, "Hp");
        item.LabGuid = Scenes.Label(gift.transform, "Guide");
        item.LabHeroName = Scenes.Label(gift.transform, "HeroName");
        panel.m_ItemClone = gift;
        panel.m_LabEnterBtn = Scenes.Label(Notify(t, "BtnEnter", panel).transform, "Label");
        Notify(t, "BtnClose", panel);
        Notify(t, "GrayBG", panel);
    }

    /// <summary>The VIP screen: the days left (in their own group) or the button to the charge shop, and close.</summary>
    static void Vip(UIC_36_Vip panel)
    {
        Transform t = panel.transform;
        panel.mBtnClose = Scenes.Button(t, "BtnClose").AddComponent<UIImageButton>();
        panel.mBtnOk = Scenes.Button(t, "BtnOk").AddComponent<UIImageButton>();
        Sprite(panel.mBtnOk.transform, "Background", "chongzhi", true);
        panel.mLeftTime = Scenes.Add(t, "LeftTime", false);
        panel.mLabelLeftTime = Scenes.Label(panel.mLeftTime.transform, "Days");
    }

    /// <summary>
    /// The treasure draw: a gold and a diamond box, each a front (cost of one draw, check button)
    /// and a back (the same cost, one and ten draw buttons, ten draws' price, back button), the
    /// ten draws' texts, and the result panel with its icon template.
    /// </summary>
    static void Treasure(UIC_34_Treasure panel)
    {
        Transform t = panel.transform;
        panel.GoldBox = TreasureBox(t, "GoldBox");
        panel.GoldBox1 = TreasureBox(t, "GoldBox1");
        panel.DiamondBox = TreasureBox(t, "DiamondBox");
        panel.DiamondBox1 = TreasureBox(t, "DiamondBox1");
        panel.GoldCheckButton = Scenes.Button(panel.GoldBox.transform, "GoldCheckButton").AddComponent<UIImageButton>();
        panel.DiamondCheckButton = Scenes.Button(panel.DiamondBox.transform, "DiamondCheckButton").AddComponent<UIImageButton>();
        panel.GoldBackButton = Scenes.Button(panel.GoldBox1.transform, "GoldBackButton");
        panel.DiamondBackButton = Scenes.Button(panel.DiamondBox1.transform, "DiamondBackButton");
        panel.One_GoldBuyButton = Scenes.Button(panel.GoldBox1.transform, "One_GoldBuyButton").AddComponent<UIImageButton>();
        panel.Ten_GoldBuyButton = Scenes.Button(panel.GoldBox1.transform, "Ten_GoldBuyButton").AddComponent<UIImageButton>();
        panel.One_DiamondBuyButton = Scenes.Button(panel.DiamondBox1.transform, "One_DiamondBuyButton").AddComponent<UIImageButton>();
        panel.Ten_DiamondBuyButton = Scenes.Button(panel.DiamondBox1.transform, "Ten_DiamondBuyButton").AddComponent<UIImageButton>();
        panel.GoldTenPriceLabel = Scenes.Label(panel.GoldBox1.transform, "TenPrice");
        panel.DiamondTenPriceLabel = Scenes.Label(panel.DiamondBox1.transform, "TenPrice");
        panel.GoldTenDescLabel = Scenes.Label(panel.GoldBox1.transform, "TenDesc");
        panel.DiamondTenDescLabel = Scenes.Label(panel.DiamondBox1.transform, "TenDesc");
        panel.DiamondDescIcon = Sprite(panel.DiamondBox.transform, "DescIcon", "", true);
        panel.PlayButton = Scenes.Button(t, "PlayButton").AddComponent<UIButton>();

        TreasureResultController result = Scenes.Add(t, "Result", false).AddComponent<TreasureResultController>();
        Transform r = result.transform;
        panel.treasureResultController = result;
        result.treasure = panel;
        result.TreasureIconParent = Scenes.Add(r, "Icons");
        // The icon prefab: active, kept under an inactive holder, as the controller shows its clones as they are.
        GameObject icon = Scenes.Add(Scenes.Add(r, "Prefabs", false).transform, "IconPrefab");
        TreasureIcon treasureIcon = icon.AddComponent<TreasureIcon>();
        treasureIcon.Bg = Sprite(icon.transform, "Bg", "", true);
        treasureIcon.Icon = Sprite(icon.transform, "Icon", "", true);
        treasureIcon.NameLabel = Scenes.Label(icon.transform, "Name");
        treasureIcon.NumLabel = Scenes.Label(icon.transform, "Num");
        result.TreasureIconPrefab = icon;
        result.Bg = Sprite(r, "Bg", "", true);
        result.Bg1 = Sprite(r, "Bg1", "", true);
        result.Title = Scenes.Add(r, "Title");
        result.TitleIcon = Sprite(result.Title.transform, "TitleIcon", "", true);
        result.TitleLabel = Scenes.Label(result.Title.transform, "TitleLabel");
        result.Again = Scenes.Add(r, "Again");
        result.SwipeAgain = Scenes.Add(result.Again.transform, "SwipeAgain", false);
        result.AgainButton = Scenes.Button(result.SwipeAgain.transform, "AgainButton").AddComponent<UIImageButton>();
        result.CostIcon = Sprite(result.SwipeAgain.transform, "CostIcon", "", true);
        result.CostLabel = Scenes.Label(result.SwipeAgain.transform, "CostLabel");
        result.CloseButton = Scenes.Button(result.Again.transform, "CloseButton").AddComponent<UIImageButton>();
    }

    static GameObject TreasureBox(Transform parent, string name)
    {
        GameObject box = Scenes.Add(parent, name);
        TreasureCostShow cost = box.AddComponent<TreasureCostShow>();
        cost.Diban = Sprite(box.transform, "Diban", "", true);
        cost.Icon = Sprite(box.transform, "CostIcon", "", true);
        cost.CostLabel = Scenes.Label(box.transform, "Cost");
        cost.TimeLabel = Scenes.Label(box.transform, "Time");
        return box;
    }

    /// <summary>
    /// The redeem code on the role detail's exchange part (DuiHuan), shown as the Inspector's
    /// GameConfig.mOpenExchange "1" asks: the code's input and its OK button.
    /// </summary>
    static void RedeemCode(UIC_29_RoleDetail detail)
    {
        UnityEngine.Object.FindObjectOfType<GameConfig>().mOpenExchange = "1";
        GameObject part = ((RoleDetailViewController)detail.mRoot.mRoleDetail).mDuiHuan;
        ExchangeViewController exchange = part.AddComponent<ExchangeViewController>();
        exchange.mInput = Scenes.Input(part.transform, "CodeInput").transform.parent.GetComponent<UIInput>();
        Scenes.Button(part.transform, "ButtonOK");
    }

    /// <summary>
    /// The mysterious shop: its root view controller with the shop view, the goods grid and the
    /// good template (name, amount, price, coin and buy button), and the close button.
    /// </summary>
    static void MysteriousShop(UIC_28_MysteriousShop panel)
    {
        Notify(panel.transform, "CloseXBtn", panel);
        panel.mShopRootController = ShopRoot(panel.transform, true);
    }

    /// <summary>The mysterious shop's root and its view: the grid and the goods row it clones.</summary>
    static ShopRootViewController ShopRoot(Transform parent, bool active)
    {
        ShopRootViewController root = Scenes.Add(parent, "ShopRoot", active).AddComponent<ShopRootViewController>();
        MysteriousShopViewController view = Scenes.Add(root.transform, "ShopView", false).AddComponent<MysteriousShopViewController>();
        root.mShopView = view;
        view.mGrid = Scenes.Add(view.transform, "Grid").AddComponent<UIGrid>();
        GameObject good = Scenes.Add(view.transform, "Good", false);
        Scenes.Label(good.transform, "Name");
        Scenes.Label(good.transform, "Num");
        Scenes.Label(good.transform, "Price");
        Sprite(good.transform, "Cost", "", true);
        Scenes.Button(good.transform, "BuyBtn");
        view.mItemPrefab = good;
        return root;
    }

    /// <summary>
    /// The hero list: one shelf (bookShelf0, its books in HeroList) under the centering panel, the
    /// page marks, and the templates it clones: a book (a clickable item with its fragment slider,
    /// three equipment slots, level, name, troop and name-plate sprites), a wooden shelf and the
    /// hero portrait prefab named after HeroResConfig's HFIP.
    /// </summary>
    static void Heroes(UIC_5_Heros heroes, HeroPatchWay ways)
    {
        Transform t = heroes.transform;
        heroes.getHeroPatchWay = ways.gameObject;
        Notify(t, "TroopsBtn", heroes);
        heroes.mCenterOnChild = Scenes.Add(t, "Shelves").AddComponent<UICenterOnChild>();
        heroes.mCoc = heroes.mCenterOnChild.gameObject.AddComponent<UICOC>();
        heroes.mPageControl = Scenes.Add(t, "Pages").AddComponent<PageControl>();
        heroes.mPageControl.mGrid = Scenes.Add(heroes.mPageControl.transform, "Grid").AddComponent<UIGrid>();
        heroes.mBookShelfPrefab = Scenes.Add(heroes.mCenterOnChild.transform, "bookShelf0", false);
        BookShelfController shelf = heroes.mBookShelfPrefab.AddComponent<BookShelfController>();
        shelf.mChildRoot = Scenes.Add(shelf.transform, "HeroList");
        shelf.mGrid = shelf.mChildRoot.AddComponent<UIGrid>();
        Scenes.Add(t, "HeroCounts").AddComponent<HeroCounts>();

        GameObject book = Scenes.Button(t, "Book");
        book.SetActive(false);
        heroes.mBookShelfItemPrefab = book;
        BookShelfItem item = book.AddComponent<BookShelfItem>();
        item.Slider = Scenes.Add(book.transform, "Slider", false);
        item.Slider.AddComponent<UISlider>();
        Scenes.Label(item.Slider.transform, "Label");
        Scenes.Add(item.Slider.transform, "TeXiao", false);
        GameObject[] equips = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            equips[i] = Scenes.Add(book.transform, "Equip" + i);
            EquipItem equip = equips[i].AddComponent<EquipItem>();
            equip.Sprite = Sprite(equips[i].transform, "Sprite", string.Empty, false);
            equip.Kuang = Sprite(equips[i].transform, "Kuang", "NormalFrame", true);
            equip.Can = Scenes.Add(equips[i].transform, "Can", false);
            equip.Wei = Scenes.Add(equips[i].transform, "Wei", false);
            equip.Mix = Scenes.Add(equips[i].transform, "Mix", false);
            equip.Wu = Scenes.Add(equips[i].transform, "Wu", false);
        }
        item.Equip0 = equips[0];
        item.Equip1 = equips[1];
        item.Equip2 = equips[2];
        item.Level = Scenes.Label(book.transform, "Level");
        item.HeroName = Scenes.Label(book.transform, "HeroName");
        item.Troops = Sprite(book.transform, "Troops", string.Empty, true);
        item.Color_Label = Sprite(book.transform, "Color_Label", string.Empty, true);
        heroes.mBookShelfWoodPrefab = Scenes.Add(t, "Wood", false);
        GameObject portrait = Scenes.Add(t, "HeroHugeIcon", false);
        HeroHughFullIcon icon = portrait.AddComponent<HeroHughFullIcon>();
        icon.HeroIcon = Sprite(portrait.transform, "HeroIcon", string.Empty, true);
        heroes.mHeroHugeFullIconPrefabs = new[] { portrait };
    }

    /// <summary>
    /// The fragment sources popup that the hero list and hero info open: the hero's icon, the
    /// fragment's name and count, three stage rows Way1..Way3 (sprite, chapter, stage, attempts
    /// left), the text shown when nothing drops it, and its back button.
    /// </summary>
    static HeroPatchWay PatchWays(Transform parent)
    {
        HeroPatchWay ways = Scenes.Add(parent, "HeroPatchWay", false).AddComponent<HeroPatchWay>();
        Transform t = ways.transform;
        ways.mBackBtn = Notify(t, "BackBtn", ways);
        ways.mIcon = Sprite(t, "Icon", string.Empty, true);
        ways.mName = Scenes.Label(t, "Name");
        ways.mPatch = Scenes.Label(t, "Patch");
        ways.mWayLabel = Scenes.Label(t, "NoDrop").gameObject;
        ways.mWayLabel.GetComponent<UILabel>().text = "-";
        ways.mWay = Scenes.Add(t, "Ways");
        for (int i = 1; i <= 3; i++)
        {
            GameObject way = Notify(ways.mWay.transform, "Way" + i, ways);
            way.SetActive(false);
            Sprite(way.transform, "Sprite", string.Empty, true);
            Scenes.Label(way.transform, "Zhang");
            Scenes.Label(way.transform, "Guan");
            Scenes.Label(way.transform, "Count");
        }
        return ways;
    }

    /// <summary>
    /// The hero info screen: name, name plate, troop (its icon the troop object's first child),
    /// level, HP and fighting labels, the three equipment slots Equip0..Equip2 (icon, quality frame
    /// and the Can/Wei/Wu/Mix marks), the fragment bar, three skill items (each in its own group),
    /// the model, the buttons with their glow (TeXiao), the promotion confirm box Tishi and the two
    /// result panels.
    /// </summary>
    static void HeroInfo(UIC_6_HeroInfo info, HeroPatchWay ways)
    {
        Transform t = info.transform;
        info.getHeroPatchWay = ways.gameObject;
        info.mNameLbl = Scenes.Label(t, "Name");
        info.mLabelColor = Sprite(t, "NamePlate", string.Empty, true);
        info.mTroop = Scenes.Add(t, "Troop");
        Sprite(info.mTroop.transform, "TroopIcon", string.Empty, true);
        info.mTroopNameLbl = Scenes.Label(info.mTroop.transform, "TroopName");
        info.mPropertyLabels = new[] { Scenes.Label(t, "Level"), Scenes.Label(t, "HP"), Scenes.Label(t, "Fighting") };
        info.mEquips = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = info.mEquips[i] = Notify(t, "Equip" + i, info);
            Sprite(slot.transform, "Sprite", string.Empty, true);
            Sprite(slot.transform, "Kuang", "NormalFrame", true);
            foreach (string mark in new[] { "Can", "Wei", "Wu", "Mix" })
            {
                Scenes.Add(slot.transform, mark, false);
            }
        }
        info.mSlider = Scenes.Add(t, "Fragments");
        info.mSlider.AddComponent<UISlider>();
        Scenes.Label(info.mSlider.transform, "Label");
        info.Label = Scenes.Add(t, "NoPromotion", false);
        info.mSkillItems = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            Transform skill = Scenes.Add(Scenes.Add(t, "Skill" + i).transform, "Item").transform;
            info.mSkillItems[i] = skill;
            Sprite(skill, "icon", string.Empty, true);
            Scenes.Label(skill, "title");
            Scenes.Label(skill, "info");
            Scenes.Add(skill, "Sprite (jinyong)", false);
            Scenes.Add(skill, "Sprite (suo)", false);
        }
        info.HMC = Scenes.Add(t, "Model").AddComponent<HeroModelController>();
        info.HMC.mAkaLabel = Scenes.Label(info.HMC.transform, "Aka");
        info.HMC.mStarSprite = Sprite(info.HMC.transform, "Stars", string.Empty, true);
        info.HMC.mFrameSprite = Sprite(info.HMC.transform, "Frame", string.Empty, true);
        info.LevelUpBtn = Notify(t, "LevelUpBtn", info);
        info.QiangHuaBtn = Notify(t, "QiangHuaBtn", info);
        info.EvolutionBtn = Notify(t, "EvolutionBtn", info);
        info.PatchBtn = Notify(t, "PatchBtn", info);
        info.ZhuanZhiBtn = Notify(t, "ZhuanZhiBtn", info);
        foreach (GameObject button in new[] { info.LevelUpBtn, info.EvolutionBtn, info.ZhuanZhiBtn })
        {
            Scenes.Add(button.transform, "TeXiao", false);
        }
        info.Tishi = Scenes.Add(t, "Tishi", false);
        info.tishiLabel = Scenes.Label(info.Tishi.transform, "TishiLabel");
        Notify(info.Tishi.transform, "QueDing", info);
        Notify(info.Tishi.transform, "Cancle", info);
        info.resultInfo = Result(t, "FragmentResult").gameObject;
        info.zhuanzhiInfo = Result(t, "EquipResult").gameObject;
    }

    /// <summary>A promotion result panel (inactive): the hero before and after, and its close button.</summary>
    static UpgradeHeroByFragmentResult Result(Transform parent, string name)
    {
        GameObject go = Scenes.Add(parent, name, false);
        UpgradeHeroByFragmentResult result = name == "EquipResult" ? go.AddComponent<UpgradeHeroByEquipmentResult>() : go.AddComponent<UpgradeHeroByFragmentResult>();
        result.mBeforeHero = Scenes.Add(go.transform, "Before").AddComponent<HeroDataShow>();
        result.mAfterHero = Scenes.Add(go.transform, "After").AddComponent<HeroDataShow>();
        result.mBeforeHero.NO = Scenes.Label(result.mBeforeHero.transform, "Name");
        result.mAfterHero.NO = Scenes.Label(result.mAfterHero.transform, "Name");
        Scenes.Button(go.transform, "CloseBtn");
        return result;
    }

    /// <summary>
    /// The equipment panel (UI_Equipments, always active; its Panel shows): icon, frame, name,
    /// description, the level it needs and its bonuses, and the wear and close buttons.
    /// </summary>
    static void Equipments(UIEquipments equipments)
    {
        equipments.mPanel = Scenes.Add(equipments.transform, "Panel", false);
        Transform t = equipments.mPanel.transform;
        equipments.mIconSprite = Sprite(t, "Icon", string.Empty, true);
        equipments.mFrameSprite = Sprite(t, "Frame", string.Empty, true);
        equipments.mNameLabel = Scenes.Label(t, "EquipName");
        equipments.mDescLabel = Scenes.Label(t, "Desc");
        equipments.mLevelLabel = Scenes.Label(t, "NeedLevel");
        equipments.mAttackLabel = Scenes.Label(t, "Attack");
        equipments.mGuideLabel = Scenes.Label(t, "Guide");
        equipments.mHealthLabel = Scenes.Label(t, "Health");
        equipments.mConfirmWearBtn = Scenes.Button(t, "ConfirmWearBtn");
        equipments.mMixLabel = Scenes.Label(t, "Formula");
        equipments.mMixBtn = Scenes.Button(t, "MixBtn");
        Scenes.Button(t, "CloseBtn");
    }

    /// <summary>
    /// The hero level-up screen: its control center with the hero's icon (level, portrait, frame,
    /// stars, troop), the level/HP/attack columns before and after with the level bar, the cost and
    /// the level-up button.
    /// </summary>
    static void HeroLevelUp(UIC_7_LevelUp levelUp)
    {
        HLU_ControlCenter center = levelUp.mControlCenter = Scenes.Add(levelUp.transform, "ControlCenter").AddComponent<HLU_ControlCenter>();
        Transform t = center.transform;
        center.mHeroIcon = Scenes.Add(t, "HeroIcon").AddComponent<HIHeroIconShow>();
        center.mHeroIcon.mHeroLevelLabel = Scenes.Label(center.mHeroIcon.transform, "HeroLevel");
        center.mLevelChanges = Scenes.Add(t, "Changes").AddComponent<HeroLevelChangesAni>();
        HeroLevelChanges columns = center.mLevelChanges.HLC = center.mLevelChanges.gameObject.AddComponent<HeroLevelChanges>();
        string[] names = { "OldLevel", "NewLevel", "OldHP", "NewHP", "OldAttack", "NewAttack" };
        columns.m_Labels = Array.ConvertAll(names, name => Scenes.Label(center.mLevelChanges.transform, name));
        columns.m_ExpSlider = Scenes.Add(t, "ExpBar").AddComponent<UISlider>();
        center.mCostLabel = Scenes.Label(t, "Cost");
        center.mLevelUpBtn = Scenes.Button(t, "LevelUpBtn");
    }

    /// <summary>
    /// The troop level-up screen: the hero (name, icon, frame, level, stars), the troop (type,
    /// name, attack, combo, icon), the exp bar with its label, the gold label, the hint box and the
    /// popup, the item grid (Equip) with its template cell Col_00 (a PropItem with its minus
    /// button), the button that shows the items (ItemsSprite) and the train button.
    /// </summary>
    static void TroopLevelUp(UIC_37_TroopLevelUp troop)
    {
        Transform t = troop.transform;
        troop.heroName = Scenes.Label(t, "HeroName");
        troop.heroIcon = Sprite(t, "HeroIcon", string.Empty, true);
        troop.kuang = Sprite(t, "Frame", string.Empty, true);
        troop.level = Scenes.Label(t, "HeroLevel");
        troop.star = Sprite(t, "Stars", "xing", true);
        troop.troopType = Sprite(t, "TroopType", string.Empty, true);
        troop.troopName = Scenes.Label(t, "TroopName");
        troop.troopAtk = Scenes.Label(t, "TroopAttack");
        troop.troopCambo = Scenes.Label(t, "TroopCombo");
        troop.troopIcon = Sprite(t, "TroopIcon", string.Empty, true);
        troop.slider = Scenes.Add(t, "ExpBar").AddComponent<UISlider>();
        troop.foreground = Sprite(troop.slider.transform, "Foreground", "jindutiaolan", true);
        troop.sliderLabel = Scenes.Label(troop.slider.transform, "Exp");
        troop.Coin = Scenes.Add(t, "Coin", false);
        troop.levelUpTip = Scenes.Label(t, "Gold");
        troop.TiShi = Scenes.Add(t, "TiShi", false);
        troop.tishiLabel = Scenes.Label(troop.TiShi.transform, "Hint");
        troop.Pop = Scenes.Add(t, "Pop", false);
        troop.popLabel = Scenes.Label(troop.Pop.transform, "PopLabel");
        troop.Equip = Scenes.Add(t, "Items", false);
        troop.grid = Scenes.Add(troop.Equip.transform, "Grid").transform;
        troop.Col_00 = Scenes.Add(troop.grid, "Col_00", false);
        PropItem cell = troop.Col_00.AddComponent<PropItem>();
        cell.troopLevelUp = troop;
        cell.propIcon = Sprite(cell.transform, "PropIcon", string.Empty, false);
        cell.equipIcon = Sprite(cell.transform, "EquipIcon", string.Empty, false);
        cell.equipPatchIcon = Sprite(cell.transform, "PatchIcon", string.Empty, false);
        cell.num = Scenes.Label(cell.transform, "Num");
        cell.JianBtn = Scenes.Button(cell.transform, "JianBtn").AddComponent<UIImageButton>();
        cell.JianBtn.gameObject.SetActive(false);
        Notify(t, "ItemsSprite", troop);
        Notify(t, "QiangHuaBtn", troop);
    }

    /// <summary>
    /// The props bag: the grid (PropDataSet, rows cloned from the Row template, five cells each whose
    /// PropData hands a click to the grid's OnClickShowInfo through a button message),
    /// the detail panel (icons, name, description, price, the use and sell buttons) and the sell
    /// dialog (amount slider, minus, plus, total, sell and close).
    /// </summary>
    static void Props(UIC_30_Props props)
    {
        Transform t = props.transform;
        PropDataSet grid = props.PDS = Scenes.Add(t, "Grid").AddComponent<PropDataSet>();
        grid.mAudioSource = grid.gameObject.AddComponent<AudioSource>();
        // The row prefab: active itself (its clones show), kept in an inactive holder.
        grid.Row = Scenes.Add(Scenes.Add(t, "Templates", false).transform, "Row");
        for (int i = 0; i < 5; i++)
        {
            PropCell cell = Scenes.Add(grid.Row.transform, "Cell_" + i).AddComponent<PropCell>();
            cell.SelectedSprite = Sprite(cell.transform, "Selected", "xuanzhong", false);
            cell.QualitySprite = Sprite(cell.transform, "Quality", string.Empty, true);
            cell.PropItem = Scenes.Button(cell.transform, "PropData");
            PropDataShow show = cell.PropItem.AddComponent<PropDataShow>();
            show.PropCount = Scenes.Label(cell.PropItem.transform, "Count");
            show.PropIcon = Sprite(cell.PropItem.transform, "Icon", string.Empty, true);
            UIButtonMessage message = cell.PropItem.AddComponent<UIButtonMessage>();
            message.target = grid.gameObject;
            message.functionName = "OnClickShowInfo";
        }
        PropInfo info = grid.PropInfo = Scenes.Add(t, "PropInfo").AddComponent<PropInfo>();
        Transform infoRoot = info.transform;
        info.UILabelName = Scenes.Label(infoRoot, "PropName");
        info.UILabelDes = Scenes.Label(infoRoot, "PropDes");
        info.UILabelMoney = Scenes.Label(infoRoot, "Price");
        info.UIImageButtonUse = Scenes.Button(infoRoot, "UseBtn").AddComponent<UIImageButton>();
        info.UIImageButtonSale = Scenes.Button(infoRoot, "SaleBtn").AddComponent<UIImageButton>();
        PropSellInfo sell = Scenes.Add(infoRoot, "SellInfo", false).AddComponent<PropSellInfo>();
        info.mPropSellInfo = sell.gameObject;
        sell.UILabelTotalNum = Scenes.Label(sell.transform, "SellCount");
        sell.UILabelTotalMoney = Scenes.Label(sell.transform, "SellMoney");
        sell.UISliderCount = Scenes.Add(sell.transform, "SellSlider").AddComponent<UISlider>();
        sell.UIImageButtonSale = Scenes.Button(sell.transform, "SellOkBtn").AddComponent<UIImageButton>();
        sell.UIImageButtonDel = Scenes.Button(sell.transform, "SellDelBtn").AddComponent<UIImageButton>();
        sell.UIImageButtonAdd = Scenes.Button(sell.transform, "SellAddBtn").AddComponent<UIImageButton>();
        sell.UIImageButtonClose = Scenes.Button(sell.transform, "SellCloseBtn").AddComponent<UIImageButton>();
    }

    /// <summary>The fragments-to-hero screen: its cost text, the hero shown once made (dongHua with its Desc), and its buttons.</summary>
    static void GetHero(UIC_35_GetHero getHero)
    {
        Transform t = getHero.transform;
        getHero.label = Scenes.Label(t, "Cost");
        getHero.dongHua = Scenes.Add(t, "DongHua", false).transform;
        Scenes.Label(getHero.dongHua, "Desc");
        foreach (string button in new[] { "QueRenBtn", "BackBtn", "Box" })
        {
            Notify(t, button, getHero);
        }
    }

    /// <summary>
    /// The main-city tutorial's targets by their UserGuide.xml ids: 0 the role button, 1 the rename
    /// button, 2 the rename panel's OK, 3 the role screen's close button, 4 the heroes entrance.
    /// </summary>
    static GameObject[] GuideTargets(Transform ui)
    {
        UIC_29_RoleDetail detail = ui.GetComponentsInChildren<UIC_29_RoleDetail>(true)[0];
        return new[]
        {
            Named(ui.GetComponentsInChildren<MainUIController>(true)[0].transform, "RoleBtn"),
            Named(detail.transform, "ChangeNameBtn"),
            ui.GetComponentsInChildren<RoleChangeName>(true)[0].mBtnOk,
            detail.transform.Find("CloseXBtn").gameObject,
            Named(GameObject.Find("GlobalBar").transform, "3_HeroEntrance"),
        };
    }

    static GameObject Named(Transform parent, string name)
    {
        foreach (Transform child in parent.GetComponentsInChildren<Transform>(true))
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// The arena panel: its title (stage sprite, score band, own rank and score, stage name,
    /// attempts), the my-stage list and the top list (grids of clones of an inactive row), the
    /// tabs, the stage table with the eight stage buttons, the opponent's heroes, the stage reward
    /// table, the matching overlay and the fight, shop, top list and back buttons.
    /// </summary>
    static void Arena(AreanViewController arena)
    {
        Transform t = arena.transform;
        arena.UIROOT = Scenes.Add(t, "UIROOT");
        Transform ui = arena.UIROOT.transform;
        arena.mBlockingObj = Scenes.Add(t, "Blocking", false);
        arena.mTitle = Scenes.Add(ui, "Title");
        foreach (string label in new[] { "LabelTime", "LabelSoc", "LabelMySoc", "LabelStage" })
        {
            Scenes.Label(arena.mTitle.transform, label);
        }
        Scenes.Add(arena.mTitle.transform, "stage").AddComponent<UISprite>();
        arena.MyForceCost = Scenes.Label(ui, "ForceCost");
        arena.TabsBg = new[] { Notify(ui, "M-RankBtn", arena).AddComponent<UISprite>(), Notify(ui, "R-Top4Btn", arena).AddComponent<UISprite>() };
        arena.EnterBtn = Notify(ui, "ArenaEnterBtn", arena);
        arena.RMBBtn = Notify(ui, "ToRMBBtn", arena);
        arena.RTop3Btn = Notify(ui, "R-Top3Btn", arena);
        Notify(ui, "ArenaBackBtn", arena);

        arena.SELFROOT = Scenes.Add(ui, "SelfRank");
        arena.selfRankGrid = RankList(arena.SELFROOT.transform);
        arena.selfRankPrefab = RankRow(arena.SELFROOT.transform, "SelfRow", "Sprite");
        Scenes.Label(arena.selfRankPrefab.transform, "LabelNum");
        arena.selfRankPrefab.AddComponent<UIEventListener>();
        arena.RANKROOT = Scenes.Add(ui, "TopRank", false);
        arena.topGrid = RankList(arena.RANKROOT.transform);
        arena.topRankPrefab = RankRow(arena.RANKROOT.transform, "TopRow", "Background");
        Scenes.Add(arena.topRankPrefab.transform, "SpriteRank").AddComponent<UISprite>();
        Scenes.Label(Scenes.Add(arena.topRankPrefab.transform, "RoleRank").transform, "Label");
        arena.topRankPrefab.transform.Find("Role/BG1").gameObject.AddComponent<UISprite>();
        arena.topRankPrefab.transform.Find("Role/BG2").gameObject.AddComponent<UISprite>();
        arena.RMBROOT = Scenes.Add(ui, "RMB", false);
        arena.KingcraftROOT = Scenes.Add(ui, "Stages", false);
        foreach (string stage in new[] { "Novice", "Bronze", "Silver", "Gold", "Platina", "Diamond", "Master", "First" })
        {
            Notify(arena.KingcraftROOT.transform, stage, arena);
        }
        for (int i = 1; i <= 8; i++)
        {
            Scenes.Label(arena.KingcraftROOT.transform, "Label" + i);
        }

        arena.mbattlePrompt = Scenes.Add(t, "BattlePrompt", false);
        arena.battlePrompt = arena.mbattlePrompt.AddComponent<BattlePromptFormation>();
        arena.battlePrompt.UIROOT = Scenes.Add(arena.mbattlePrompt.transform, "UIROOT");
        Transform prompt = arena.battlePrompt.UIROOT.transform;
        arena.battlePrompt.mLabelRoleName = Scenes.Label(prompt, "RoleName");
        arena.battlePrompt.itemGrid = Scenes.Add(prompt, "Grid").AddComponent<UIGrid>();
        GameObject hero = Scenes.Add(prompt, "Hero", false);
        Scenes.Label(hero.transform, "Lv");
        Scenes.Label(hero.transform, "LabelName");
        foreach (string sprite in new[] { "hero", "bg", "star", "Troop/troop" })
        {
            hero.transform.Find(sprite).gameObject.AddComponent<UISprite>();
        }
        arena.battlePrompt.heroPrefab = hero;
        Notify(prompt, "PromptCloseBtn", arena.battlePrompt);

        arena.mArenaReward = Scenes.Add(t, "ArenaReward", false);
        arena.arenaReward = arena.mArenaReward.AddComponent<ArenaReward>();
        arena.arenaReward.UIROOT = Scenes.Add(arena.mArenaReward.transform, "UIROOT");
        Transform reward = arena.arenaReward.UIROOT.transform;
        arena.arenaReward.title = Scenes.Label(reward, "Title");
        arena.arenaReward.itemGrid = RankList(reward);
        GameObject band = Scenes.Add(reward, "Band", false);
        foreach (string label in new[] { "LabelPrize1", "LabelPrize2", "LabelPrize3", "LabelRankNo" })
        {
            Scenes.Label(band.transform, label);
        }
        band.transform.Find("GameObject/bg").gameObject.AddComponent<UISprite>();
        arena.arenaReward.heroPrefab = band;
        Notify(reward, "RewardCloseBtn", arena.arenaReward);

        arena.mMatching = Scenes.Add(t, "Matching", false);
        arena.mMatching.transform.Find("Magnifier/CaptionIcon").gameObject.AddComponent<UISprite>();
        Notify(arena.mMatching.transform, "MaBack", arena);
    }

    /// <summary>A scrolling grid of rank rows.</summary>
    static UIGrid RankList(Transform parent)
    {
        GameObject panel = Scenes.Add(parent, "Panel");
        panel.AddComponent<UIPanel>();
        panel.AddComponent<UIDraggablePanel>();
        return Scenes.Add(panel.transform, "Grid").AddComponent<UIGrid>();
    }

    /// <summary>An inactive rank row: win rate, score, name, portrait and the background sprite named.</summary>
    static GameObject RankRow(Transform parent, string name, string background)
    {
        GameObject row = Scenes.Button(parent, name);
        row.SetActive(false);
        foreach (string label in new[] { "LabelOdds", "LabelJifen", "LabelName" })
        {
            Scenes.Label(row.transform, label);
        }
        Scenes.Add(row.transform, background).AddComponent<UISprite>();
        row.transform.Find("Role/CaptionIcon").gameObject.AddComponent<UISprite>();
        return row;
    }

    /// <summary>
    /// The endless records screen: UIROOT (shown by the rank reply) with the tabs (their sprites in
    /// TabsBg), back and mask buttons, the season time, stamina cost, mystery blessing and attempts
    /// labels, the start buttons; the rank root with the own rank and its six reward rows
    /// (SelfRankShow) and the top list (RankListController, rows cloned from a template); the bar with
    /// the endless items (RMBListController, rows with their buy button ButtonHaoyou); the shop tab's
    /// root with the mysterious shop view; and the input blocker.
    /// </summary>
    static void Records(RecordsUIController records)
    {
        Transform t = records.transform;
        records.UIROOT = Scenes.Add(t, "UIROOT", false);
        records.mBlockingObj = Scenes.Add(t, "Blocking", false);
        Transform ui = records.UIROOT.transform;
        Notify(ui, "BgMarsk", records);
        Notify(ui, "BackBtn", records);
        string[] tabs = { "L-RMBBtn", "M-RankBtn", "R-Top3Btn" };
        records.TabsBg = new UISprite[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            records.TabsBg[i] = Notify(ui, tabs[i], records).AddComponent<UISprite>();
        }
        records.EnterBtn = Notify(ui, "EnterBtn", records);
        records.RMBBtn = Notify(ui, "ToRMBBtn", records);
        records.EndDaysLabel = Scenes.Label(ui, "EndDays");
        records.MyForceCost = Scenes.Label(ui, "ForceCost");
        records.MysterBlessRoot = Scenes.Add(ui, "Bless", false);
        records.MysteryBlessIcon = Sprite(records.MysterBlessRoot.transform, "Icon", "", true);
        records.MysteryBlessDesc = Scenes.Label(records.MysterBlessRoot.transform, "Desc");
        records.FreeTimesRoot = Scenes.Add(ui, "FreeTimes", false);
        records.LeftTimes_Free = Scenes.Label(records.FreeTimesRoot.transform, "Left");
        records.BuyTimesRoot = Scenes.Add(ui, "BuyTimes", false);
        records.LeftTimes_Buy = Scenes.Label(records.BuyTimesRoot.transform, "Left");
        records.Cost_Buy = Scenes.Label(records.BuyTimesRoot.transform, "Cost");
        records.mBg = Scenes.Add(ui, "TimesBg").transform;

        records.RANKROOT = Scenes.Add(ui, "RankRoot");
        records.RMBROOT = Scenes.Add(ui, "RMBRoot", false);
        SelfRankShow self = Scenes.Add(records.RANKROOT.transform, "SelfRank").AddComponent<SelfRankShow>();
        self.mRankLabel = Scenes.Label(self.transform, "Rank");
        self.mValuesShow = new RewardValuesShow[6];
        for (int i = 0; i < self.mValuesShow.Length; i++)
        {
            RewardValuesShow row = self.mValuesShow[i] = Scenes.Add(self.transform, "Reward_" + i).AddComponent<RewardValuesShow>();
            row.mValues = new RewardNameAndValue[3];
            string[] kinds = { "Coin", "Gold", "Long" };
            for (int k = 0; k < kinds.Length; k++)
            {
                row.mValues[k] = Scenes.Add(row.transform, kinds[k]).AddComponent<RewardNameAndValue>();
                row.mValues[k].mPropertyValueLabel = Scenes.Label(row.mValues[k].transform, "Value");
                row.mValues[k].mPropertyIconSpirte = Sprite(row.mValues[k].transform, "Icon", new[] { "jinbi", "baoshi", "longlin" }[k], true);
            }
        }
        records.RLC = Scenes.Add(records.RANKROOT.transform, "TopList", false).AddComponent<RankListController>();
        records.RLC.mSelfRankShow = self;
        records.RLC.mTopPanel = Scenes.Add(records.RLC.transform, "Panel").AddComponent<UIPanel>();
        records.RLC.mTopPanel.gameObject.AddComponent<UIDraggablePanel>();
        records.RLC.mTopGrid = Scenes.Add(records.RLC.mTopPanel.transform, "Grid").AddComponent<UIGrid>();
        GameObject rank = Scenes.Add(records.RLC.transform, "Row", false);
        rank.AddComponent<UIDragPanelContents>();
        SingleRankItem rankRow = rank.AddComponent<SingleRankItem>();
        rankRow.mRankLabel = Scenes.Label(rank.transform, "Rank");
        rankRow.mNameLabel = Scenes.Label(rank.transform, "Name");
        rankRow.mScoreLabel = Scenes.Label(rank.transform, "Score");
        records.RLC.mChallengeItemPrefab = rank;

        records.mBar = Scenes.Add(ui, "Bar");
        records.RMBLC = Scenes.Add(records.mBar.transform, "Items").AddComponent<RMBListController>();
        records.RMBLC.mSelfPanel = Scenes.Add(records.RMBLC.transform, "Panel").AddComponent<UIPanel>();
        records.RMBLC.mSelfGrid = Scenes.Add(records.RMBLC.mSelfPanel.transform, "Grid").AddComponent<UIGrid>();
        GameObject item = Scenes.Add(records.RMBLC.transform, "Item");
        RMBItem itemRow = item.AddComponent<RMBItem>();
        itemRow.mIcon = Sprite(item.transform, "Icon", "", true);
        itemRow.mDesc = Scenes.Label(item.transform, "Desc");
        itemRow.mPrice = Scenes.Label(item.transform, "Price");
        itemRow.mCostType = Sprite(item.transform, "Cost", "", true);
        itemRow.NDot = Scenes.Add(item.transform, "Dot", false).AddComponent<NoticeDot>();
        itemRow.NDot.SP = itemRow.NDot.gameObject.AddComponent<UISprite>();
        itemRow.mActivity9 = Sprite(item.transform, "Activity9", "huodong", false).gameObject;
        Scenes.Button(item.transform, "ButtonHaoyou");
        records.RMBLC.mChallengeItemPrefab = item;

        records.mShopRootController = ShopRoot(ui, false);
        records.mShopViewController = (MysteriousShopViewController)records.mShopRootController.mShopView;
    }
}
