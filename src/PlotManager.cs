using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the story dialogues of Plot.xml. A plot is a list of lines (speaker and text); a click
/// shows the rest of a line that is still typing in (TextAppearSpeed characters a second), else the
/// next line, and after the last line the plot's EndPlot callback runs. A plot asked for while
/// another one plays waits its turn. Trigger ids map to plots through PlotTrigger.xml, and each plot
/// plays once per role: the played plots are the role's plot record on the server, read at the login
/// (QueryPlotInfo, 41011 → 41012) and sent as each plot starts (41013 → 41014). Made on first use, on a persistent object
/// "PlotManager" (a full-screen click catcher with the labels "Title" and "Text"), shown only while
/// a plot plays.
/// </summary>
public class PlotManager : MonoBehaviour
{
    private static PlotManager s_Instance = null;

    private UILabel mTitle;
    private UILabel mText;
    private PlotData mPlot;
    private EndPlot mEndPlot;
    private int mLine;
    private float mLineStart;
    private bool mLineDone;
    private readonly List<KeyValuePair<PlotData, EndPlot>> mWaiting = new List<KeyValuePair<PlotData, EndPlot>>();
    private string[] mPlayed = new string[0];

    public static PlotManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("PlotManager");
                DontDestroyOnLoad(go);
                go.AddComponent<BoxCollider>();
                s_Instance = go.AddComponent<PlotManager>();
                s_Instance.mTitle = AddLabel(go, "Title");
                s_Instance.mText = AddLabel(go, "Text");
                go.SetActive(false);
            }
            return s_Instance;
        }
    }

    private static UILabel AddLabel(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go.AddComponent<UILabel>();
    }

    /// <summary>
    /// Asks the server for the role's plot record; done runs once it is in.
    /// </summary>
    public void QueryPlotInfo(Action done)
    {
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_UPDATEPLOTINFO_RESP, OnPlotInfo);
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_QUERYPLOTINFO_RESP, delegate(int id, object args)
        {
            OnPlotInfo(id, args);
            done();
        });
        NetUtils.Send(ServerMessage.SERVER_QUERYPLOTINFO_REQ);
    }

    private void OnPlotInfo(int messageId, object args)
    {
        QueryPlotInfoResp resp = (QueryPlotInfoResp)args;
        if (resp.getResult() == 1)
        {
            mPlayed = (resp.getPlots() ?? string.Empty).Split(',');
        }
    }

    private bool Played(int plotNo)
    {
        return Array.IndexOf(mPlayed, plotNo.ToString()) >= 0;
    }

    /// <summary>
    /// The plot number of a trigger id, or 0 when the trigger is not in PlotTrigger.xml.
    /// </summary>
    private int PlotNoOf(int triggerId)
    {
        TriggerItem item = null;
        XMLManager.Instance.PlotTriggerXmlClass.MPlotTriggerDic.TryGetValue(triggerId, out item);
        return item == null ? 0 : item.mTriggerId;
    }

    /// <summary>
    /// True when the trigger leads to a plot that this role has not seen yet.
    /// </summary>
    public bool CanTriggerPlot(int triggerId)
    {
        int plotNo = PlotNoOf(triggerId);
        return XMLManager.Instance.PlotXmlClass.GetPlotItemFromNo(plotNo) != null && !Played(plotNo);
    }

    /// <summary>
    /// Plays the trigger's plot if this role has not seen it. Returns false when nothing plays; the
    /// callback (may be null) then never runs.
    /// </summary>
    public bool PlotTrigger(int triggerId, EndPlot endPlot)
    {
        return RequirePlot(PlotNoOf(triggerId), endPlot, false);
    }

    /// <summary>
    /// Plays plot plotNo (force: even when already seen). False when the plot is not in Plot.xml or
    /// is skipped as seen.
    /// </summary>
    public bool RequirePlot(int plotNo, EndPlot endPlot, bool force)
    {
        PlotData plot = XMLManager.Instance.PlotXmlClass.GetPlotItemFromNo(plotNo);
        if (plot == null || (!force && Played(plotNo)))
        {
            return false;
        }
        if (!Played(plotNo))
        {
            Array.Resize(ref mPlayed, mPlayed.Length + 1);
            mPlayed[mPlayed.Length - 1] = plotNo.ToString();
            UpdatePlotInfoReq req = new UpdatePlotInfoReq();
            req.setPlotNo(plotNo);
            NetUtils.Send(ServerMessage.SERVER_UPDATEPLOTINFO_REQ, req, false);
        }
        mWaiting.Add(new KeyValuePair<PlotData, EndPlot>(plot, endPlot));
        if (mPlot == null)
        {
            PlayNext();
        }
        return true;
    }

    /// <summary>
    /// Ends the plot on screen at once, running its callback; a waiting plot then starts.
    /// </summary>
    public void ForceEndPlot()
    {
        if (mPlot != null)
        {
            EndCurrent();
        }
    }

    private void PlayNext()
    {
        mPlot = mWaiting[0].Key;
        mEndPlot = mWaiting[0].Value;
        mWaiting.RemoveAt(0);
        gameObject.SetActive(true);
        ShowLine(0);
    }

    private void ShowLine(int line)
    {
        mLine = line;
        PlotItem item = mPlot.mPlotItemList[line];
        // A line without a title id is the player's own: it shows the role's name.
        mTitle.text = string.IsNullOrEmpty(item.mTitleId) ? item.mTitleString : LocalizationManager.Instance.GetLocText(item.mTitleId);
        item.mTextString = LocalizationManager.Instance.GetLocText(item.mTextId);
        mLineStart = Time.realtimeSinceStartup;
        mLineDone = false;
        Update();
    }

    private int ShownChars()
    {
        float speed = XMLManager.Instance.PlotXmlClass.MTextSpeed;
        int all = mPlot.mPlotItemList[mLine].mTextString.Length;
        return speed > 0 && !mLineDone ? Mathf.Min(all, (int)((Time.realtimeSinceStartup - mLineStart) * speed)) : all;
    }

    void Update()
    {
        if (mPlot != null && mLine < mPlot.mPlotItemList.Count)
        {
            mText.text = mPlot.mPlotItemList[mLine].mTextString.Substring(0, ShownChars());
        }
    }

    void OnClick()
    {
        if (mPlot == null)
        {
            return;
        }
        if (ShownChars() < mPlot.mPlotItemList[mLine].mTextString.Length)
        {
            // The first click shows the whole line.
            mLineDone = true;
            Update();
        }
        else if (mLine + 1 < mPlot.mPlotItemList.Count)
        {
            ShowLine(mLine + 1);
        }
        else
        {
            EndCurrent();
        }
    }

    private void EndCurrent()
    {
        int plotNo = mPlot.mPlotNo;
        EndPlot endPlot = mEndPlot;
        mPlot = null;
        mEndPlot = null;
        mTitle.text = mText.text = string.Empty;
        gameObject.SetActive(false);
        if (endPlot != null)
        {
            endPlot(plotNo);
        }
        if (mPlot == null && mWaiting.Count > 0)
        {
            PlayNext();
        }
    }
}
