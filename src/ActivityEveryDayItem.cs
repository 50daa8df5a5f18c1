using UnityEngine;

/// <summary>
/// One row of the everyday activity list (UIC_22): icon, title, task, progress and reward texts of
/// its ActivityEverydayInfoRe. The row can be claimed ("CanAwardBtn") while the server has listed
/// its activity number as finished (ActivityDataService, type EveryDayType); otherwise "GoToBtn"
/// leads to the screen of its activityType.
/// </summary>
public class ActivityEveryDayItem : MonoBehaviour
{
    public UISprite mIcon;
    public UILabel mTitle;
    public UILabel mQuest;
    public UILabel mRate;
    public UILabel mReward;
    public GameObject CanAwardBtn;
    public GameObject GoToBtn;

    [HideInInspector]
    public ActivityEverydayInfoRe Re;
    [HideInInspector]
    public int activityType;

    public bool CanAward
    {
        get { return ActivityDataService.Instance.FindNoInDict(ActivityConst.ActivityType.EveryDayType, Re.getActivityNo()); }
    }

    public void setInfo(ActivityEverydayInfoRe re)
    {
        Re = re;
        // Named after its activity, as the grid sorts its rows by name.
        name = re.getActivityNo().ToString();
        activityType = re.getActivityType();
        mIcon.spriteName = re.getIconNo();
        mTitle.text = LocalizationManager.Instance.GetLocText(re.getTitleInfo());
        mQuest.text = ActivityManager.Instance.ShowFormat(re.getQuestInfo(), re.getQuestList());
        mRate.text = ActivityManager.Instance.ShowFormat(re.getRateInfo(), re.getRateList());
        mReward.text = ActivityManager.Instance.ShowFormat(re.getRewardInfo(), re.getRewardList());
        bool canAward = CanAward;
        CanAwardBtn.SetActive(canAward);
        GoToBtn.SetActive(!canAward);
    }
}
