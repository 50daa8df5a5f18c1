/*
 * Achievement screen. Start creates the row dictionary and plugs the list and award callbacks into
 * ActivityDataService. OnEnter sets up the common header and requests the achievement list. The
 * list is turned into rows one per frame by LoadOneItem, keyed by activity number. A click inside
 * a row either requests that achievement's award or switches to the hero tab. The award reply
 * removes the row, shows the award text, drops the achievement from the data service and lets the
 * main-city guide re-check.
 */
#define Rush
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class UIC_23_AcivityAchievement : UIC
{
    public GameObject ItemObj;
    public UIC_0_Common UIC_Common;
    public UIGrid grid;
    /// <summary>
    /// Activity number to row; it is created in Start before any list can be loaded.
    /// </summary>
    Dictionary<int, ActivityChenJiuItem> mActDic;

    public AudioClip Award;
    public AudioClip NonAward;

    private bool isLoading;
    List<object> mAchievementInfoList = new List<object>();

    private int[] TabsSequence = new int[4] { 12, 13, 14, 17 };

    void OnDestroy()
    {
        ItemObj = null;
        UIC_Common = null;
        grid = null;
        Award = null;
        NonAward = null;
    }

    void Start()
    {
        initUI();
    }

    //===============INIT=============

    void initUI()
    {
        mActDic = new Dictionary<int, ActivityChenJiuItem>();
        // The callbacks are set once in Start and never cleared by this class, so replies after
        // exit still arrive here.
        ActivityDataService.Instance.mActivityAchievementDelegate = activityAchievementList;
        ActivityDataService.Instance.mGetActivityAchievementDelegate = getActivityAchievement;
    }

    //==============Enter==============
    public override void Enter()
    {
        base.Enter();

    }

    protected override void OnEnter()
    {
        base.OnEnter();
        UIC_Common.InitCommon(true, (new string[] { "4-30-5" }));
        UIC_Common.Enter();//进入
        ActivityManager.Instance.RequireActivityAchievement();
    }

    protected override void OnExit()
    {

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

        ClickEvent(sender);
    }

    protected void ClickEvent(GameObject sender)
    {
        ActivityChenJiuItem item = getActivityItem(sender);
        // Any click anywhere inside a row counts, not just a specific button.
        if (item != null)
        {
            if (item.CanAward)
            {
                // The request and the sound happen at once; the row is removed only when the award
                // reply comes back.
                ActivityManager.Instance.RequireActivityAchievement(item.Re.getActivityNo());
                if (Award != null)
                {
                    NGUITools.PlaySound(Award, PlayerPrefsManager.Instance.GetSoundVoume());
                }
            }
            else
            {
                // A row that is not claimable but has a non-null SwitchToUICType sends the root to
                // the hero tab, whatever that value holds.
                if (item.SwitchToUICType != null)
                {
                    ((UIC_Root)Parent).SwitchUICTo(UIC_0_Common.Tabs.HeroGroup);
                }
                if (NonAward != null)
                {
                    NGUITools.PlaySound(NonAward, PlayerPrefsManager.Instance.GetSoundVoume());
                }
            }
        }
    }

    /// <summary>
    /// Walks from the clicked object up through its parents and returns the first
    /// ActivityChenJiuItem, or null when none owns it.
    /// </summary>
    private ActivityChenJiuItem getActivityItem(GameObject go)
    {
        Transform t = go.transform;
        ActivityChenJiuItem aItem = null;

        while (t != null && aItem == null)
        {
            aItem = t.GetComponent<ActivityChenJiuItem>();
            t = t.parent;
        }

        return aItem;
    }

    /// <summary>
    /// Shows one entry per frame and restarts itself until the list is empty, then clears
    /// isLoading; four entries take four frames, plus one more to finish.
    /// </summary>
    IEnumerator LoadOneItem()
    {
        yield return null;
        if (mAchievementInfoList.Count > 0)
        {
            ActivityAchievementInfoRe re = mAchievementInfoList[0] as ActivityAchievementInfoRe;
            // Existing rows are updated in place, so a refreshed list keeps the dictionary keys
            // unique.
            if (!mActDic.ContainsKey(re.getActivityNo()))
            {
                GameObject item = Instantiate(ItemObj) as GameObject;
                item.transform.parent = grid.transform;
                item.transform.localScale = Vector3.one;
                ActivityChenJiuItem ai = item.GetComponent<ActivityChenJiuItem>();
                ai.setInfo(re);
                mActDic.Add(re.getActivityNo(), ai);
                item.transform.localPosition = Vector3.zero;
                item.SetActive(true);
            }
            else
            {
                mActDic[re.getActivityNo()].setInfo(re);
            }
            grid.sorted = true;
            grid.repositionNow = true;

            mAchievementInfoList.RemoveAt(0);


            StartCoroutine(LoadOneItem());
        }
        else
        {
            isLoading = false;
        }

    }

    private void activityAchievementList(QueryActivityAchievementInfoResp resp)
    {
        if (isLoading)
        {
            StopCoroutine("LoadOneItem");
        }
        // The loader consumes this list from the front, replacing it with the result of
        // TaijiTools.DeepCopy of the response's achievement list.
        mAchievementInfoList = TaijiTools.DeepCopy(resp.getAchievementInfoList());

        isLoading = true;
        StartCoroutine(LoadOneItem());
    }

    /// <summary>
    /// Returns the achievements as a typed list sorted by activity number.
    /// </summary>
    List<ActivityAchievementInfoRe> sortFun(QueryActivityAchievementInfoResp resp)
    {
        List<ActivityAchievementInfoRe> mAchievementInfoList = new List<ActivityAchievementInfoRe>();
        foreach (object obj in resp.getAchievementInfoList())
        {
            ActivityAchievementInfoRe re = (ActivityAchievementInfoRe)obj;
            mAchievementInfoList.Add(re);
        }

        mAchievementInfoList.Sort(MyCompare);
        return mAchievementInfoList;
    }

    /// <summary>
    /// Orders by ascending activity number; for example, 9 against 2 gives 7, so 2 sorts first.
    /// </summary>
    public static int MyCompare(ActivityAchievementInfoRe re1, ActivityAchievementInfoRe re2)
    {
        return re1.getActivityNo() - re2.getActivityNo();
    }

    private void getActivityAchievement(ActivityAwardResp resp)
    {
		if (mActDic.ContainsKey(resp.getValue()))
        {
            // The row is detached before the deferred Destroy, so the reposition in the same frame
            // lays out only the remaining rows.
            mActDic[resp.getValue()].gameObject.transform.parent = null;
            Destroy(mActDic[resp.getValue()].gameObject);
            mActDic.Remove(resp.getValue());
            grid.repositionNow = true;
            string str = ActivityManager.Instance.GetAwardStr(resp);
            PromptManager.Instance.ShowText(str,false,null);
            ActivityDataService.Instance.SpliceActivity(ActivityConst.ActivityType.AchievementType, resp.getValue());

            // Runs only when the main-city guide instance is present, and only after a row was
            // actually removed.
            if (UserGuide.Instance.MAINCITY != null)
            {
                UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInActivity();
            }
        }
    }
}
