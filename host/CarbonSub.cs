using UnityEngine;

/// <summary>
/// The "CarbonSub_N" scenes (N the chapter) as one builder: SubCarbonLoadManager, whose Awake
/// clones the chapter map "SubCarbon/UI-Carbon2DSub_N", and the hero formation. The engine
/// stand-in hands out a blank placeholder for that path, cached (the same object every time),
/// so the builder fills that template, once, with the map's content before the Awake clones it:
/// SubCarbonUI with the chapter's stages (Level_1.. from the Carbon table, each a SubLevel with its
/// current button Current_N, its passed-boss button Passed_N, lock and blink), the star widget it
/// puts on every third stage, the stage panel (CarbonInfoShow with NewShowCarbonInfo, the sweep
/// results and the stamina notice) and the star exchange. The template's children are made through
/// Transform.Find, so they are template (asset) objects too, and nothing in it runs until cloned.
/// </summary>
public static class CarbonSub
{
    public static void Build(int chapter)
    {
        GameObject template = (GameObject)Resources.Load("SubCarbon/UI-Carbon2DSub_" + chapter);
        if (template.GetComponents<SubCarbonUI>().Length == 0)
        {
            Map(template, chapter);
            Guide(template);
        }
        // The guide's last target is the formation's enter button, a scene object made anew each time.
        template.GetComponentsInChildren<UG_SubCarbon>(true)[0].mRefObjects[2] = Formation().UIROOT.transform.Find("EnterBtn").gameObject;
        new GameObject("SubCarbonLoadManager").AddComponent<SubCarbonLoadManager>();
    }

    /// <summary>A child of a template object (made when missing), itself a template object.</summary>
    static GameObject Node(Transform parent, string name, bool active = true)
    {
        GameObject go = parent.Find(name).gameObject;
        go.SetActive(active);
        return go;
    }

    static GameObject Button(Transform parent, string name)
    {
        GameObject go = Node(parent, name);
        go.AddComponent<BoxCollider>();
        return go;
    }

    static UILabel Label(Transform parent, string name)
    {
        return Node(parent, name).AddComponent<UILabel>();
    }

    static UISprite Sprite(Transform parent, string name, string spriteName)
    {
        UISprite sprite = Node(parent, name).AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    static GameObject Notify(Transform parent, string name, NotifyOnClickRoot root)
    {
        GameObject go = Button(parent, name);
        go.AddComponent<NotifyOnClick>().Root = root;
        return go;
    }

    static GameObject Notify(Transform parent, string name, UIC root)
    {
        GameObject go = Button(parent, name);
        go.AddComponent<UICNotifyObject>().Root = root;
        return go;
    }

    /// <summary>The chapter map: its title, stars, buttons, stages, star widget, stage panel and star exchange.</summary>
    static void Map(GameObject template, int chapter)
    {
        Transform t = template.transform;
        SubCarbonUI map = template.AddComponent<SubCarbonUI>();
        // The map holds no panel logic: a disabled UIC, so that the star exchange finds its parent there.
        template.AddComponent<UIC>().enabled = false;
        map.Top = Node(t, "Top");
        map.UILabel = Label(map.Top.transform, "Title").gameObject;
        map.Star = Label(Node(map.Top.transform, "Stars").transform, "Star");
        map.ReturnBtn = Button(map.Top.transform, "ReturnBtn");
        map.ReturnMainBtn = Button(map.Top.transform, "ReturnMainBtn");
        map.StarExchangeHeroBtn = Button(map.Top.transform, "StarExchangeHeroBtn");
        map.Left = Node(t, "Left");
        map.Levels = Node(t, "Levels");
        map.Levels.AddComponent<UIPanel>();
        map.SubContainer = Node(map.Levels.transform, "SubContainer");
        map.LevelContainer = Node(map.SubContainer.transform, "LevelContainer");
        int stages = XMLManager.Instance.CarbonXmlClass.GetCarbon(chapter.ToString()).subCarbons.Count;
        for (int i = 1; i <= stages; i++)
        {
            GameObject stage = Node(map.LevelContainer.transform, "Level_" + i);
            stage.transform.localPosition = new Vector3(i * 120, 0, 0);
            SubLevel level = stage.AddComponent<SubLevel>();
            level.Level1 = Button(stage.transform, "Passed_" + i);
            level.Level1.AddComponent<UISprite>().spriteName = "guanka-tongguan";
            level.Level2 = Button(stage.transform, "Current_" + i);
            level.Level2.AddComponent<UISprite>().spriteName = "guanka-dangqian";
            level.Lock = Sprite(stage.transform, "Lock", "suo").gameObject;
            level.Ani = Node(stage.transform, "Ani", false);
        }
        map.Arrow = Node(t, "Arrow", false).transform;

        GameObject stars = Node(t, "CarbonStars", false);
        CarbonStars widget = stars.AddComponent<CarbonStars>();
        widget.Stars = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            widget.Stars[i] = Sprite(stars.transform, "Star" + (i + 1), "Star_Gray");
        }
        map.CarbonStarsObject = stars;

        map.CIS = StagePanel(t);
        map.ExchangeHero = ExchangeHero(t);
    }

    /// <summary>
    /// The stage panel: NewShowCarbonInfo (title, text, stamina cost, attempts, monsters, drops,
    /// sweep buttons, enter and return), the sweep results and the stamina notice.
    /// </summary>
    internal static CarbonInfoShow StagePanel(Transform parent)
    {
        GameObject root = Node(parent, "CarbonInfoShow", false);
        CarbonInfoShow cis = root.AddComponent<CarbonInfoShow>();
        GameObject panel = Node(root.transform, "NewShowCarbonInfo", false);
        NewShowCarbonInfo info = panel.AddComponent<NewShowCarbonInfo>();
        cis.SCI = info;
        Transform t = panel.transform;
        Notify(t, "ColliderMark", info);
        info.Bg = Sprite(t, "Bg", "");
        info.Fengexian = Node(t, "Fengexian");
        info.TitleLabel = Label(t, "Title");
        info.MissionDes = Label(t, "Desc");
        info.Power = Node(t, "Power");
        info.PowerLabel = Label(info.Power.transform, "Stamina");
        info.LeftTime = Node(t, "LeftTime");
        info.LeftTimeLabel2 = Label(info.LeftTime.transform, "Times");
        info.MonsterPos = Node(t, "Monsters");
        info.Drop = Node(t, "Drop");
        info.DropParent = Node(info.Drop.transform, "Drops");
        info.DropIconPrefab = TreasureIcon();
        info.SwipeOutPanel = Node(t, "SwipeOutPanel");
        info.SwipeOut = Node(info.SwipeOutPanel.transform, "SwipeOut");
        info.Swipe_Button = Button(info.SwipeOut.transform, "Button_one").AddComponent<UIImageButton>();
        info.Swipe_Ten_Button = Button(info.SwipeOut.transform, "Button_ten").AddComponent<UIImageButton>();
        info.EnterCarbonButton = Notify(t, "EnterCarbon", info).AddComponent<UIImageButton>();
        Notify(t, "ReturnBtn", info);
        info.dropResultController = SweepResults(root.transform);

        NoticeShow notice = Node(root.transform, "NoticeShow", false).AddComponent<NoticeShow>();
        info.NoticeShow = cis.NS = notice;
        notice.ROOT = cis;
        notice.SMIF = Node(notice.transform, "MonsterIsFull", false).AddComponent<ShowMonsterIsFull>();
        notice.SBS = Node(notice.transform, "BuySpirit", false).AddComponent<ShowBuySpirit>();
        notice.SBS.NS = notice;
        notice.SBS.INFOLABEL = Label(notice.SBS.transform, "Info");
        Notify(notice.SBS.transform, "Confirm", notice.SBS);
        Notify(notice.SBS.transform, "Cancel", notice.SBS);
        return cis;
    }

    /// <summary>
    /// A prefab the map clones (active, as a prefab is): a template object of its own,
    /// "SubCarbon/name", outside the map's tree.
    /// </summary>
    static GameObject Prefab(string name)
    {
        return (GameObject)Resources.Load("SubCarbon/" + name);
    }

    /// <summary>The item icon prefab: frame, icon, name and count.</summary>
    static GameObject TreasureIcon()
    {
        GameObject go = Prefab("DropIcon");
        if (go.GetComponents<TreasureIcon>().Length > 0)
        {
            return go;
        }
        TreasureIcon icon = go.AddComponent<TreasureIcon>();
        icon.Bg = Sprite(go.transform, "Bg", "");
        icon.Icon = Sprite(go.transform, "Icon", "");
        icon.NameLabel = Label(go.transform, "Name");
        icon.NumLabel = Label(go.transform, "Num");
        return go;
    }

    /// <summary>The sweep results: a row (a clone of the prefab Run: run, experience, gold coins and its drops) per run, and the buttons that close it.</summary>
    static DropResultController SweepResults(Transform parent)
    {
        GameObject go = Node(parent, "DropResult", false);
        DropResultController results = go.AddComponent<DropResultController>();
        GameObject panel = Node(go.transform, "Panel");
        panel.AddComponent<UIPanel>();
        results.panel = panel.AddComponent<UIDraggablePanel>();
        results.UIGrid = Node(panel.transform, "Runs");
        results.UIGrid.AddComponent<UICOC>();
        GameObject row = Prefab("Run");
        if (row.GetComponents<DropIconController>().Length == 0)
        {
            DropIconController run = row.AddComponent<DropIconController>();
            run.NumLabel = Label(row.transform, "Run");
            run.ExpLabel = Label(row.transform, "Exp");
            run.GoldLabel = Label(row.transform, "Coins");
            run.FengeSprite = Node(row.transform, "Line");
            run.DropIconParent = Node(row.transform, "Drops");
            run.DropIconPrefab = TreasureIcon();
        }
        results.DropPrefab = row;
        results.SwipeCompleteButton = Button(go.transform, "SwipeComplete").AddComponent<UIImageButton>();
        results.CloseButton = Button(go.transform, "Close").AddComponent<UIImageButton>();
        return results;
    }

    /// <summary>The star exchange: the stars against the cost, the hero (a clone of Hero) and its buttons.</summary>
    static UIC_ExchangeHero ExchangeHero(Transform parent)
    {
        GameObject go = Node(parent, "UIC_ExchangeHero", false);
        UIC_ExchangeHero exchange = go.AddComponent<UIC_ExchangeHero>();
        Transform t = go.transform;
        exchange.LabTitle = Label(t, "Title");
        exchange.LabExchange = Label(t, "Stars");
        exchange.mStarCount = Sprite(t, "Bar", "jindutiaolan");
        exchange.mDes = Label(t, "Desc");
        exchange.gird = Node(t, "Grid").AddComponent<UIGrid>();
        GameObject hero = Node(t, "Hero", false);
        GiftChargeItemCtl item = hero.AddComponent<GiftChargeItemCtl>();
        item.icon = Sprite(hero.transform, "Icon", "");
        item.LabAtt = Label(hero.transform, "Level");
        item.LabHp = Label(hero.transform, "Hp");
        item.LabGuid = Label(hero.transform, "Guide");
        item.LabHeroName = Label(hero.transform, "Name");
        exchange.m_ItemClone = hero;
        GameObject enter = Notify(t, "BtnEnter", exchange);
        exchange.LabEnter = Label(enter.transform, "Label");
        Notify(t, "BtnClose", exchange);
        Notify(t, "GrayBG", exchange);
        return exchange;
    }

    /// <summary>
    /// The hero formation (a scene object; FightProxy opens it): the heroes to choose from (clones
    /// of Selection, named "index_heroId"), the four slots Slot_0..Slot_3 that take their icons
    /// by drag, and the enter and close buttons.
    /// </summary>
    public static HeroFormation Formation()
    {
        GameObject go = new GameObject("HeroFormation");
        HeroFormation formation = go.AddComponent<HeroFormation>();
        formation.UIROOT = Scenes.Add(go.transform, "UIROOT", false);
        Transform t = formation.UIROOT.transform;
        formation.closeButton = MainCity.Notify(t, "CloseBtn", formation);
        Scenes.Label(MainCity.Notify(t, "EnterBtn", formation).transform, "Label");

        formation.mSelections = Scenes.Add(t, "Selections").AddComponent<HFHeroSelections>();
        GameObject list = Scenes.Add(formation.mSelections.transform, "Panel");
        list.AddComponent<UIPanel>();
        list.AddComponent<UIDraggablePanel>();
        formation.mSelections.mSelectionGrid = Scenes.Add(list.transform, "Grid").AddComponent<UIGrid>();
        GameObject selection = Scenes.Button(formation.mSelections.transform, "Selection");
        selection.SetActive(false);
        selection.AddComponent<HFHeroSelection>().mShow = HeroIcon(selection);
        formation.mSelections.mSelectionObject = selection;

        formation.mFormationInfo = Scenes.Add(t, "Formation").AddComponent<HFHeroFormationInfo>();
        GameObject icon = Scenes.Add(formation.mFormationInfo.transform, "Hero", false);
        HeroIcon(icon);
        formation.mFormationInfo.mHeroInFormationObject = icon;
        formation.mFormationInfo.mHeroFormationSlots = new DAS_HeroSlot[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject slot = Scenes.Button(formation.mFormationInfo.transform, "Slot_" + i);
            slot.transform.localPosition = new Vector3(i * 100, 0, 0);
            formation.mFormationInfo.mHeroFormationSlots[i] = slot.AddComponent<DAS_HeroSlot>();
        }
        return formation;
    }

    /// <summary>A hero's icon in the formation: portrait, frame, stars, troop, level, and the bars, mask and helper mark.</summary>
    static HFHeroIconShow HeroIcon(GameObject go)
    {
        HFHeroIconShow show = go.AddComponent<HFHeroIconShow>();
        Transform t = go.transform;
        show.mHeroIconSprite = Scenes.Add(t, "Icon").AddComponent<UISprite>();
        show.mHeroQualitySprite = Scenes.Add(t, "Frame").AddComponent<UISprite>();
        show.mStarSprite = Scenes.Add(t, "Stars").AddComponent<UISprite>();
        show.mTroopSprite = Scenes.Add(t, "Troop").AddComponent<UISprite>();
        show.mHeroNameLabel = Scenes.Label(t, "Name");
        show.mHeroLevelLabel = Scenes.Label(t, "Level");
        show.mHpMpBarsRoot = Scenes.Add(t, "Bars", false);
        show.mHpBarSprite = Scenes.Add(show.mHpMpBarsRoot.transform, "Hp").AddComponent<UISprite>();
        show.mMpBarSprite = Scenes.Add(show.mHpMpBarsRoot.transform, "Mp").AddComponent<UISprite>();
        // The code shows and hides the mask's parent: a group of its own.
        show.mMarskSprite = Scenes.Add(Scenes.Add(t, "MaskGroup", false).transform, "Mask").AddComponent<UISprite>();
        show.mJuqingSprite = Scenes.Add(t, "Helper", false).AddComponent<UISprite>();
        return show;
    }

    /// <summary>
    /// The chapter map's tutorial (UG_SubCarbon): its arrow template and arrow root, and the targets
    /// of its steps 2, 3 and 6: the second stage (the one after the first fight), the stage panel's
    /// enter button and (set by Build) the formation's enter button.
    /// </summary>
    static void Guide(GameObject template)
    {
        UG_SubCarbon guide = Node(template.transform, "UG_SubCarbon").AddComponent<UG_SubCarbon>();
        Node(guide.transform, "Mask", false);
        guide.HighlightArrow = Node(guide.transform, "HighlightArrow", false);
        guide.ArrowRoot = Node(guide.transform, "ArrowRoot");
        Transform t = template.transform;
        guide.mRefObjects = new[] { t.Find("Levels/SubContainer/LevelContainer/Level_2/Current_2").gameObject, FindIn(t, "EnterCarbon"), null };
    }

    static GameObject FindIn(Transform parent, string name)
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
}
