/*
 * Main city part of the user guide, built on UG_Base. Awake copies the scene-0 trigger checkpoints
 * from UserGuideTriggerXmlClass into mCheckPointList. Each CheckAndShow entry point hands one of
 * them, chosen by a fixed index, to the inherited CheckTriggerState. The overrides supply what is
 * specific to this scene: CallCustomMethodWithParameter runs numbered operations from a
 * comma-separated string, GetCustomGameObjectById turns numeric ids into UI objects, and
 * CommonOp_GetGameObjectWithParameter finds a hero or prop object from a parameter string. The
 * component registers itself as UserGuide.Instance.MAINCITY while it exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class UG_Maincity : UG_Base
{
    public GameObject UICROOT;

    public UIC_35_GetHero mGetHeroUIC;
    public MainUIController mMainCityUIC;
    public GameObject mGambleBoxEntrance;
    public GameObject mEntranceOfHeros;
    public GameObject mEquipConfirmWearBtn;
    public GameObject mActivityEntranceBtn;
    /// <summary>
    /// 添加装备升级
    /// </summary>
    public GameObject mHeroUpgradeWithEquipBtn;
    public GameObject mHeroUpgradeWithCoinEntrance;
    public UIC_5_Heros mHerosUI;
    public UIC_6_HeroInfo mHeroInfoUI;
    public GlobalBarController mGBC;
    public UIC_7_LevelUp mHeroLevelUpUI;
    public PropDataSet mPDS;

    /// <summary>
    /// Checkpoints in the enumeration order of the scene-0 trigger dictionary's values; the
    /// CheckAndShow methods address them only by position.
    /// </summary>
    private List<UGCheckPointsData> mCheckPointList;

    public GameObject[] mGambleBoxButtons;
    public GameObject mGlobalIcon;

    public int mHeroNoThatCanUpgradeWithEquip = -1;
    public int mHeroNoThatCanUpgradeWithPatch = -1;

    void Awake()
    {
        // Scene id 0 matches the key used to read the trigger dictionary just below.
        curSceneId = 0;
        mCheckPointList = new List<UGCheckPointsData>();
        foreach (var trigger in XMLManager.Instance.UserGuideTriggerXmlClass.UGStateTriggerDict[0].Values)
        {
            mCheckPointList.Add(trigger);
        }
        if (UserGuide.Instance != null)
        {
            // Unlike UG_Fight and UG_SubCarbon, registration is skipped when the UserGuide
            // singleton is missing.
            UserGuide.Instance.MAINCITY = this;
        }

        // 强制显示 
        if (UICROOT != null)
        {
            UICROOT.SetActive(true);
        }
    }

    void OnDestroy()
    {
        if (UserGuide.Instance != null)
        {
            UserGuide.Instance.MAINCITY = null;
        }

        // ClearReference comes from UG_Base and runs before this class drops its own references.
        ClearReference();

        UICROOT = null;
        mGetHeroUIC = null;
        mMainCityUIC = null;
        mGambleBoxEntrance = null;
        mGambleBoxButtons = null;
        mGlobalIcon = null;
        mEntranceOfHeros = null;
        mEquipConfirmWearBtn = null;
        mHerosUI = null;
        mHeroInfoUI = null;
    }


    protected override void CallCustomMethodWithParameter(string strParameter)
    {
        // The base implementation runs first, then this class handles its own operation numbers.
        base.CallCustomMethodWithParameter(strParameter);

        // The first field selects the operation. '2,1001' shows the get-hero screen for hero 1001,
        // '12' checks the main city checkpoint, '13,1' opens the global bar, '14,...' passes the
        // whole string on and '17,n' opens hero info by series number. Any other number does
        // nothing.
        string[] strings = strParameter.Split(new char[] { ',' });
        if (strings.Length == 0)
        {
            return;
        }
        int op = int.Parse(strings[0]);
        switch (op)
        {
            case 2:
                CustomOp_ShowGetHero(strings[1]);
                break;
            case 12:
                CheckAndShowIfNeedInMainCity();
                break;
            case 13:
                SetGlobalBarOpen(strings[1]);
                break;
            case 14:
                CustomOp_AddHeroLevelUpTrigger(strParameter);
                break;
            case 17:
                CustomOp_ShowHeroInfoWithSeriesNo(strings[1]);
                break;
            default:
                break;
        }
    }

    private void CustomOp_AddHeroLevelUpTrigger(string strParamerter)
    {
        // Needs exactly three fields, such as '14,5,3001', which registers trigger 5 for prop 3001
        // with StateEnd as the callback. Other lengths are ignored, as is a missing level-up UI.
        string[] strings = strParamerter.Split(new char[] { ',' });
        if (strings.Length != 3)
        {
            return;
        }

        int triggerId = int.Parse(strings[1]);
        int propNo = int.Parse(strings[2]);

        if (mHeroLevelUpUI != null && mHeroLevelUpUI.mControlCenter != null)
        {
            mHeroLevelUpUI.mControlCenter.SetLevelTrigger(propNo, triggerId, StateEnd);
        }
    }

    private void CustomOp_ShowGetHero(string heroNo)
    {
        // With no heroes at all nothing is shown; in every path needShowFirstHero ends false, so
        // the screen is offered once per time the flag is set.
        if (Client.Instance().Data.HeroInfoList.Count >= 1)
        {

            QueryHeroInfoRe re = Client.Instance().Data.TryGetHeroInfoReByNo(int.Parse(heroNo));
            if (re == null)
            {
                UserGuide.Instance.needShowFirstHero = false;
                return;
            }
            HeroSeries series = new HeroSeries();
            // The series pairs the XML hero data, keyed by the hero number as text, with the
            // server record.
            series.Data = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(re.getHeroNo().ToString());
            series.ServerData = re;

            if (mGetHeroUIC != null)
            {
                mGetHeroUIC.heroSeries = series;
                mGetHeroUIC.isGuide = true;
                if (mMainCityUIC != null)
                {
                    // The get-hero UI opens in guide mode through the main city controller's
                    // parent, and only if both controllers are assigned.
                    mMainCityUIC.Parent.SwitchUICTo(mGetHeroUIC);
                }
            }
        }
        UserGuide.Instance.needShowFirstHero = false;
    }

    private void CustomOp_ShowHeroInfoWithSeriesNo(string seriesNo)
    {
        int seriesNoInt = int.Parse(seriesNo);
        // Looks the hero up by series number; when no hero matches, or the info UI is missing,
        // nothing changes.
        QueryHeroInfoRe re = Client.Instance().Data.TryGetHeroInfoReBySeriesNo(seriesNoInt);
        if (re == null)
        {
            return;
        }
        if (mHeroInfoUI != null)
        {
            mHeroInfoUI.SetHeroNo(re.getHeroNo().ToString());
            mHeroInfoUI.Parent.SwitchUICTo(mHeroInfoUI);
        }
    }

    protected override GameObject GetCustomGameObjectById(int customId)
    {
        GameObject go = null;
        // Ids below the length of the inherited m_CustomGameObjects index that array; any other
        // id, and every id when the array is null, goes through the fixed table below.
        if (m_CustomGameObjects != null && customId < m_CustomGameObjects.Length)
        {
            go = m_CustomGameObjects[customId];
        }
        else
        {
            switch (customId)
            {
                // Ids 999 to 993 select gamble box buttons 0 to 6, the index being 999 minus the
                // id, so 997 gives mGambleBoxButtons[2]. Ids 992 to 985 select single named
                // objects, and unlisted ids return null.
                case 999:
                    go = mGambleBoxButtons[0];
                    break;
                case 998:
                    go = mGambleBoxButtons[1];
                    break;
                case 997:
                    go = mGambleBoxButtons[2];
                    break;
                case 996:
                    go = mGambleBoxButtons[3];
                    break;
                case 995:
                    go = mGambleBoxButtons[4];
                    break;
                case 994:
                    go = mGambleBoxButtons[5];
                    break;
                case 993:
                    go = mGambleBoxButtons[6];
                    break;
                case 992:
                    go = mGambleBoxEntrance;
                    break;
                case 991:
                    go = mEntranceOfHeros;
                    break;
                case 990:
                    go = mGlobalIcon;
                    break;
                case 989:
                    go = mEquipConfirmWearBtn;
                    break;
                case 988:
                    // Ids 988, 987 and 986 read fields of the heroes or hero info UI and give null
                    // while that UI is unassigned.
                    if (mHerosUI != null)
                    {
                        go = mHerosUI.mCanUpgrade;
                    }
                    break;
                case 987:
                    if (mHerosUI != null)
                    {
                        go = mHerosUI.mGuideHero;
                    }
                    break;
                case 986:
                    if (mHeroInfoUI != null)
                    {
                        go = mHeroInfoUI.mGuideEquip;
                    }
                    break;
                case 985:
                    go = mHeroUpgradeWithCoinEntrance;
                    break;
                case 984:

                    break;
                case 983:

                    break;
                case 982:

                    break;
                case 981:

                    break;
                case 980:

                    break;
                default:
                    break;
            }
        }

        return go;
    }

    protected override GameObject CommonOp_GetGameObjectWithParameter(string strParameter)
    {
        GameObject go = null;
        // Needs at least two fields. '1,key' asks the heroes UI for a hero object, and '2,a,b'
        // parses a and b as numbers for mPDS.FindProp. Other operations, or a missing UI, return
        // null.
        string[] strings = strParameter.Split(new char[] { ',' });
        if (strings.Length < 2)
        {
            return go;
        }

        int op = int.Parse(strings[0]);
        switch (op)
        {
            case 1:
                if (mHerosUI != null)
                {
                    go = mHerosUI.FindHeroGO(strings[1]);
                }
                break;
            case 2:
                if (mPDS != null)
                {
                    go = mPDS.FindProp(int.Parse(strings[1]), int.Parse(strings[2]));
                }

                break;

            default:
                break;
        }
        return go;
    }

    public void SetGlobalBarOpen(string strSetOpen)
    {
        // Only the exact string '1' opens the bar; any other value, such as '0', closes it.
        bool setOpen = ("1" == strSetOpen);
        if (mGBC != null && mGBC.mUIComponent != null)
        {
            if (setOpen)
            {
                mGBC.mUIComponent.SetBarOut();
            }
            else
            {
                mGBC.mUIComponent.SetBarIn();
            }
        }
    }

    public void UnlockBuildingAcitved(string strBuildingName)
    {
    }

    public void SwitchUIToMainCity()
    {
        if (mMainCityUIC != null)
        {
            // SwitchUICTo is only called for a different UI; when the main city is already current
            // no switch happens, so its checkpoint is checked directly.
            if (mMainCityUIC.Parent.CurrUIC != mMainCityUIC)
            {
                mMainCityUIC.Parent.SwitchUICTo(mMainCityUIC);
            }
            else
            {
                CheckAndShowIfNeedInMainCity();
            }
        }
    }

    public void CheckAndShowIfNeedInMainCity()
    {
        // Each CheckAndShow method returns when the list is null or empty and otherwise passes one
        // checkpoint to CheckTriggerState. The indices are: 0 main city, 1 gamble box, 2 heroes, 3
        // hero info, 4 level-up, 5 equipment UI, 6 global bar, 7 leaving equipment UI, 8 role
        // info, 9 rename, 10 JJC, 11 infinite, 12 props refresh, 13 troop level-up, 14 pop-up
        // confirm.
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[0]);
    }

    public void CheckAndShowIfNeedInGambleBox()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[1]);
    }

    public void CheckAndShowIfNeedInHeros()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[2]);
    }

    public void CheckAndShowIfNeedInHeroInfo()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[3]);
    }

    public void CheckAndShowIfNeedInHeroLevelUp()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[4]);
    }

    public void CheckAndShowIfNeedWhileOpenGlobalBar()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[6]);
    }

    public void CheckAndShowIfNeedInActivity()
    {
    }

    public void CheckAndShowIfNeedInInfinite()
    {
    }
    public void CheckAndShowIfNeedInEquipmentsUI()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[5]);
    }

    public void CheckAndShowWhileExitEquipmentsUI()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[7]);
    }

    public void CheckAndShowWhileEnterRoleInfoUI()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[8]);
    }

    public void CheckAndShowWhileEnterChangeRoleNameUI()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[9]);
    }

    public void CheckAndShowWhileEnterInfiniteUI()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        // Infinite uses index 11 while JJC below uses 10, so the position in the list, not the
        // order of these methods, decides which checkpoint runs.
        CheckTriggerState(mCheckPointList[11]);
    }

    public void CheckAndShowWhileEnterJJCUI()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[10]);
    }

    public void CheckAndShowWhilePropsRefreshed()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[12]);
    }

    public void CheckAndShowWhileEnterTroopLevelUp()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        CheckTriggerState(mCheckPointList[13]);
    }

    public void CheckAndShowWhileEnterPopConfirmWindow()
    {
        if (mCheckPointList == null || mCheckPointList.Count == 0)
        {
            return;
        }
        // The highest index used, so the scene-0 trigger list must hold at least 15 checkpoints
        // for every entry point to work.
        CheckTriggerState(mCheckPointList[14]);
    }
}
