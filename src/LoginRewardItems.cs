/*
 * Lays out the login reward slots from a server response and keeps the current day and claim flag
 * that each LoginRewardItemShow reads for its flash and click. RewardType names the item type
 * codes that the slots switch on.
 */
using UnityEngine;

public class LoginRewardItems : MonoBehaviour {
    public enum RewardType
    {
        Unknown = 0,
        Hero = 1,
        HeroPatch = 2,
        Monster = 3,
        Stuff = 4,
        Equip = 5,
        Props = 6,
        Carbon = 7,
        Empty8 = 8,
        Empty9 = 9,
        Empty10 = 10,
        Coin = 11,
        Gold = 12,
        Chicken = 13,
        FriendPoint = 14,
        RoleExp = 15,
        DragonPoint = 16,
        VIP = 17
    }
    public LoginRewardItemShow[] mItemShow;
    public UIC_21_AcivityLogin mHost;
    public int mCurDay;
    public bool mCanAward;

    /// <summary>
    /// Slot i gets award entry i. Earlier days are masked and later days are not. The current day
    /// is masked only when the can-award value is 0. Example: day 3 and claimable masks days 1 and
    /// 2 only. Slots past the award count get null data and hide.
    /// </summary>
    public void Init(UIC_21_AcivityLogin host, QueryActivityLoginInfoResp resp)
    {
        mHost = host;
        mCurDay = resp.getCurrentDay();
        mCanAward = resp.getCanAward() == 1;
        int itemCount = resp.getAwardInfoCount();

        for (int i = 0; i < mItemShow.Length; i++)
        {
            bool script = false;
            if (i < itemCount)
            {
                ActivityLoginInfoRe itemData = resp.getAwardInfo()[i] as ActivityLoginInfoRe;
                if (itemData.getDay() < resp.getCurrentDay())
                {
                    script = true;
                }
                else if (itemData.getDay() > resp.getCurrentDay())
                {
                    script = false;
                }
                else
                {
                    if (resp.getCanAward() == 0)
                    {
                        script = true;
                    }
                    else
                    {
                        script = false;
                    }
                }
                mItemShow[i].InitItem(this, itemData, script);
            }
            else
            {
                mItemShow[i].InitItem(this, null, script);
            }
        }
    }

    /// <summary>
    /// Indexes by mCurDay - 1, so it relies on slot i holding day i + 1 and on mCurDay being at
    /// least 1; the length check only guards the upper bound.
    /// </summary>
    public void SetCurDayGetted()
    {
        mCanAward = false;
        if (mItemShow.Length >= mCurDay && mItemShow[mCurDay - 1] != null)
        {
            mItemShow[mCurDay - 1].SetMarskVisible(true);
            mItemShow[mCurDay - 1].SetFlashVisible(false);
        }
    }
}
