/*
 * Runs the post-fight guide on the sub-carbon screens as steps 1 to 6 held in curState, active
 * only while UserGuide.Instance.needShowInSubCarbon is true. CheckUserGuide, called from Start,
 * picks the step to show from curState. Steps 1, 4 and 5 play plots, while steps 2, 3 and 6 attach
 * a UGANotify to mRefObjects 0, 1 and 2; its click comes back through NotifyOnClick with the step
 * number as type. Only steps 1 and 5 lead straight into the next step, and step 6's end turns the
 * flag off.
 */
using UnityEngine;
using System.Collections.Generic;

public class UG_SubCarbon : UGNotifyRoot
{
    // 自己的设定
    public GameObject HighlightArrow;
    public GameObject ArrowRoot;
    // 可以由lua来设定的
    public GameObject[] mRefObjects;

    /// <summary>
    /// 0 before any step. CheckUserGuide relies on it staying at the last shown step, since the END
    /// methods of steps 2, 3 and 4 do not advance it.
    /// </summary>
    private int curState;
    private List<UGHighlight> m_HighLightObjects = new List<UGHighlight>();
    private List<UGANotify> m_UGANotifyObjects = new List<UGANotify>();

    void Awake()
    {
        UserGuide.Instance.SUBCARBON = this;
    }

    void Start()
    {
        CheckUserGuide();
    }

    void OnDestroy()
    {
        if (UserGuide.Instance != null)
        {
            UserGuide.Instance.SUBCARBON = null;
        }

        HighlightArrow = null;
        ArrowRoot = null;
        mRefObjects = null;
    }
    public override void NotifyOnClick(GameObject sender, int type)
    {
        base.NotifyOnClick(sender, type);

        // The clicked object's UGANotify is dropped from m_UGANotifyObjects before dispatch.
        UGANotify ug = sender.GetComponent<UGANotify>();
        if (ug != null)
        {
            m_UGANotifyObjects.Remove(ug);
        }

        // Arrows and highlights are cleared only when the click belongs to the current step. The
        // END method is chosen by the click's type, so a click from an earlier step still runs
        // that step's end.
        if (curState == type)
        {
            ClearAllArrows();
            UnHighlightAll();
        }

        switch (type)
        {
            case 1: S1_END(1); break;
            case 2: S2_END(1); break;
            case 3: S3_END(1); break;
            case 4: S4_END(1); break;
            case 5: S5_END(1); break;
            case 6: S6_END(1); break;
            default:
                break;
        }
    }
    /// <summary>
    /// Runs while the first fight's win asks for it (needShowInSubCarbon): the map shows step 1, the
    /// stage panel step 3, the formation step 4 and a valid team step 5.
    /// </summary>
    public void CheckUserGuide()
    {
        if (!UserGuide.Instance.needShowInSubCarbon)
        {
            return;
        }
        switch (curState)
        {
            case 0: S1_Show(); break;
            case 2: S3_Show(); break;
            case 3: S4_Show(); break;
            case 4: S5_Show(); break;
        }
    }

    private void Highlight(GameObject go, Transform parent)
    {
        go.AddComponent<UGHighlight>().DoShowAt(parent, -2f);
        transform.GetChild(0).gameObject.SetActive(true);
        m_HighLightObjects.Add(go.GetComponent<UGHighlight>());
    }
    private void UnHighlightAll()
    {
        for (int i = 0; i < m_HighLightObjects.Count; ++i)
        {
            m_HighLightObjects[i].Undo();
        }
        m_HighLightObjects.Clear();
        transform.GetChild(0).gameObject.SetActive(false);
    }

    private void AddListener(GameObject go, Vector3 pos, Vector3 ang, Vector3 scale, float delaySec)
    {
        go.AddComponent<UGNotify>().Root = this;
        go.GetComponent<UGNotify>().type = curState;

        GameObject arrow = Instantiate(HighlightArrow) as GameObject;
        arrow.transform.parent = ArrowRoot.transform;
        arrow.transform.localPosition = pos;
        arrow.transform.localEulerAngles = ang;
        arrow.transform.localScale = scale;
        arrow.AddComponent<DelayActive>().SetDelay(delaySec);
    }
    private void ClearAllArrows()
    {
        BramedexTools.ClearAllChildBut(ArrowRoot.transform, "XXX", Destroy);
    }


    private void S1_Show()
    {
        curState = 1;
        PlotManager.Instance.RequirePlot(61011, S1_END, true);
    }
    private void S1_END(int id)
     {
         S2_Show();
    }

    private void S2_Show()
    {
        
        curState = 2;
       //1 按钮
        UGANotify ug01 = mRefObjects[0].GetComponent<UGANotify>();
        // An existing UGANotify is reused, so showing the step again does not stack components.
        // Init receives the offset (0, -100, -10) and a 0.02 second delay.
        if (ug01 == null)
        {
            ug01 = mRefObjects[0].AddComponent<UGANotify>();
        }
        ug01.Init(this, curState, HighlightArrow, mRefObjects[0].transform, new Vector3(0, -100, -10), new Vector3(0, 0, 0), Vector3.one * 1.0f, 0.02f);

    }
    /// <summary>
    /// Nothing happens on the click; step 3 appears only when CheckUserGuide runs again with
    /// curState 2.
    /// </summary>
    private void S2_END(int id)
    {
    }

    private void S3_Show()
    {
        curState = 3;
        UGANotify ug02 = mRefObjects[1].GetComponent<UGANotify>();
        if (ug02 == null)
        {
            ug02 = mRefObjects[1].AddComponent<UGANotify>();
        }
        ug02.Init(this, curState, HighlightArrow, mRefObjects[1].transform, new Vector3(0, -100, -10), new Vector3(0, 0, 0), Vector3.one * 1.0f, 0.02f);

    }
    private void S3_END(int id)
    {
    }

    private void S4_Show()
    {
        curState = 4;
        PlotManager.Instance.RequirePlot(61021, S4_END, true);
    }
    /// <summary>
    /// The plot's end does not advance; CheckUserGuide with curState 4 starts step 5.
    /// </summary>
    private void S4_END(int id)
    {
    }

    private void S5_Show()
    {
        curState = 5;
        PlotManager.Instance.RequirePlot(61031, S5_END, true);

    }
    private void S5_END(int id)
    {
        S6_Show();
    }

    private void S6_Show()
    {
        curState = 6;
        UGANotify ug06 = mRefObjects[2].GetComponent<UGANotify>();
        if (ug06 == null)
        {
            ug06 = mRefObjects[2].AddComponent<UGANotify>();
        }
        ug06.Init(this, curState, HighlightArrow, mRefObjects[2].transform, new Vector3(0, -100, -10), new Vector3(0, 0, 0), Vector3.one * 1.0f, 0.02f);
    }
    private void S6_END(int id)
    {
        // Ends the guide in this scene, so later CheckUserGuide calls return at once.
        UserGuide.Instance.needShowInSubCarbon = false;
    }
}
