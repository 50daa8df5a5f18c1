/*
 * Login-reward popup. It listens for message 42004 from Awake until OnDestroy. A host
 * DataServiceUpdate passes in the query response through SetInfo; on success this fills the reward
 * items and the history label, then shows the popup. SendGetRewardRequest sends 42003. Its reply
 * shows the award text, hides the host's reward marker, clears the host's can-award flag and marks
 * today as taken.
 */
#define Rush
using System;
using UnityEngine;
public class UIC_21_AcivityLogin : NotifyOnClickRoot
{
    private ActivityAwardResp AAResp;
    public LoginRewardItems mItems;
    public DataServiceUpdate mDataService;
    public GameObject mRuleInfoPanel;
    public UILabel mHistroyLabel;
    public LoginRewardItemInfoShow mItemInfoShow;

    /// <summary>
    /// The listener added in Awake is removed only here, so a hidden popup still handles 42004
    /// replies.
    /// </summary>
    void OnDestroy()
    {
        Client.NetMessageDispather.removeEventListener(42004,
            ServerGetLoginRewardResp);
        AAResp = null;
        mItems = null;
        mDataService = null;
        mRuleInfoPanel = null;
        mHistroyLabel = null;
        mItemInfoShow = null;
    }

    private void Awake()
    {
        Client.NetMessageDispather.addEventListener(42004,
            ServerGetLoginRewardResp);
    }

    public override void NotifyOnClick(GameObject sender)
    {
        // Checks run in this order and the first matching substring wins. base.NotifyOnClick runs
        // afterwards for every sender.
        if (sender.name.Contains("CloseBtn"))
        {
            // Only hides the popup; the object and its listener stay alive.
            this.gameObject.SetActive(false);
        }
        else if (sender.name.Contains("InfoBtn"))
        {
            if (mRuleInfoPanel != null)
            {
                mRuleInfoPanel.SetActive(true);
            }
        }
        else if (sender.name.Contains("RulesPanel"))
        {
            if (mRuleInfoPanel != null)
            {
                mRuleInfoPanel.SetActive(false);
            }
        }
        else if (sender.name.Contains("ItemInfoPanel"))
        {
            if (mItemInfoShow != null)
            {
                mItemInfoShow.gameObject.SetActive(false);
            }
        }
        base.NotifyOnClick(sender);
    }

    public void SetInfo(DataServiceUpdate host, QueryActivityLoginInfoResp resp)
    {
        mDataService = host;

        int re = resp.getResult();
        // Any result other than 1 stops here: 10008 triggers an automatic login, and other codes
        // are shown as errors. The popup is not shown in either case.
        if (re != 1)
        {
            if (re == 10008)
            {
                Client.Instance().SendAutoLoginMessage();
                return;
            }

            PromptManager.Instance.Error(re);

            return;
        }
        setActLoginInfo(resp);
    }

    private void setActLoginInfo(QueryActivityLoginInfoResp resp)
    {
        mItems.Init(this, resp);
        if (mHistroyLabel != null)
        {

            // While a reward is still claimable, today is not counted: current day 5 with
            // getCanAward 1 passes "4", and with getCanAward 0 it passes "5".
            mHistroyLabel.text = LocalizationManager.Instance.GetMixLocText("4-7-10",
                ((int)(resp.getCanAward() == 0 ? resp.getCurrentDay() : resp.getCurrentDay() - 1)).ToString());
        }

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 办法领取奖励
    /// </summary>
    public void SendGetRewardRequest()
    {
        // The connecting prompt stays up until ServerGetLoginRewardResp hides it.
        PromptManager.Instance.ShowConnectToServer();
        NetUtils.Send(42003,true);
    }

    private void ServerGetLoginRewardResp(int messageId, object args)
    {
        PromptManager.Instance.HideConnectToServer();
        ActivityAwardResp resp = (ActivityAwardResp)args;
        int re = resp.getResult();
        if (re != 1)
        {
            if (re == 10008)
            {
                Client.Instance().SendAutoLoginMessage();
                return;
            }
            PromptManager.Instance.Error(re);
            return;
        }

        // AAResp must be set before JumpOutThis, which builds the award text from it.
        AAResp = resp;

        JumpOutThis();

        if (mDataService != null && mDataService.mLoginRewardPoint != null)
        {
            mDataService.mLoginRewardPoint.SetActive(false);
        }

        mDataService.LoginRewardResp.setCanAward(0);
        // The row for today switches to its claimed look, and the label then shows the value
        // returned by the server.
        mItems.SetCurDayGetted();

        if (mHistroyLabel != null)
        {
            mHistroyLabel.text = LocalizationManager.Instance.GetMixLocText("4-7-10", resp.getValue().ToString());
        }
    }

    /// <summary>
    /// Reads AAResp, so it shows a prompt only after a successful reward reply has stored one.
    /// </summary>
    public void JumpOutThis()
    {
        string str = ActivityManager.Instance.GetAwardStr(AAResp);
        PromptManager.Instance.ShowText(str,false,null);
    }

}
