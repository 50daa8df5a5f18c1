using UnityEngine;

/// <summary>
/// One row of the achievement list (UIC_23): icon, task, progress and reward texts of its
/// ActivityAchievementInfoRe. The row can be claimed while the server has listed its activity
/// number as finished (ActivityDataService, type AchievementType); mAwardSign shows that.
/// SwitchToUICType, set on the row prefab, is the screen a row that cannot be claimed leads to
/// (none when null).
/// </summary>
public class ActivityChenJiuItem : MonoBehaviour
{
    public UISprite mIcon;
    public UILabel mQuest;
    public UILabel mRate;
    public UILabel mReward;
    public GameObject mAwardSign;
    public UIC SwitchToUICType;

    [HideInInspector]
    public ActivityAchievementInfoRe Re;

    public bool CanAward
    {
        get { return ActivityDataService.Instance.FindNoInDict(ActivityConst.ActivityType.AchievementType, Re.getActivityNo()); }
    }

    public void setInfo(ActivityAchievementInfoRe re)
    {
        Re = re;
        // Named after its activity, as the grid sorts its rows by name.
        name = re.getActivityNo().ToString();
        mIcon.spriteName = re.getIconNo();
        mQuest.text = ActivityManager.Instance.ShowFormat(re.getQuestInfo(), re.getQuestList());
        mRate.text = ActivityManager.Instance.ShowFormat(re.getRateInfo(), re.getRateList());
        mReward.text = ActivityManager.Instance.ShowFormat(re.getRewardInfo(), re.getRewardList());
        mAwardSign.SetActive(CanAward);
    }
}
