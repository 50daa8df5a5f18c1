using UnityEngine;

/// <summary>
/// The "FightScenes" scene as a builder: the board (DDPLogic with its shake, red flash, wheel
/// check and line-clear logic; the tile grids SoldierTile_r_c / EnemyTile_r_c of
/// SoldierGridManager), the enemy side (EnemyItemManager, the initiative skills), the hero icons
/// and HP bars (FightUIController under HeroInCenter, the path BubbleSkillManger finds), the top
/// HUD (TopHpInfoManager with the wave banner, the kill counter and the boss bar), the combo
/// counter, the skill showcase, the effect and skill managers, the pause button, the tutorial
/// layer, the revive window and the win/lose panel (FightWinOrLoseGroup, inactive until the end).
/// The engine stand-in fills the remaining single-instance fields (the camera, the managers).
/// </summary>
public static class FightScenes
{
    public static void Build()
    {
        Transform ui = new GameObject("UI Root").transform;
        Camera camera = Scenes.Add(ui, "Camera").AddComponent<Camera>();

        Board(ui);
        Enemies(ui);
        Heroes();
        Hud(ui);
        Effects(ui);
        End(ui);
        BattleEnd(ui);
        Duel(ui);
        Guide(ui);
    }

    /// <summary>A sprite child; tiles and widgets that `show` prints.</summary>
    static UISprite Sprite(Transform parent, string name, string spriteName = "")
    {
        UISprite sprite = Scenes.Add(parent, name).AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    static UISlider Slider(Transform parent, string name)
    {
        UISlider slider = Scenes.Add(parent, name).AddComponent<UISlider>();
        slider.sliderValue = 0;
        return slider;
    }

    /// <summary>The 4 x 7 board with its tiles, the reference points and the match logic.</summary>
    static void Board(Transform ui)
    {
        GameObject points = Scenes.Add(ui, "StaticPoint");
        StaticPoint sp = points.AddComponent<StaticPoint>();
        sp.Top = Scenes.Add(points.transform, "Top");
        sp.Top.transform.position = new Vector3(0, 600, 0);
        sp.leftCenter = Scenes.Add(points.transform, "leftCenter");
        sp.Bottom = Scenes.Add(points.transform, "Bottom");
        sp.cube1 = Scenes.Add(points.transform, "cube1");
        sp.cube1.transform.position = new Vector3(-270, 0, 0);
        sp.cube2 = Scenes.Add(points.transform, "cube2");

        GameObject grid = Scenes.Add(ui, "SoldierGridManager");
        SoldierGridManager tiles = grid.AddComponent<SoldierGridManager>();
        tiles.SoldierTile = Scenes.Add(grid.transform, "SoldierTile");
        tiles.EnemyTile = Scenes.Add(grid.transform, "EnemyTile");
        for (int r = 0; r < 4; r++)
        {
            for (int c = 0; c < 7; c++)
            {
                // Soldier rows go down from the enemy line, enemy rows up from it; 90 units a cell.
                UISprite tile = Sprite(tiles.SoldierTile.transform, "SoldierTile_" + r + "_" + c);
                tile.transform.position = new Vector3(-270 + c * 90, -60 - r * 90, 0);
                tile.gameObject.AddComponent<TileTouch>();
                Sprite(tiles.EnemyTile.transform, "EnemyTile_" + r + "_" + c).transform.position = new Vector3(-270 + c * 90, 60 + r * 90, 0);
            }
        }

        // The soldiers' container: a cavalry squad is put beside the soldiers in it, and leaving the
        // fight clears the squads through the container's own parent. It holds no squad itself.
        GameObject board = Scenes.Add(Scenes.Add(ui, "Board").transform, "DDPLogic");
        board.placeholderBacked = false;
        board.AddComponent<UIAnchor>().uiCamera = ui.Find("Camera").GetComponent<Camera>();
        DDPLogic logic = board.AddComponent<DDPLogic>();
        // Set in the Inspector: the board checks run.
        logic.isOnMove = true;
        logic.BackScene = Scenes.Add(ui, "BackScene");
        logic.SceneShake = logic.BackScene.AddComponent<Shake>();
        logic.RedScene = Scenes.Add(ui, "RedScene");
        logic.RedScene.AddComponent<UISprite>();
        logic.RedEffect = logic.RedScene.AddComponent<InjureEffect>();
        logic.WheelCheck = Scenes.Button(ui, "WheelCheck");
        logic.WheelCheck.SetActive(false);
        logic.cancelBlockLogic = board.AddComponent<CancelBlockLogic>();

        GameObject wheel = Scenes.Add(ui, "WheelLogic");
        WheelLogic lines = wheel.AddComponent<WheelLogic>();
        lines.Back = Scenes.Add(wheel.transform, "Back", false);
        lines.WheelLine = Scenes.Add(wheel.transform, "WheelCancelLine", false);
        lines.WheelLine.AddComponent<UISprite>();
        Scenes.Add(ui, "CursorEffect").AddComponent<CursorEffect>();
    }

    /// <summary>The enemy side: waves, attacks and the enemies' own skills.</summary>
    static void Enemies(Transform ui)
    {
        GameObject enemies = Scenes.Add(ui, "EnemyItemManager");
        enemies.AddComponent<UIAnchor>();
        enemies.AddComponent<EnemyItemManager>();
        Scenes.Add(ui, "InitiativeEnemySkill").AddComponent<InitiativeEnemySkill>();
    }

    /// <summary>
    /// The hero icons (with energy bars and skill bubbles) and their HP bars, at the path that
    /// BubbleSkillManger looks up.
    /// </summary>
    static void Heroes()
    {
        GameObject center = new GameObject("HeroInCenter");
        Transform root = center.transform.Find("Anchor/Panel/ControlClass/AnchorCenter/ROOT");
        FightUIController fight = root.parent.gameObject.AddComponent<FightUIController>();
        GameObject bg = Scenes.Add(root, "FightBG");
        fight.mFightBG = Sprite(bg.transform, "bg");
        fight.mSoliderCenter = Scenes.Add(root, "SoliderCenter").transform;
        fight.mEnemyCenter = Scenes.Add(root, "EnemyCenter").transform;
        fight.mEnemyCenter.position = new Vector3(0, 200, 0);
        Transform items = Scenes.Add(root, "FightBottomItem").transform;
        FightBottomUIController bottom = Scenes.Add(root, "HpBars").AddComponent<FightBottomUIController>();
        fight.mFightBottomUIController = bottom;
        fight.mHeros = new GameObject[4];
        bottom.m_HeroValueBars = new FightBottomUIController.HeroValueBar[4];

        GameObject bubble = Scenes.Button(Scenes.Add(root, "Prefabs", false).transform, "Bubble");
        Sprite(bubble.transform, "Skill", "bubble");
        bubble.AddComponent<Bubble>();
        for (int i = 0; i < 4; i++)
        {
            GameObject hero = Scenes.Button(items, "Hero_" + i);
            hero.transform.position = new Vector3(-240 + i * 160, -450, 0);
            HeroIconController icon = hero.AddComponent<HeroIconController>();
            icon.mIcon = Sprite(hero.transform, "Icon");
            icon.mEnergyBar = Slider(hero.transform, "Energy");
            icon.HeroAnchor = Scenes.Add(hero.transform, "HeroAnchor").transform;
            icon.mBubblePool = Scenes.Add(hero.transform, "Bubbles").AddComponent<SimplePool>();
            icon.mBubblePool.mPrefab = bubble.GetComponent<Bubble>();
            bubble.GetComponent<Bubble>().mHeroController = icon;
            fight.mHeros[i] = hero;

            FightBottomUIController.HeroValueBar bar = new FightBottomUIController.HeroValueBar();
            Transform hp = Scenes.Add(bottom.transform, "Hp_" + i).transform;
            bar.m_HPBar = Slider(hp, "Bar");
            bar.m_HPLabel = Scenes.Label(hp, "Label");
            bar.m_HPBarCenter = hp;
            bottom.m_HeroValueBars[i] = bar;
        }

        GameObject bubbles = Scenes.Add(center.transform, "BubbleSkillManger");
        bubbles.AddComponent<BubbleSkillManger>().mBubbleRoot = items.gameObject;
        BubblePathManager path = Scenes.Add(center.transform, "BubblePathManager").AddComponent<BubblePathManager>();
        path.mtl = Scenes.Add(path.transform, "tl").transform;
        path.mtl.position = new Vector3(-300, 400, 0);
        path.mtr = Scenes.Add(path.transform, "tr").transform;
        path.mtr.position = new Vector3(300, 400, 0);
        path.mbl = Scenes.Add(path.transform, "bl").transform;
        path.mbl.position = new Vector3(-300, -100, 0);
        path.mbr = Scenes.Add(path.transform, "br").transform;
        path.mbr.position = new Vector3(300, -100, 0);
    }

    /// <summary>
    /// The top HUD: the normal info with the kill counter, the boss bar, the wave banner, the
    /// pause button; and the combo counter.
    /// </summary>
    static void Hud(Transform ui)
    {
        GameObject top = Scenes.Add(ui, "TopHpInfoManager");
        TopHpInfoManager hud = top.AddComponent<TopHpInfoManager>();
        hud.NomalInfo = Scenes.Add(top.transform, "NomalInfo");
        GameObject kills = Scenes.Add(hud.NomalInfo.transform, "Kills");
        EnemyNumLogic count = kills.AddComponent<EnemyNumLogic>();
        count.gamelabel = Scenes.Label(kills.transform, "Max").gameObject;
        FightEnemyCountManager roller = kills.AddComponent<FightEnemyCountManager>();
        roller.ThousandObject = Digit(kills.transform, "Digit_0");
        roller.HundredObject = Digit(kills.transform, "Digit_1");
        roller.TenObject = Digit(kills.transform, "Digit_2");
        roller.AObject = Digit(kills.transform, "Digit_3");

        hud.BossHp = Scenes.Add(top.transform, "BossHp");
        BossHPControl boss = hud.BossHp.AddComponent<BossHPControl>();
        boss.BossHp = Sprite(hud.BossHp.transform, "Bar", "boss_hp").gameObject;
        GameObject wave = Scenes.Add(top.transform, "WavePanel");
        hud.WavePanel = wave.AddComponent<UIPanel>();
        hud.mWaveLabel = Scenes.Label(wave.transform, "Wave");
        hud.mPuse = Scenes.Button(top.transform, "Button_Pause");
        FightPauseBtn pause = hud.mPuse.AddComponent<FightPauseBtn>();
        pause.PauseGroup = Scenes.Add(top.transform, "PauseGroup", false);
        Scenes.Button(pause.PauseGroup.transform, "ResumeBtn").AddComponent<UIEventListener>();
        Scenes.Button(pause.PauseGroup.transform, "QuitBtn").AddComponent<UIEventListener>();
        hud.mArenaTop = Scenes.Add(top.transform, "ArenaTop");
        hud.mArenaVS = Scenes.Add(top.transform, "ArenaVS", false);
        hud.mArenaReadyShow = Scenes.Add(top.transform, "ArenaReadyShow", false);
        hud.mArenaResult = Scenes.Add(top.transform, "ArenaResult", false);

        GameObject combo = Scenes.Add(ui, "ComboManager");
        ComboManager cm = combo.AddComponent<ComboManager>();
        cm.mCombo = Scenes.Add(combo.transform, "Combo", false);
        cm.mCombo1 = Sprite(cm.mCombo.transform, "Combo1");
        cm.mCombo2 = Sprite(cm.mCombo.transform, "Combo2");
        cm.mAttack = Scenes.Add(combo.transform, "Attack", false);
        cm.mAttack1 = Sprite(cm.mAttack.transform, "Attack1");
        cm.mAttack2 = Sprite(cm.mAttack.transform, "Attack2");
        cm.mTime = Scenes.Add(combo.transform, "Time", false);
        cm.mTime1 = Sprite(cm.mTime.transform, "Time1");
        cm.mTime2 = Sprite(cm.mTime.transform, "Time2");
        cm.mTime3 = Sprite(cm.mTime.transform, "Time3");
        cm.mTime4 = Sprite(cm.mTime.transform, "Time4");
        cm.mTime5 = Sprite(cm.mTime.transform, "Time5");

        GameObject show = Scenes.Add(ui, "ShowBigSkill");
        ShowBigSkill big = show.AddComponent<ShowBigSkill>();
        big.Hero = Sprite(show.transform, "Hero");
        big.BlackBG = Scenes.Add(show.transform, "BlackBG", false);
        big.AniBG = Scenes.Add(show.transform, "AniBG", false);
    }

    /// <summary>A pop-up label prefab: a sprite named after it.</summary>
    static GameObject Popup(Transform parent, string name)
    {
        return Sprite(parent, name, name).gameObject;
    }

    static GameObject Digit(Transform parent, string name)
    {
        GameObject digit = Scenes.Add(parent, name);
        digit.AddComponent<FightEnemyCount>().mLabel = Scenes.Label(digit.transform, "Label");
        digit.GetComponent<FightEnemyCount>().mLabel.text = "0";
        return digit;
    }

    /// <summary>The effect, number, pool and sound managers and the hero skill rules.</summary>
    static void Effects(Transform ui)
    {
        GameObject go = Scenes.Add(ui, "FightManagers");
        go.AddComponent<BattleValue>();
        go.AddComponent<ObjectPool>();
        go.AddComponent<FighterOnMove>();
        go.AddComponent<FightClearObject>();
        go.AddComponent<FightAttackSound>();
        go.AddComponent<SoundLimitLogic>();
        go.AddComponent<CreateEffect>();
        go.AddComponent<AttackEffect>();
        go.AddComponent<SoldierEffectHpManager>();
        go.AddComponent<BuffManager>();
        go.AddComponent<ShootArrowLogic>();
        go.AddComponent<effect6>();
        go.AddComponent<effect7>();

        GameObject effects = Scenes.Add(ui, "FightEffectManager");
        effects.AddComponent<FightEffectManager>().parent = effects;
        effects.AddComponent<FightSkillManager>();
        GameObject soldierEffects = Scenes.Add(ui, "SoldierEffectManager");
        soldierEffects.AddComponent<SoldierEffectManager>()._soldierPar = soldierEffects;
        GameObject lines = Scenes.Add(ui, "LineManager");
        lines.AddComponent<LineManager>().mParticleLinePrefab = Scenes.Add(lines.transform, "ParticleLine");

        GameObject numbers = Scenes.Add(ui, "HPManager");
        HPManager hp = numbers.AddComponent<HPManager>();
        // The prefabs the manager clones, kept under an inactive holder.
        Transform prefabs = Scenes.Add(numbers.transform, "Prefabs", false).transform;
        hp.FlyingNumPrefab = Scenes.Add(prefabs, "FlyingNum");
        HPControl digits = hp.FlyingNumPrefab.AddComponent<HPControl>();
        digits.m_ChildNums = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            digits.m_ChildNums[i] = Sprite(hp.FlyingNumPrefab.transform, "Num_" + i).transform;
            digits.m_ChildNums[i].gameObject.SetActive(false);
        }
        hp.HPMPBarPrefab = Scenes.Add(prefabs, "HPMPBar");
        HpMpBarControl bars = hp.HPMPBarPrefab.AddComponent<HpMpBarControl>();
        bars.m_HpBar = Scenes.Add(hp.HPMPBarPrefab.transform, "Hp").AddComponent<HpBar>();
        bars.m_HpBar.mSlider = bars.m_HpBar.gameObject.AddComponent<UISlider>();
        bars.m_MpBar = Scenes.Add(hp.HPMPBarPrefab.transform, "Mp").AddComponent<HpBar>();
        bars.m_MpBar.mSlider = bars.m_MpBar.gameObject.AddComponent<UISlider>();
        hp.FKZD = Popup(prefabs, "FKZD");
        hp.FS = Popup(prefabs, "FS");
        hp.GD = Popup(prefabs, "GD");
        hp.MISS = Popup(prefabs, "MISS");
        hp.SX = Popup(prefabs, "SX");
        hp.WD = Popup(prefabs, "WD");
        hp.ZD = Popup(prefabs, "ZD");
        hp.JS = Popup(prefabs, "JS");
        hp.NQ1 = Popup(prefabs, "NQ1");
        hp.NQ2 = Popup(prefabs, "NQ2");
        hp.Yanyang = Popup(prefabs, "Yanyang");

        GameObject fc = Scenes.Add(ui, "FightController");
        FightController controller = fc.AddComponent<FightController>();
        controller.mHugeCollider = Scenes.Button(fc.transform, "HugeCollider");
        controller.mHugeCollider.AddComponent<UISprite>().spriteName = "mask";
        controller.mHugeCollider.SetActive(false);
        GameObject guide = Scenes.Add(ui, "UG_Fight");
        guide.AddComponent<UG_Fight>().FC = controller;
    }

    /// <summary>
    /// The end: the revive window and the win/lose panel, shown by FightWinOrLoseGroup.IsWinner.
    /// </summary>
    static void End(Transform ui)
    {
        GameObject end = Scenes.Add(ui, "FightWinOrLoseGroup", false);
        FightWinOrLoseGroup group = end.AddComponent<FightWinOrLoseGroup>();
        group.Stage_1 = Scenes.Add(end.transform, "Stage_1", false);
        group.WinInfo = Scenes.Add(end.transform, "WinInfo", false);
        group.LoseInfo = Scenes.Add(end.transform, "LoseInfo", false);
        group.Items = new GameObject[0];
        group.MoveObjects = new GameObject[] { Scenes.Add(end.transform, "Panel", false) };
        group.ButtonsGroup = new GameObject[0];
        group.UserGuideHiglightBtns = new GameObject[0];
        GameObject star = Scenes.Add(end.transform, "StarConditio", false);
        group.StarConditio = star.AddComponent<AcquisitionStarConditio>();
        Scenes.Button(star.transform, "ButContinue").AddComponent<UIEventListener>();

        // The revive offer: the controller listens from the start, its window shows on the offer.
        GameObject reborn = Scenes.Add(ui, "Reborn");
        RebornWindowController window = reborn.AddComponent<RebornWindowController>();
        window.mWinOrLoose = group;
        window.mMainWindow = Scenes.Add(reborn.transform, "Window", false);
        window.mCoinObj = Scenes.Add(window.mMainWindow.transform, "Coin");
        window.mCoinLabel = Scenes.Label(window.mCoinObj.transform, "Cost");
        window.mRebornCardObj = Sprite(window.mMainWindow.transform, "Card", "fuhuoka").gameObject;
        window.mNumberSprite = Sprite(window.mMainWindow.transform, "Counter");
        Scenes.Button(window.mMainWindow.transform, "ButtonSure");
        Scenes.Button(window.mMainWindow.transform, "ButtonCancel");
    }

    /// <summary>
    /// A touch on a soldier tile, as NGUI's raycast would hand it on: the press, drag or click
    /// goes to the soldier standing on the tile (its "Soldier" child, which holds BallTouch).
    /// </summary>
    class TileTouch : MonoBehaviour
    {
        GameObject Soldier()
        {
            foreach (System.Collections.Generic.List<SoldierItemModel> row in DDPLogic.s_Instance.objArray)
            {
                foreach (SoldierItemModel soldier in row)
                {
                    if (soldier != null && soldier.m_Model != null && soldier.m_Model.activeSelf
                        && Vector3.Distance(soldier.m_Model.transform.position, transform.position) < 45)
                    {
                        return soldier.m_Model.transform.Find("Soldier").gameObject;
                    }
                }
            }
            return null;
        }

        void Send(string message, object value)
        {
            // The tutorial's mask grid lies over the tiles: a tile it covers takes the touch itself.
            UG_Fight guide = UserGuide.Instance.FIGHT;
            if (guide != null && guide.UGFGM.gameObject.activeInHierarchy && guide.UGFGM.mSoldierTileDic[name.Substring("SoldierTile_".Length)].activeSelf)
            {
                return;
            }
            // On a link board the wheel check lies over the tiles and takes the touch.
            GameObject wheel = DDPLogic.s_Instance.WheelCheck;
            GameObject soldier = wheel.activeInHierarchy ? wheel : Soldier();
            if (soldier != null)
            {
                soldier.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
            }
        }

        void OnPress(bool pressed) { Send("OnPress", pressed); }

        void OnDrag(Vector2 delta) { Send("OnDrag", delta); }

        void OnClick() { Send("OnClick", null); }
    }

    /// <summary>
    /// What the end panels show: the win/lose panel's background, its moving panel with the role
    /// (FRUIShow: icon, name, level, exp and gold labels, exp bar, three stars), the drops
    /// (FRDropInfoShow, four TreasureIcon slots), the banners (WinnerShow, LoserShow) and the
    /// buttons that NotifyOnClick hands to it; the music.
    /// </summary>
    static void BattleEnd(Transform ui)
    {
        FightWinOrLoseGroup group = ui.Find("FightWinOrLoseGroup").GetComponent<FightWinOrLoseGroup>();
        Transform end = group.transform;
        group.mBGSprite = Sprite(end, "BG");
        group.mBGSprite.enabled = false;
        Transform panel = group.MoveObjects[0].transform;
        FRUIShow show = group.mUIShow = Scenes.Add(panel, "Role").AddComponent<FRUIShow>();
        show.mRoleIconSprite = Sprite(show.transform, "Icon");
        show.mRoleNameLabel = Scenes.Label(show.transform, "Name");
        show.mRoleLevelLabel = Scenes.Label(show.transform, "Level");
        show.mRoleExpLabel = Scenes.Label(show.transform, "Exp");
        show.mRoleCoinLabel = Scenes.Label(show.transform, "Gold");
        show.mRoleExpBgSprite = Sprite(show.transform, "ExpBg");
        show.mExpSliderSprite = Sprite(show.transform, "ExpBar");
        show.mWinStarsRoot = Scenes.Add(panel, "Stars");
        show.mStarsSprite = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            show.mStarsSprite[i] = Sprite(show.mWinStarsRoot.transform, "Star_" + i, "xing-di");
        }
        FRDropInfoShow drops = group.mDropInfoShow = Scenes.Add(panel, "Drops").AddComponent<FRDropInfoShow>();
        drops.mNoDropNotice = Scenes.Add(drops.transform, "NoDrop", false);
        drops.mDropItems = new TreasureIcon[4];
        for (int i = 0; i < drops.mDropItems.Length; i++)
        {
            GameObject slot = Scenes.Add(drops.transform, "Drop_" + i, false);
            TreasureIcon icon = drops.mDropItems[i] = slot.AddComponent<TreasureIcon>();
            icon.Bg = Sprite(slot.transform, "Bg");
            icon.Icon = Sprite(slot.transform, "Icon");
            icon.NameLabel = Scenes.Label(slot.transform, "Name");
            icon.NumLabel = Scenes.Label(slot.transform, "Num");
        }
        foreach (string button in new[] { "BtnAgain", "BtnContinue", "BtnBack", "B-BtnHeros" })
        {
            MainCity.Notify(panel, button, group);
        }
        WinnerShow winner = group.WinInfo.AddComponent<WinnerShow>();
        winner.RootGroup = group;
        for (int i = 0; i < winner.UISprites.Length; i++)
        {
            winner.UISprites[i] = Sprite(group.WinInfo.transform, "Win_" + i);
        }
        LoserShow loser = group.LoseInfo.AddComponent<LoserShow>();
        loser.RootGroup = group;
        for (int i = 0; i < loser.UISprites.Length; i++)
        {
            loser.UISprites[i] = Sprite(group.LoseInfo.transform, "Lose_" + i);
        }

        // The fight's music, which the end stops.
        Scenes.Add(ui, "Music").AddComponent<SceneAudioManager>();
        Endless(ui);
    }

    /// <summary>
    /// The arena duel's parts of TopHpInfoManager: the VS show (each side's info with icon, name
    /// and server; the V and S), the 3-2-1-Ready-Go, the top bars (each side's slider with its
    /// fill sprite and the icon that runs along it), the end's cut-in, the win/lose banner and
    /// the result panel (ArenaFightResult with its stages, ranks, diamonds and close button).
    /// </summary>
    static void Duel(Transform ui)
    {
        TopHpInfoManager hud = ui.Find("TopHpInfoManager").GetComponent<TopHpInfoManager>();
        Transform vs = hud.mArenaVS.transform;
        hud.mMyVSInfo = Scenes.Add(vs, "MyInfo");
        hud.mMyVSIcon = Sprite(hud.mMyVSInfo.transform, "Icon");
        hud.mMyVSName = Scenes.Label(hud.mMyVSInfo.transform, "Name");
        hud.mMyVSServer = Scenes.Label(hud.mMyVSInfo.transform, "Server");
        hud.mOtherVSInfo = Scenes.Add(vs, "OtherInfo");
        hud.mOtherVSIcon = Sprite(hud.mOtherVSInfo.transform, "Icon");
        hud.mOtherVSName = Scenes.Label(hud.mOtherVSInfo.transform, "Name");
        hud.mOtherVSServer = Scenes.Label(hud.mOtherVSInfo.transform, "Server");
        hud.mV = Sprite(vs, "V", "vs_v").gameObject;
        hud.mS = Sprite(vs, "S", "vs_s").gameObject;

        Transform ready = hud.mArenaReadyShow.transform;
        hud.m3 = Sprite(ready, "3", "num_3").gameObject;
        hud.m2 = Sprite(ready, "2", "num_2").gameObject;
        hud.m1 = Sprite(ready, "1", "num_1").gameObject;
        hud.mReady = Sprite(ready, "Ready", "ready").gameObject;
        hud.mGo = Sprite(ready, "Go", "go").gameObject;
        foreach (GameObject go in new[] { hud.m3, hud.m2, hud.m1, hud.mReady, hud.mGo })
        {
            go.SetActive(false);
        }

        // The top bars, empty at the start; the code fills each fill sprite and moves each icon's
        // grandparent along its bar.
        Transform top = hud.mArenaTop.transform;
        hud.mMySlider = Slider(top, "MyBar");
        hud.mMySlider.foreground = Sprite(hud.mMySlider.transform, "Fill").transform;
        hud.mMySlider.foreground.GetComponent<UISprite>().fillAmount = 0;
        hud.mMyIcon = Sprite(Scenes.Add(Scenes.Add(top, "MyRunner").transform, "Frame").transform, "Icon");
        hud.mOtherSlider = Slider(top, "OtherBar");
        hud.mOtherSlider.foreground = Sprite(hud.mOtherSlider.transform, "Fill").transform;
        hud.mOtherSlider.foreground.GetComponent<UISprite>().fillAmount = 0;
        hud.mOtherIcon = Sprite(Scenes.Add(Scenes.Add(top, "OtherRunner").transform, "Frame").transform, "Icon");

        Transform over = Scenes.Add(top, "Over").transform;
        hud.mCryAnimation = Sprite(over, "Cry");
        hud.mCryOver = Sprite(over, "CryOver");
        hud.mChuanghu = Sprite(over, "Chuanghu");
        hud.mLilisi = Sprite(over, "Lilisi").gameObject;
        hud.mXinAnimation = Sprite(over, "Xin");
        hud.mYanAnimation = Sprite(over, "Yan");
        foreach (Transform part in over)
        {
            part.gameObject.SetActive(false);
        }

        Transform result = hud.mArenaResult.transform;
        hud.mWLBg = Sprite(result, "WLBg").gameObject;
        hud.mWin = Sprite(result, "Win", "win").gameObject;
        hud.mLose = Sprite(result, "Lose", "lose").gameObject;
        ArenaFightResult panel = hud.mArenaFightResult = Scenes.Add(result, "ArenaFightResult", false).AddComponent<ArenaFightResult>();
        panel.mCurrentRankSprite = Sprite(panel.transform, "CurrentStage");
        panel.mCurrentRankLabel1 = Scenes.Label(panel.transform, "CurrentTitle");
        panel.mCurrentRankLabel2 = Scenes.Label(panel.transform, "CurrentRank");
        panel.mHistoryRankSprite = Sprite(panel.transform, "HistoryStage");
        panel.mHistoryRankLabel1 = Scenes.Label(panel.transform, "HistoryTitle");
        panel.mHistoryRankLabel2 = Scenes.Label(panel.transform, "HistoryRank");
        panel.mDaimondLabel = Scenes.Label(panel.transform, "Diamonds");
        panel.mClose = Scenes.Button(panel.transform, "ResultClose").AddComponent<UIImageButton>();
    }

    /// <summary>
    /// The endless fight's parts: InfiniteBattleUI (in every fight, as the hero skills read its
    /// attack bonus, 0 outside endless fights; its HUD with the run's coin and gold shows in
    /// endless ones), the item panel RMBPanel with its grid, its inactive row
    /// template (Icon, Num, Desc) and CloseBtn; the coin and gold icons that fly to the HUD
    /// (FlySprites); the final rewards screen FinalRewards (inactive) with FRState_0 to FRState_6
    /// on it, sharing the caption and value labels, the score digits (SpriteNums) and the marks.
    /// </summary>
    static void Endless(Transform ui)
    {
        GameObject endless = Scenes.Add(ui, "InfiniteBattleUI");
        InfiniteBattleUI battle = endless.AddComponent<InfiniteBattleUI>();
        battle.HUD = Scenes.Add(endless.transform, "HUD");
        battle.CoinLabel = Scenes.Label(battle.HUD.transform, "Coin");
        battle.GoldLabel = Scenes.Label(battle.HUD.transform, "Gold");
        battle.RMBPanel = Scenes.Add(endless.transform, "RMBPanel");
        battle.ItemGrid = Scenes.Add(battle.RMBPanel.transform, "Grid").AddComponent<UIGrid>();
        battle.ItemTemplate = Scenes.Button(battle.ItemGrid.transform, "ItemTemplate");
        Sprite(battle.ItemTemplate.transform, "Icon");
        Scenes.Label(battle.ItemTemplate.transform, "Num");
        Scenes.Label(battle.ItemTemplate.transform, "Desc");
        battle.ItemTemplate.SetActive(false);
        battle.CloseBtn = Scenes.Button(battle.RMBPanel.transform, "CloseBtn");
        battle.Reborn = ui.Find("Reborn").GetComponent<RebornWindowController>();

        FlySprites fly = Scenes.Add(endless.transform, "FlySprites").AddComponent<FlySprites>();
        fly.SOURCE = Sprite(Scenes.Add(endless.transform, "Prefabs", false).transform, "FlySprite", "jinbi").gameObject;
        fly.SOURCE.AddComponent<FlySprite>();
        fly.ENDPOINT = battle.CoinLabel.transform;
        fly.OFFSET = Scenes.Add(battle.HUD.transform, "Offset").transform;

        GameObject rewards = Scenes.Add(ui, "FinalRewards", false);
        FinalRewards final = battle.FinalRewards = rewards.AddComponent<FinalRewards>();
        Transform t = rewards.transform;
        UILabel[] captions = new UILabel[7];
        string[] names = { "MonsterKill", "BossKill", "Score", "Week", "History", "Coin", "Gold" };
        for (int i = 0; i < captions.Length; i++)
        {
            captions[i] = Scenes.Label(t, "Caption_" + names[i]);
        }
        SpriteNums sn = Scenes.Add(t, "ScoreNum").AddComponent<SpriteNums>();
        sn.ShowRoot = sn.transform;
        sn.Target = Sprite(Scenes.Add(t, "Prefabs", false).transform, "Digit", "num1_0");
        UISprite bless = Sprite(t, "Bless"), blessGold = Sprite(t, "BlessGold"), upWeek = Sprite(t, "UpWeek", "up"), upHistory = Sprite(t, "UpHistory", "up");
        UILabel monsters = Scenes.Label(t, "MonsterKill"), bosses = Scenes.Label(t, "BossKill");
        UILabel week = Scenes.Label(t, "Week"), history = Scenes.Label(t, "History"), coin = Scenes.Label(t, "Coin"), gold = Scenes.Label(t, "Gold");
        GameObject topWeek = Sprite(t, "TopWeek", "top").gameObject, topHistory = Sprite(t, "TopHistory", "top").gameObject;
        UISprite historyBuffer = Sprite(t, "HistoryBuffer");
        UILabel historyBufferLabel = Scenes.Label(historyBuffer.transform, "Label");
        UILabel touch = Scenes.Label(t, "Touch");
        UISprite touchSprite = Sprite(t, "TouchHand");

        FRState_0 s0 = rewards.AddComponent<FRState_0>();
        s0.UIELEMENTS = new GameObject[] { sn.gameObject, bless.gameObject, blessGold.gameObject, upWeek.gameObject, upHistory.gameObject,
            monsters.gameObject, bosses.gameObject, week.gameObject, history.gameObject, coin.gameObject, gold.gameObject,
            topWeek, topHistory, historyBuffer.gameObject, touch.gameObject, touchSprite.gameObject };
        FRState_1 s1 = rewards.AddComponent<FRState_1>();
        s1.L_MONSTERKILL = captions[0]; s1.L_BOSSKILL = captions[1]; s1.L_SCORE = captions[2]; s1.L_WEEK = captions[3];
        s1.L_HISTORY = captions[4]; s1.L_COIN = captions[5]; s1.L_GOLD = captions[6];
        FRState_2 s2 = rewards.AddComponent<FRState_2>();
        s2.SN = sn; s2.BlessSprite = bless; s2.MKRefCount = monsters; s2.BKRefCount = bosses;
        FRState_3 s3 = rewards.AddComponent<FRState_3>();
        s3.L_WEEK = week; s3.L_HISTORY = history; s3.L_COIN = coin; s3.L_GOLD = gold;
        s3.BLESSGOLD = blessGold; s3.UP_WEEK = upWeek; s3.UP_HISTORY = upHistory;
        FRState_4 s4 = rewards.AddComponent<FRState_4>();
        s4.S_WEEK = topWeek; s4.S_HISTORY = topHistory; s4.B_HISTORY = historyBuffer; s4.L_HISTORY_BUFFER = historyBufferLabel;
        s4.L_WEEK = week; s4.L_HISTORY = history; s4.L_COIN = coin; s4.L_GOLD = gold; s4.BLESSGOLD = blessGold;
        s4.SN = sn; s4.BlessSprite = bless; s4.MKRefCount = monsters; s4.BKRefCount = bosses; s4.UP_WEEK = upWeek; s4.UP_HISTORY = upHistory;
        FRState_5 s5 = rewards.AddComponent<FRState_5>();
        s5.L_COIN = coin; s5.L_GOLD = gold;
        FRState_6 s6 = rewards.AddComponent<FRState_6>();
        s6.L_TOUCH = touch; s6.S_TOUCH = touchSprite;
        s6.S_WEEK = topWeek; s6.S_HISTORY = topHistory; s6.B_HISTORY = historyBuffer; s6.L_HISTORY_BUFFER = historyBufferLabel;
        s6.L_WEEK = week; s6.L_HISTORY = history; s6.L_COIN = coin; s6.L_GOLD = gold; s6.BLESSGOLD = blessGold;
        s6.SN = sn; s6.BlessSprite = bless; s6.MKRefCount = monsters; s6.BKRefCount = bosses; s6.UP_WEEK = upWeek; s6.UP_HISTORY = upHistory;
        foreach (FSMState state in rewards.GetComponents<FSMState>())
        {
            state.HOST = final;
        }
    }

    /// <summary>
    /// The first fight's tutorial parts of UG_Fight: the dim layer (its child 0, lit with each
    /// highlight), the mask, the highlight panel with the arrow root, the arrow and hand templates,
    /// the mask grid (a tile over each soldier tile, hidden until the placing step) and the pause
    /// button it hides.
    /// </summary>
    static void Guide(Transform ui)
    {
        UG_Fight guide = ui.Find("UG_Fight").GetComponent<UG_Fight>();
        Transform root = guide.transform;
        Sprite(root, "Dim", "mask").gameObject.SetActive(false);
        guide.MARSK = Scenes.Add(root, "Marsk");
        guide.ArrowRoot = Scenes.Add(Scenes.Add(root, "Highlight").transform, "ArrowRoot");
        guide.HighlightArrow = Sprite(root, "Arrow", "arrow").gameObject;
        guide.HighlightArrow.SetActive(false);
        guide.GuideHand = Sprite(root, "Hand", "hand").gameObject;
        guide.GuideHand.SetActive(false);
        GameObject grid = Scenes.Add(root, "GridMask", false);
        guide.UGFGM = grid.AddComponent<UGFightGridManager>();
        Transform tiles = ui.Find("SoldierGridManager/SoldierTile");
        foreach (Transform tile in tiles)
        {
            Sprite(grid.transform, tile.name, "mask").transform.position = tile.position;
        }
        guide.DisablePauseBtn = ui.Find("TopHpInfoManager").GetComponent<TopHpInfoManager>().mPuse;
    }
}
