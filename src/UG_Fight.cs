/*
 * Runs the scripted tutorial of the first fight as a chain of numbered steps tracked in curState.
 * Each S*_Show sets curState and then does one of two things. It either asks PlotManager for a
 * plot with the matching S*_END as callback, or highlights a UI object and attaches a UGNotify
 * whose click returns through NotifyOnClick. NotifyOnClick clears arrows and highlights, then ends
 * the current step. Steps chain 1→2→3→6 and 7→8 on their own, while 4, 5 and 7 start only through
 * the public calls. Skill steps slow Time.timeScale and their ends set it back to 1; steps 4 and 5
 * finish the guide through UserGuideFightFinished.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class UG_Fight : UGNotifyRoot
{
    public GameObject FirendAssistBtn;    
    public GameObject HighlightArrow;
    public GameObject GuideHand;
    public FightController FC;
    public ChangeUserName CUN;
    public UGFightGridManager UGFGM;

    public GameObject ArrowRoot;
    public GameObject DisablePauseBtn;

    public GameObject MARSK;
    /// <summary>
    /// Current step: 0 until a Show method sets it, 1 to 8 afterwards. It picks the END method in
    /// NotifyOnClick and becomes the UGNotify type in AddListener. The value 4 tells the delayed
    /// second-skill callbacks that the fight is already won.
    /// </summary>
    private int curState;
    /// <summary>
    /// Highlights made by the Highlight overloads, kept so UnHighlightAll can undo all of them at
    /// once.
    /// </summary>
    private List<UGHighlight> m_HighLightObjects = new List<UGHighlight>();
    public GameObject GH;
    void Awake()
    {
        UserGuide.Instance.FIGHT = this;
    }

    void OnDestroy()
    {
        // The singleton may already be gone during teardown, hence the null check before
        // unregistering.
        if (UserGuide.Instance != null)
        {
            UserGuide.Instance.FIGHT = null;
        }

        CUN = null;
        UGFGM = null;
        FirendAssistBtn = null;
        HighlightArrow = null;
        FC = null;
        ArrowRoot = null;
        DisablePauseBtn = null;
        m_HighLightObjects.Clear();
        m_HighLightObjects = null;
        MARSK = null;
    }
    public override void NotifyOnClick(GameObject sender, int type)
    {
        base.NotifyOnClick(sender, type);
        // Dispatches on curState rather than on the type argument. Arrows and highlights are
        // cleared first, so the END method and any step it starts begin without leftovers.
        ClearAllArrows();
        UnHighlightAll();
        switch (curState)
        {
            case 1: S1_END(1); break;
            case 2: S2_END(1); break;
            case 3: S3_END(1); break;
            case 4: S4_END(1); break;
            case 5: S5_END(1); break;
            case 6: S6_END(1); break;
            case 7: S7_END(1); break;
            case 8: S8_END(1); break;
        }
    }
    #region public call
    public void ShowS1()
    {
        S1_Show();
    }
    public void ShowS2()
    {
        S2_Show();
    }
    public void ShowS3()
    {
        S3_Show();
    }

    public void ShowS4()
    {
        S4_Show();
    }
    public void ShowS5()
    {
        S5_Show();
    }

    public void OnBossOnBoard()
    {
        S7_Show();
    }

    public void ActiveMarsk()
    {
        JustActiveMarsk();
    }
    #endregion

    #region utils
    /// <summary>
    /// Every overload adds a fresh UGHighlight to the object, switches on the first child of this
    /// transform and records the component. This one shows it under ArrowRoot's parent with the
    /// given depth and collider type; the others take a parent and use depth -2.
    /// </summary>
    private void Highlight(GameObject go, float z, int colliderType)
    {
        go.AddComponent<UGHighlight>().DoShowAt(ArrowRoot.transform.parent, z, colliderType);
        transform.GetChild(0).gameObject.SetActive(true);
        m_HighLightObjects.Add(go.GetComponent<UGHighlight>());
    }
    private void Highlight(GameObject go, Transform parent)
    {
        go.AddComponent<UGHighlight>().DoShowAt(parent, -2f);
        transform.GetChild(0).gameObject.SetActive(true);
        m_HighLightObjects.Add(go.GetComponent<UGHighlight>());
    }

    private void JustActiveMarsk()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }

    private void Highlight(GameObject go, Transform parent, bool needRefresh)
    {
        go.AddComponent<UGHighlight>().DoShowAt(parent, -2f, needRefresh);
        transform.GetChild(0).gameObject.SetActive(true);
        m_HighLightObjects.Add(go.GetComponent<UGHighlight>());
    }
    private void UnHighlightAll()
    {
        // Undo runs for each recorded highlight before the list is emptied; the first child is
        // switched off even when the list was already empty.
        for (int i = 0; i < m_HighLightObjects.Count; ++i)
        {
            m_HighLightObjects[i].Undo();
        }
        m_HighLightObjects.Clear();
        transform.GetChild(0).gameObject.SetActive(false);
    }

    private void AddListener(GameObject go, Vector3 pos, Vector3 ang, Vector3 scale, float delaySec)
    {
        // The UGNotify takes curState as its type, so the step must be set before this is called.
        // The arrow copy goes under ArrowRoot with the given local position, rotation and scale,
        // and its DelayActive gets delaySec.
        go.AddComponent<UGNotify>().Root = this;
        go.GetComponent<UGNotify>().type = curState;

        GameObject arrow = Instantiate(HighlightArrow) as GameObject;
        arrow.transform.parent = ArrowRoot.transform;
        arrow.transform.localPosition = pos;
        arrow.transform.localEulerAngles = ang;
        arrow.transform.localScale = scale;
        arrow.AddComponent<DelayActive>().SetDelay(delaySec);
    }
    private void ClearAllArrows()
    {
        // Arrows made by AddListener are children of ArrowRoot, which is handed to
        // BramedexTools.ClearAllChildBut together with Destroy.
        BramedexTools.ClearAllChildBut(ArrowRoot.transform, "XXX", Destroy);
    }
    #endregion

    #region aid functions
    private void S1_Show()
    {
        curState = 1;
        // Plot 6101 calls S1_END when it finishes; map hints are hidden until then and the pause
        // button is switched off.
        PlotManager.Instance.RequirePlot(6101, S1_END, true);
        DDPLogic.s_Instance.map.UserGuideNeedHideHintAt();

        DisablePauseBtn.SetActive(false);
    }
    private void S1_END(int id)
    {
        DDPLogic.s_Instance.map.UserGuideNeedShowHintAt();
        FC.BeginProcess();
        S2_Show();
    }

    private void S2_Show()
    {
        curState = 2;
        UGFGM.gameObject.SetActive(true);

        UGFGM.ShowAllSoldierGrid();
        // After all grid cells are shown, HideSoldierMarskAt is applied to (1, 6) and (2, 6), the
        // same pair the hint and the guide hand below point at.
        UGFGM.HideSoldierMarskAt(1, 6);
        UGFGM.HideSoldierMarskAt(2, 6);

        DDPLogic.s_Instance.map.UserGuideNeedHideHintAt();
        DDPLogic.s_Instance.map.showHint(6, 1, 6, 2);

        //  右侧上面出现手势，指导玩家摆放小兵
        SetGuideHandAt(2, 6);

        // Step 2 has no click listener: it ends through the DCO callback, and DCO_Once clears that
        // field first so the end runs once.
        DDPLogic.s_Instance.DCO = DCO_Once;
        SettingsData data = null;
        XMLManager.Instance.SettingsXmlClass.SettingsDict.TryGetValue("UserGuideFirstSkillInfo", out data);
        if (data != null)
        {
            // The setting is read as 'index,energy'; for example '1,3.5' gives icon position 1 and
            // 3.5. The float is parsed with the invariant culture, so a decimal point works under
            // any device locale.
            string[] strings = data.Value.Split(new char[] { ',' });
            int index = int.Parse(strings[0]);
            float friendEnergyLeft = float.Parse(strings[1], CultureInfo.InvariantCulture);
            MakeFriendBubble(index, friendEnergyLeft);
        }
        else
        {
            // Without the setting, position 1 with 3.0 left is used.
            MakeFriendBubble(1, 3.0f);
        }
        MARSK.SetActive(false);
        // MARSK is switched off here and switched on again in S2_END, while the first child of
        // this transform is switched on.
        transform.GetChild(0).gameObject.SetActive(true);


    }

    private void SetGuideHandAt(int row, int col)
    {
       
        GameObject go = null;
        // Tiles are keyed as 'row_col', so (2, 6) looks up '2_6'. With no such tile nothing
        // changes, including any hand already shown.
        UGFGM.mSoldierTileDic.TryGetValue(row.ToString() + "_" + col.ToString(), out go);
        if (go != null)
        {
            if (GH != null)
            {
                Destroy(GH);
                GH = null;
            }
            GH = Instantiate(GuideHand) as GameObject;

            GH.transform.parent = transform;
            GH.transform.position = go.transform.position;
            // The hand takes the tile's world position, then has its local z reset to 0 under this
            // transform.
            GH.transform.localPosition = new Vector3(GH.transform.localPosition.x, GH.transform.localPosition.y, 0);
            GH.SetActive(true);
           
        }
    }

   
    private void DCO_Once()
    {
        DDPLogic.s_Instance.DCO = null;
        S2_END(2);
        // The guide hand is removed only here, after S2_END has already started step 3.
        if (GH != null)
        {
            Destroy(GH);
            GH = null;
        }
    
    }

    private void S2_END(int id)
    {
        DDPLogic.s_Instance.map.UserGuideNeedShowHintAt();
        MARSK.SetActive(true);
        UnHighlightAll();
        this.UGFGM.gameObject.SetActive(false);

        S3_Show();
    }

    private void MakeFriendBubble(int index, float leftEnergy)
    {
        HeroIconController h = FightDataService.Instance.FUIC.GetHICByPos(index);
        // Adds the gap between maximum and the wanted remainder: with mMaxEnergy 10 and leftEnergy
        // 3, 7 is added.
        h.AddEnergy(h.mMaxEnergy - leftEnergy);
    }

    private void S3_Show()
    {
        curState = 3;
        PlotManager.Instance.RequirePlot(6201, S3_END, true);
        DDPLogic.s_Instance.map.UserGuideNeedHideHintAt();
    }
    private void S3_END(int id)
    {
        DDPLogic.s_Instance.map.UserGuideNeedShowHintAt();
        // Slows the game for the skill step: with a ScaleRate of 4, time runs at 0.25 until S6_END
        // sets it back to 1.
        Time.timeScale = 1.0f / BramedexTools.ScaleRate;
        S6_Show();
    }

    private void S4_Show()
    {
        curState = 4;
        // A victory during the boss step's slow motion (the first skill felling the boss) ends it.
        Time.timeScale = 1.0f;
        // Any plot still playing is closed so plot 6401 can start.
        PlotManager.Instance.ForceEndPlot();
        PlotManager.Instance.RequirePlot(6401, S4_END, true);
        DDPLogic.s_Instance.map.UserGuideNeedHideHintAt();
    }
    private void S4_END(int id)
    {
        DDPLogic.s_Instance.map.UserGuideNeedShowHintAt();
        UserGuideFightFinished();

        // After the guide step is marked, the result panel switches to the main city.
        EnemyItemManager.m_Instence.WINORLOSEGROUP.SwitchToMainCity();
    }

    private void S5_Show()
    {
        curState = 5;
        DelayShowS5();
    }
    private void DelayShowS5()
    {
        // Every button in UserGuideHiglightBtns is highlighted, but only the first gets a UGNotify
        // and an arrow. The list therefore needs at least one entry, and only that button ends
        // step 5. Its arrow sits 130 units above it and one unit further along z.
        for (int i = 0; i < EnemyItemManager.m_Instence.WINORLOSEGROUP.UserGuideHiglightBtns.Length; i++)
        {
            Highlight(EnemyItemManager.m_Instence.WINORLOSEGROUP.UserGuideHiglightBtns[i], ArrowRoot.transform.parent, true);
        }

        AddListener(EnemyItemManager.m_Instence.WINORLOSEGROUP.UserGuideHiglightBtns[0], EnemyItemManager.m_Instence.WINORLOSEGROUP.UserGuideHiglightBtns[0].transform.localPosition - new Vector3(0, -130, -1), new Vector3(0, 0, 180), Vector3.one * 1.0f, 0.5f);
    }
    private void S5_END(int id)
    {
        // 点击X按钮做其他引导不需要做什么事情了
        UnHighlightAll();

        // Unlike S4_END, no switch to the main city happens here.
        UserGuideFightFinished();
    }

    private void S6_Show()
    {

        curState = 6;
        // Unlike S2_Show, a missing setting leaves position 0 here, and only the index part of the
        // value is used.
        int index = 0;
        SettingsData data = null;
        XMLManager.Instance.SettingsXmlClass.SettingsDict.TryGetValue("UserGuideFirstSkillInfo", out data);
        if (data != null)
        {
            string[] strings = data.Value.Split(new char[] { ',' });
            index = int.Parse(strings[0]);
        }
        HeroIconController h = FightDataService.Instance.FUIC.GetHICByPos(index);

        Highlight(h.gameObject, ArrowRoot.transform.parent, true);

        // Subtracting (0, -130, z + 1) from the icon's local position puts the arrow 130 units
        // above it at local z -1, turned 180 degrees. The delay is scaled by the slowed time, e.g.
        // 0.7 * 0.25 = 0.175.
        AddListener(h.gameObject, h.transform.localPosition - new Vector3(0, -130, h.transform.localPosition.z + 1), new Vector3(0, 0, 180), Vector3.one, 0.7f * Time.timeScale);



    }
    private void S6_END(int id)
    {
        // Normal speed is restored before Invoke, so plot 6301 comes 2 seconds later at normal
        // speed; curState stays 6 through it.
        Time.timeScale = 1.0f;
        UnHighlightAll();
        Invoke("DelayShowPlotAfterBubbleBroke", 2.0f);
    }
    private void DelayShowPlotAfterBubbleBroke()
    {
        PlotManager.Instance.RequirePlot(6301, DelayShowPlotAfterBubbleBrokeEnd, true);
        DDPLogic.s_Instance.map.UserGuideNeedHideHintAt();
    }
    private void DelayShowPlotAfterBubbleBrokeEnd(int id)
    {
        DDPLogic.s_Instance.map.UserGuideNeedShowHintAt();
    }
    private void S7_Show()
    {
        curState = 7;
        PlotManager.Instance.RequirePlot(6311, S7_END, true);
        int index = 0;
        SettingsData data = null;
        XMLManager.Instance.SettingsXmlClass.SettingsDict.TryGetValue("UserGuideSecondSkillInfo", out data);
        if (data != null)
        {
            string[] strings = data.Value.Split(new char[] { ',' });
            index = int.Parse(strings[0]);
            // Same 'index,energy' form as the first skill. Without the setting, position 2 gets 0
            // left, so its whole maximum is added.
            float friendEnergy = float.Parse(strings[1], CultureInfo.InvariantCulture);
            MakeFriendBubble(index, friendEnergy);
        }
        else
        {
            MakeFriendBubble(2, 0.0f);
        }


    }
    private void S7_END(int id)
    {
        DDPLogic.s_Instance.map.UserGuideNeedShowHintAt();
        S8_Show();
    }
    private void S8_Show()
    {
        curState = 8;
        // The delay is divided by ScaleRate as well; with a rate of 4 it is 0.025 seconds.
        Invoke("DelayHighlightSkill", 0.1f / BramedexTools.ScaleRate);

    }
    private void DelayHighlightSkill()
    {
        // Slows time again and reads only the index, defaulting to position 0, then highlights
        // that hero icon the way S6_Show does.
        Time.timeScale = 1.0f / BramedexTools.ScaleRate;
        int index = 0;
        SettingsData data = null;
        XMLManager.Instance.SettingsXmlClass.SettingsDict.TryGetValue("UserGuideSecondSkillInfo", out data);
        if (data != null)
        {
            string[] strings = data.Value.Split(new char[] { ',' });
            index = int.Parse(strings[0]);
        }
        HeroIconController h = FightDataService.Instance.FUIC.GetHICByPos(index);

        Highlight(h.gameObject, ArrowRoot.transform.parent, true);

        AddListener(h.gameObject, h.transform.localPosition - new Vector3(0, -130, h.transform.localPosition.z + 1), new Vector3(0, 0, 180), Vector3.one, 0.7f * Time.timeScale);
    }
    private void S8_END(int id)
    {
        Time.timeScale = 1.0f;
        UnHighlightAll();
        Invoke("DelayShowPlotAfterSecondBubbleBroke", 2.0f);
    }
    private void DelayShowPlotAfterSecondBubbleBroke()
    {
        if (curState == 4)
        {
            // 已经胜利了,就不显示剧情
            return;
        }

        PlotManager.Instance.RequirePlot(6321, DelayShowPlotAfterSecondBubbleBrokeEnd, true);
        DDPLogic.s_Instance.map.UserGuideNeedHideHintAt();
    }
    private void DelayShowPlotAfterSecondBubbleBrokeEnd(int id)
    {
        // Checked again because step 4 may begin while plot 6321 is still running.
        if (curState == 4)
        {
            // 已经胜利了,就不显示提示
            return;
        }
        DDPLogic.s_Instance.map.UserGuideNeedShowHintAt();
    }
    private void UserGuideFightFinished()
    {
        // needShowInSubCarbon lets UG_SubCarbon.CheckUserGuide run its steps, and
        // needShowFirstHero is cleared again by UG_Maincity.CustomOp_ShowGetHero.
        UserGuide.Instance.MarkAndUpdateStep(UserGuide.STEP.S02_FirstFight);

        UserGuide.Instance.needShowInSubCarbon = true;
        UserGuide.Instance.needShowFirstHero = true;
    }
    #endregion
}
