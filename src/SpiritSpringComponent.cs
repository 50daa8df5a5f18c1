/*
 * Tracks stamina and its regeneration countdown. A query reply sets the values, then TimePass
 * ticks once a second through Invoke: it counts down, adds a point when the countdown reaches
 * zero, and stops at the maximum. Each change goes through SetSpirit, which hands display to SHOW
 * when one is assigned and otherwise writes to MyLabel. A click, or SimulateClick, runs TryActive,
 * which asks for the buy cost and opens a confirm alert; confirming sends the buy request. The
 * cost and buy reply handlers are one-shot and remove themselves when their reply arrives.
 */
using UnityEngine;

public class SpiritSpringComponent : MonoBehaviour
{
    public UILabel MyLabel;
    public SpiritShow SHOW;

    //规定体力恢复时长，Xml中读取,单位为秒
    private int k;
   
    public int m_CurSpirit;
    public int m_MaxSpirit;
    public int m_SpiritPeriod;

    public int m_LeftSeconds;

    private bool passIsOn;
    private bool isActive;
    private int sceneCode;

    //Message Window Text
    private string[][] CodeModeData = new string[][]{
        //errCode0
            new string[]{"4-26-1", "4-26-2"},
        //errCode1
            new string[]{"4-26-1", "4-26-3"}
        };

    public string Output
    {
        set
        {
            MyLabel.text = "[ffff00]" + value + "[-]";
        }
    }

    /// <summary>
    /// With SHOW assigned, values pass through even when negative and MyLabel stays hidden. Without
    /// SHOW, negative values leave the label unchanged. Example: 125 s left shows 02:05 after the
    /// counts, or full once the maximum is reached.
    /// </summary>
    public void SetSpirit(int cur, int sec)
    {
        m_CurSpirit = cur;
        m_LeftSeconds = sec;
        if (SHOW != null)
        {
            //主线版本不会使用这个，MyLabel置false
            SHOW.SetSpirit(cur, m_MaxSpirit, m_LeftSeconds, this);
            MyLabel.gameObject.SetActive(false);
            return;
        }

        if (cur < 0 || sec < 0)
            return;

        MyLabel.gameObject.SetActive(true);
        //小于1s的计时全部忽略，计时与提示时间可能会有1s左右的误差。
        int minutes = m_LeftSeconds / 60;
        int seconds = m_LeftSeconds % 60;
        if (m_CurSpirit < m_MaxSpirit)
            Output = m_CurSpirit.ToString("D2") + "/" + m_MaxSpirit.ToString("D2") + "    " + minutes.ToString("D2") + ":" + seconds.ToString("D2");
        else
            Output = m_CurSpirit.ToString("D2") + "/" + m_MaxSpirit.ToString("D2") + "    " + "full";
    }

	// Use this for initialization
	void Start()
	{
        // The regen period in seconds is halved while activity 8 is on, using integer division:
        // 361 becomes 180.
        k = int.Parse(XMLManager.Instance.SettingsXmlClass.SettingsDict["SpilitRegainPeriod"].Value);
        if (DataServiceUpdate.mActivity8)
        {
            m_SpiritPeriod = k / 2;
        }
        else
        {
            m_SpiritPeriod = k;
        }
        MyLabel.gameObject.SetActive(false);
        SpiritSpringState.Instance.AddEventHandler("Query", SpiritSpringInfoResponse);
        QuerySpilit();
	}

    public void OnActivity8Update(bool v)
    {
        if (v)
            m_SpiritPeriod = k / 2;
        else
            m_SpiritPeriod = k;
    }

    private void QuerySpilit()
    {
        SpiritSpringState.Instance.SendQuerySpiritRequest();
    }

    private void OnDestroy()
    {
        // The cost handler is removed here too, in case a cost query is still waiting for its
        // reply.
        SpiritSpringState.Instance.RemoveEnventHandler("Query", SpiritSpringInfoResponse);
        SpiritSpringState.Instance.RemoveEnventHandler("QueryCost", QueryBuySpilitResp);
        SHOW = null;
    }

    private void SpiritSpringInfoResponse(object args)
    {
        // The countdown arrives in milliseconds and is truncated to whole seconds. passIsOn keeps
        // repeated replies from starting a second tick chain.
        QueryForceResp resp = args as QueryForceResp;
        m_MaxSpirit = resp.getUpperLimit();
        SetSpirit(resp.getForce(), (int)(resp.getCountDownTime() / 1000));
        if (!passIsOn)
        {
            passIsOn = true;
            TimePass();
        }
    }

    /// <summary>
    /// Trace with 2 s left: shows 2, then 1; on reaching 0 it adds a point, resets to
    /// m_SpiritPeriod and shows it, and the decrement at the end then applies to the new period.
    /// Reaching the maximum shows the final value and ends the chain without rescheduling.
    /// </summary>
    private void TimePass()
    {
        if (!passIsOn)
        {
            return;
        }

        if (m_LeftSeconds == 0)
        {
            if (m_CurSpirit < m_MaxSpirit)
            {
                m_CurSpirit++;
                if (m_CurSpirit == m_MaxSpirit)
                {
                    SetSpirit(m_CurSpirit, m_LeftSeconds);
                    passIsOn = false;
                    return;
                }
                m_LeftSeconds = m_SpiritPeriod;
                SetSpirit(m_CurSpirit, m_LeftSeconds);
                Invoke("TimePass", 1);
            }
            else
            {
                // At or above max (a purchase may take stamina past it) the chain stops, so that
                // the next query reply starts it again.
                SetSpirit(m_CurSpirit, m_LeftSeconds);
                passIsOn = false;
                return;
            }
        }
        else
        {
            SetSpirit(m_CurSpirit, m_LeftSeconds);
            Invoke("TimePass", 1);
        }

        m_LeftSeconds--;
    }

    //Trigger buy-spilit-action when SpiritSpringGUI icon clicked.
    private void OnClick()
    {
        TryActive(0);
    }

    //此处模拟一個OnClick事件
    public void SimulateClick()
    {
        OnClick();
    }

    ///if code is equal to 0, message window will opened in MainFarm
    ///else if equal to 1, message window will opened in Atlar
    public void TryActive(int code)
    {
        // sceneCode selects a row of CodeModeData, which has two rows, so only 0 and 1 are valid.
        if (!isActive)
        {
            isActive = true;
        }
        gameObject.SetActive(true);
        sceneCode = code;
        SpiritSpringState.Instance.AddEventHandler("QueryCost", QueryBuySpilitResp);
        SpiritSpringState.Instance.SendQueryCostRequest();
    }

    /// <summary>
    /// Removing itself first makes this handler fire once per TryActive. A zero or negative cost
    /// means nothing can be bought, so no alert opens. The content format fills {0} with the coin
    /// cost and {1} with the stamina points.
    /// </summary>
    private void QueryBuySpilitResp(object args)
    {
        SpiritSpringState.Instance.RemoveEnventHandler("QueryCost", QueryBuySpilitResp);
        QueryAddForceResp resp = args as QueryAddForceResp;
        //判断是否可领取，如果为0，则不可领取
        if (resp.getCostCoin() <= 0)
        {
            return;
        }
        if (gameObject == null)
        {
            return;
        }
        gameObject.SetActive(true);
        string alertTitle = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(CodeModeData[sceneCode][0]);
        string alertContent = "[492516]" + string.Format(LocalizationManager.Instance.GetLocText(CodeModeData[sceneCode][1]), resp.getCostCoin().ToString(), resp.getForcePoint().ToString()) + "[-]";

        AlertViewManager.Instance.ShowAlertView(alertTitle
                        , alertContent
                        , true /*是否显示ok按钮*/
                        , ConfirmClicked
                        , true    /*是否显示cancel按钮*/
                        , CancelClicked);
    }

    private void TryBuyResp(object args)
    {
        SpiritSpringState.Instance.RemoveEnventHandler("Buy", TryBuyResp);
    }

    /// <summary>
    /// The Buy handler is added just before the request and removed again in TryBuyResp.
    /// </summary>
    private void ConfirmClicked()
    {
        SpiritSpringState.Instance.AddEventHandler("Buy", TryBuyResp);
        SpiritSpringState.Instance.SendBuyRequest();
        gameObject.SetActive(false);
        this.isActive = false;
    }
    private void CancelClicked()
    {
        gameObject.SetActive(false);
        this.isActive = false;
    }
}
