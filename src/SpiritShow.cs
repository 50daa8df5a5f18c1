/*
 * SpiritShow is a display hook with empty SetSpirit overloads. SpiritShowInMainCity overrides the
 * four-argument one to draw stamina, the regen countdown, the time to full and a slider, reading
 * the regen period and totals from the SpiritSpringComponent passed in. Label text uses colour
 * tags: a six-digit hex in brackets starts a colour and [-] closes it. Pressing the object shows
 * Tips until the press ends.
 */
using UnityEngine;

public class SpiritShow : MonoBehaviour
{
    public virtual void SetSpirit(int curSpirit, int maxSpirit, int curCountDown)
    {
    }
    public virtual void SetSpirit(int curSpirit, int maxSpirit, int curCountDown, SpiritSpringComponent ssc)
    {
    }
}

public class SpiritShowInMainCity : SpiritShow
{
    public UILabel SP;
    public UILabel CD;
    public UILabel BUY;
    public UILabel TOTAL;
    public UILabel D;
    public GameObject Tishi;
    public GameObject Lab;

    public int m_CurSpirit;
    public int m_MaxSpirit;
    public int m_LeftSeconds;

    public UISlider mSpiritSlider;
    public SpiritSpringComponent ROOT;
    public GameObject Tips;

    // Use this for initialization
    public void Start()
    {
        // Asks for the buy-cost data; BUY later shows SpiritSpringState.leftTimeForShow.
        SpiritSpringState.Instance.SendQueryCostRequest();
        UIEventListener.Get(this.gameObject).onPress += ShowTipsHandler;
    }

    private void ShowTipsHandler(GameObject go, bool state)
    {
        if (state)
            Tips.gameObject.SetActive(true);
        else
            Tips.gameObject.SetActive(false);
    }

    public override void SetSpirit(int curSpirit, int maxSpirit, int curCountDown, SpiritSpringComponent ssc)
    {
        base.SetSpirit(curSpirit, maxSpirit, curCountDown);
        ROOT = ssc;

        m_CurSpirit = curSpirit;
        m_LeftSeconds = curCountDown;
        m_MaxSpirit = maxSpirit;

        // Negative values show 00 over the maximum and an empty countdown, then stop.
        if (curSpirit < 0 || curCountDown < 0)
        {
            m_CurSpirit = 0;
            SP.text = Color_1 + m_CurSpirit.ToString("D2") + "/" + m_MaxSpirit.ToString("D2") + Color_W;
            CD.text = Color_Y + Color_W;
            return;
        }

        // Splits the seconds into hours, minutes and seconds: 3725 gives 01:02:05.
        int _h = m_LeftSeconds / 3600;
        int _m = m_LeftSeconds / 60 % 60;
        int _s = m_LeftSeconds % 60;

        string _stColor = string.Empty;
        if (m_CurSpirit < m_MaxSpirit)
        {
            CD.text = Color_Y + _h.ToString("D2") + ":" + _m.ToString("D2") + ":" + _s.ToString("D2") + Color_W;
            D.text = Color_Y + LocalizationManager.Instance.GetMixLocText("4-79-6", ssc.m_SpiritPeriod / 60) + Color_W;

            // Time to full is whole periods for every point after the next one, plus the current
            // countdown. Example: max 100, current 97, period 360 and 120 left give 2*360+120 =
            // 840 s, shown as 00:14:00.
            int _total = (ssc.m_MaxSpirit - ssc.m_CurSpirit - 1) * ssc.m_SpiritPeriod + m_LeftSeconds;
            int _t_thour = _total / 3600;
            int _t_tmin = _total / 60 % 60;
            int _t_tsec = _total % 60;

            TOTAL.text = Color_Y + _t_thour.ToString("D2") + ":" + _t_tmin.ToString("D2") + ":" + _t_tsec.ToString("D2") + Color_W;

            Lab.SetActive(true);
            Tishi.SetActive(false);
            _stColor = Color_Y;
        }
        else
        {
            Lab.SetActive(false);
            Tishi.SetActive(true);
            _stColor = Color_O;
        }

        SP.text = _stColor + m_CurSpirit.ToString("D2") + Color_W + Color_Y + "/" + m_MaxSpirit.ToString("D2") + Color_W;

        BUY.text = Color_Y + SpiritSpringState.Instance.leftTimeForShow + Color_W;
        float _value = 0f;

        // A zero maximum leaves the slider empty rather than dividing by it.
        if (maxSpirit == 0)
        {
            _value = 0f;
        }
        else
        {
            _value = (float)curSpirit / (float)maxSpirit;
        }

        if (mSpiritSlider != null)
        {
            mSpiritSlider.sliderValue = _value;
        }
    }

    /// <summary>
    /// Forwards to ROOT's SimulateClick, which opens the stamina purchase flow; nothing happens
    /// while ROOT is null.
    /// </summary>
    private void OnClickAdd()
    {
        if (ROOT != null)
        {
            ROOT.SimulateClick();
        }
    }

    private void OnDestroy()
    {
        mSpiritSlider = null;
        ROOT = null;

        SP = null;
        CD = null;
        BUY = null;
        TOTAL = null;
        D = null;

        Tishi = null;
        Lab = null;

        Tips = null;
    }

    #region 碎片替换
    private const string Color_1 = "[ffffff]";
    private const string Color_Y = "[ffff00]";
    private const string Color_O = "[ff8900]";
    private const string Color_W = "[-]";
    #endregion
}
