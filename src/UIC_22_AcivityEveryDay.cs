/*
 * Daily-activity screen. OnEnter sets up the common header, plugs two callbacks into
 * ActivityDataService and requests the activity list. ActivityEveryDayList receives the list and
 * starts LoadOneItem, which adds or updates one row per frame, keyed by activity number in
 * mActDic. Clicking inside a row goes through ClickEvent: "CanAwardBtn" requests that activity's
 * award, and "GoToBtn" navigates by the row's activityType. The award reply reaches
 * GetActivityEveryDay, which removes the row, shows the award text and tells the data service to
 * drop that activity.
 */
#define Rush
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIC_22_AcivityEveryDay : UIC
{
    public GameObject ItemObj;
    public UIC_0_Common UIC_Common;
    public MainUIController MainCity;
    public UIC_5_Heros UIC_Heros;
    public UIC_32_ExchangeGold UIC_ExchangeGold;
    public UIC_36_Vip UIC_Vip;
    public GameObject PopRecords;
    public UIC_34_Treasure UIC_Treasure;
    public UIGrid grid;
    public Transform Arrow;
    /// <summary>
    /// Maps activity number to its row; it is created in Start, and both the loader and the award
    /// handler read it.
    /// </summary>
    Dictionary<int, ActivityEveryDayItem> mActDic;
    public GameObject m_CoinLabel;
    public GameObject m_HuiZhangLabel;
    public GameObject mArena;

    public AudioClip Award;
    public AudioClip NonAward;

    /// <summary>
    /// True while a LoadOneItem chain is running, so a new list can stop the old chain first.
    /// </summary>
    private bool isLoading;
    private int[] TabsSequence = new int[4] { 12, 13, 14, 17 };
    List<object> mAchievementInfoList = new List<object>();

    void OnDestroy()
    {
        ItemObj = null;
        UIC_Common = null;
        MainCity = null;
        UIC_Vip = null;
        UIC_ExchangeGold = null;
        UIC_Heros = null;
        grid = null;
        PopRecords = null;
        UIC_Treasure = null;
        Award = null;
        NonAward = null;
        Arrow = null;
        m_CoinLabel = null;
        m_HuiZhangLabel = null;
        mArena = null;
    }

    void Start()
    {
        InitUI();
    }

    void InitUI()
    {
        mActDic = new Dictionary<int, ActivityEveryDayItem>();
    }

    //==============Enter==============

    public override void Enter()
    {
        base.Enter();

    }

    protected override void OnEnter()
    {
        base.OnEnter();

        UIC_Common.InitCommon(true, (new string[] { "4-30-2" }));
        UIC_Common.Enter();//进入
        // The callbacks are assigned before the request so the reply finds them. OnExit clears
        // only the list callback, so award replies still reach GetActivityEveryDay after exit.
        ActivityDataService.Instance.mActivityEverydayDelegate = ActivityEveryDayList;
        ActivityDataService.Instance.mActivityAwardDelegate = GetActivityEveryDay;
        ActivityManager.Instance.RequireActivityEverydayList();
    }

    protected override void OnExit()
    {
        ActivityDataService.Instance.mActivityEverydayDelegate = null;
        base.OnExit();
    }

    //==================================MonoBehaviour========================

    public override void Exit()
    {

        base.Exit();

    }

    //===============NotifyOnClick=============
    public override void NotifyOnClick(GameObject sender)
    {
        base.NotifyOnClick(sender);

        // Runs after the base handler for every click.
        ClickEvent(sender);
    }

    protected void ClickEvent(GameObject sender)
    {
        // Finds the row that owns the clicked object; clicks outside any row do nothing.
        ActivityEveryDayItem aItem = getActivityItem(sender);

        if (aItem != null)
        {
            // These names are matched exactly, not by substring.
            if (sender.name.Equals("CanAwardBtn"))
            {
                if (aItem.CanAward)
                {
                    // The request and the sound happen right away; the row is removed only when
                    // the award reply arrives.
                    ActivityManager.Instance.RequireActivityAward(aItem.Re.getActivityNo());
                    if (Award != null)
                    {
                        NGUITools.PlaySound(Award, PlayerPrefsManager.Instance.GetSoundVoume());
                    }
                }
                else
                {
                    if (NonAward != null)
                    {
                        NGUITools.PlaySound(NonAward, PlayerPrefsManager.Instance.GetSoundVoume());
                    }
                }
            }
            else if (sender.name.Equals("GoToBtn"))
            {
                // Current campaign progress is used as the target for activity types 1 and 2.
                int carbonIndex = RoleDataService.Instance.RoleCarbonData.CarbonIndex;
                int subCarbonIndex = RoleDataService.Instance.RoleCarbonData.SubCarbonIndex;

                Debug.LogError(carbonIndex + " " + subCarbonIndex);
                // Type 1 opens the current chapter's level; for example, carbonIndex 3 gives
                // "CarbonSub_3", with the sub-level preselected through SubCarbonUI.isWay and
                // SubCarbonUI.index.
                if (aItem.activityType == 1)
                {
                    //查看具体新手关卡
                    SwitchLevel.Instance.CurrentLevel = string.Empty;
                    string level = "CarbonSub_" + carbonIndex;
                    RoleDataService.Instance.clickCarbonIndex = carbonIndex;
                    RoleDataService.Instance.clickSubIndex = subCarbonIndex;
                    SubCarbonUI.isWay = true;
                    SubCarbonUI.index = subCarbonIndex;
                    SwitchLevel.Instance.Switch(level);

                }
                else if (aItem.activityType == 2)
                {
                    //查看具体关卡
                    int againstCarbonIndex = 0;
                    int subCarbonIndexAgainst = 0;
                    // A sub-level of 16 or more keeps the current chapter and sub-level.
                    // Otherwise, for carbonIndex above 1, the previous chapter's sub-level 17 is
                    // used; for example, chapter 4, sub 10 gives "CarbonSub_3", sub 17.
                    if (subCarbonIndex >= 16)
                    {
                        againstCarbonIndex = carbonIndex;
                        subCarbonIndexAgainst = subCarbonIndex;
                    }
                    else if ((carbonIndex - 1) > 0)
                    {
                        againstCarbonIndex = carbonIndex - 1;
                        subCarbonIndexAgainst = 17;
                    }
                    else
                    {
                        // For chapter 1 below sub 16, both targets stay 0, so only this prompt
                        // appears and the switch below is skipped.
                        PromptManager.Instance.ShowText("关卡未开启", false, null);
                    }
                    Debug.LogError(againstCarbonIndex + " " + subCarbonIndexAgainst);
                    // Only a target found above leads to a level switch.
                    if (againstCarbonIndex != 0 && subCarbonIndexAgainst != 0)
                    {
                        RoleDataService.Instance.clickCarbonIndex = againstCarbonIndex;
                        RoleDataService.Instance.clickSubIndex = subCarbonIndexAgainst;
                        string level = "CarbonSub_" + againstCarbonIndex;
                        SubCarbonUI.isWay = true;
                        SubCarbonUI.index = subCarbonIndexAgainst;
                        // CurrentLevel is cleared before Switch, as in the type 1 branch.
                        SwitchLevel.Instance.CurrentLevel = string.Empty;
                        SwitchLevel.Instance.Switch(level);
                    }
                }
                else if (aItem.activityType == 3)
                {
                    //查看恶龙搏斗
                    if (!SwitchLevel.Instance.CurrentLevel.Contains("DragonFight"))
                    {
                        SwitchLevel.Instance.Switch("DragonFight");
                    }
                    else
                    {
                        // A throwaway GameObject named "BackButton" is passed through UIC_Common's
                        // click handling and destroyed straight after; later branches repeat this
                        // before moving on.
                        GameObject go = new GameObject("BackButton");
                        UIC_Common.NotifyOnClick(go);
                        Destroy(go);
                    }
                }
                else if (aItem.activityType == 4)
                {
                    //查看夺宝纪录
                    if (PopRecords != null)
                    {
                        GameObject go = new GameObject("BackButton");
                        UIC_Common.NotifyOnClick(go);
                        Destroy(go);
                        PopRecords.SetActive(true);
                    }
                }
                else if (aItem.activityType == 5)
                {
                    if (UIC_ExchangeGold != null)
                    {
                        GameObject go = new GameObject("BackButton");
                        UIC_Common.NotifyOnClick(go);
                        Destroy(go);
                        // Types 5 and 7 back out of the header first, then switch the parent to
                        // the target screen.
                        Parent.SwitchUICTo(UIC_ExchangeGold);
                    }
                }
                else if (aItem.activityType == 6)
                {
                    //查看宝物屋
                    if (UIC_Treasure != null)
                    {
                        // Types 6, 9 and 12 switch screens without the back step.
                        Parent.SwitchUICTo(UIC_Treasure);
                    }
                }
                else if (aItem.activityType == 7)
                {
                    //查看vip
                    if (UIC_Vip != null)
                    {
                        GameObject go = new GameObject("BackButton");
                        UIC_Common.NotifyOnClick(go);
                        Destroy(go);
                        Parent.SwitchUICTo(UIC_Vip);
                    }
                }
                else if (aItem.activityType == 9)
                {
                    //英雄培养跳转
                    if (UIC_Heros != null)
                    {
                        Parent.SwitchUICTo(UIC_Heros);
                    }
                }
                else if (aItem.activityType == 10)//分享
                {
                    GameObject go = new GameObject("BackButton");
                    UIC_Common.NotifyOnClick(go);
                    Destroy(go);

                    // Shares at full screen width and half screen height.
                    ShareManager.Instance.ShareContent(Screen.width, Screen.height / 2);
                }
                else if (aItem.activityType == 11)
                {
                    //进入竞技场
                    GameObject go = new GameObject("BackButton");
                    UIC_Common.NotifyOnClick(go);
                    Destroy(go);

                    // Only in the MainCity level are the coin and HuiZhang label groups swapped
                    // before the arena object is shown.
                    if (SwitchLevel.Instance.CurrentLevel.Equals("MainCity"))
                    {
                        m_CoinLabel.transform.parent.gameObject.SetActive(false);
                        m_HuiZhangLabel.transform.parent.gameObject.SetActive(true);
                    }
                    mArena.SetActive(true);
                }
                else if (aItem.activityType == 12)//碎片兑换
                {
                    if (UIC_Heros != null)
                    {
                        Parent.SwitchUICTo(UIC_Heros);
                    }
                }

            }
        }
    }

    /// <summary>
    /// Walks from the clicked object up through its parents and returns the first
    /// ActivityEveryDayItem found, or null at the root; a button nested two levels inside a row
    /// still resolves to that row.
    /// </summary>
    private ActivityEveryDayItem getActivityItem(GameObject go)
    {
        Transform t = go.transform;
        ActivityEveryDayItem aItem = null;

        while (t != null && aItem == null)
        {
            aItem = t.GetComponent<ActivityEveryDayItem>();
            t = t.parent;
        }

        return aItem;
    }

    /// <summary>
    /// Handles one entry per call, then restarts itself, so rows appear one frame apart. With three
    /// entries, rows are added on frames 1, 2 and 3, and isLoading turns false on frame 4.
    /// </summary>
    IEnumerator LoadOneItem()
    {
        // Waits a frame first, so even the first row appears a frame after the list arrives.
        yield return null;
        if (mAchievementInfoList.Count > 0)
        {
            ActivityEverydayInfoRe re = mAchievementInfoList[0] as ActivityEverydayInfoRe;
            if ((object)mActDic == null)
            {
                Debug.LogError("DicERROR");
            }
            if (re == null)
            {
                Debug.LogError("reERROR");
            }
            // An activity already on screen is updated in place, so a refreshed list does not
            // create duplicate rows.
            if (!mActDic.ContainsKey(re.getActivityNo()))
            {
                GameObject item = Instantiate(ItemObj) as GameObject;
                item.transform.parent = grid.transform;
                item.transform.localScale = Vector3.one;
                ActivityEveryDayItem ai = item.GetComponent<ActivityEveryDayItem>();
                ai.setInfo(re);
                mActDic.Add(re.getActivityNo(), ai);
                item.transform.localPosition = Vector3.zero;
                item.SetActive(true);
            }
            else
            {
                if (mActDic[re.getActivityNo()] != null)
                {
                    mActDic[re.getActivityNo()].setInfo(re);
                }
            }
            // The grid is re-sorted and laid out after every row, so the list stays ordered while
            // it fills.
            if (grid != null)
            {
                grid.sorted = true;
                grid.repositionNow = true;
            }

            // The head entry is removed only after it has been shown; the list empties from the
            // front.
            mAchievementInfoList.RemoveAt(0);

            StartCoroutine(LoadOneItem());
        }
        else
        {
            isLoading = false;
        }
    }

    public void ActivityEveryDayList(QueryActivityEverydayInfoResp resp)
    {
        if (isLoading)
        {
            StopCoroutine("LoadOneItem");
        }
        // The loader consumes this list, which is replaced by the result of TaijiTools.DeepCopy of
        // the response's award info.
        mAchievementInfoList = TaijiTools.DeepCopy(resp.getAwardInfo());

        // Set before the first step starts; LoadOneItem clears it when the list is empty.
        isLoading = true;
        StartCoroutine(LoadOneItem());
    }

    /// <summary>
    /// Returns the entries as a typed list sorted by activity number.
    /// </summary>
    List<ActivityEverydayInfoRe> sortFun(QueryActivityEverydayInfoResp resp)
    {
        List<ActivityEverydayInfoRe> mAchievementInfoList = new List<ActivityEverydayInfoRe>();
        foreach (object obj in resp.getAwardInfo())
        {
            ActivityEverydayInfoRe re = (ActivityEverydayInfoRe)obj;
            mAchievementInfoList.Add(re);
        }

        mAchievementInfoList.Sort(MyCompare);
        return mAchievementInfoList;
    }

    /// <summary>
    /// Orders by ascending activity number; for example, 3 against 7 gives -4, so 3 sorts first.
    /// </summary>
    public static int MyCompare(ActivityEverydayInfoRe re1, ActivityEverydayInfoRe re2)
    {
        return re1.getActivityNo() - re2.getActivityNo();
    }

    private void GetActivityEveryDay(ActivityAwardResp resp)
    {
		// The reply's value is used as the activity number key; a value with no row shows nothing.
		if (mActDic.ContainsKey(resp.getValue()))
        {
            // The row is detached first because Unity's Destroy completes only at the end of the
            // frame, and the reposition should not count the removed row.
            mActDic[resp.getValue()].gameObject.transform.parent = null;
            Destroy(mActDic[resp.getValue()].gameObject);
            mActDic.Remove(resp.getValue());
            grid.repositionNow = true;
            string str = ActivityManager.Instance.GetAwardStr(resp);
            PromptManager.Instance.ShowText(str,false,null);
            // Removes the claimed activity from the every-day set held by the data service.
            ActivityDataService.Instance.SpliceActivity(ActivityConst.ActivityType.EveryDayType, resp.getValue());
        }
    }
}
