using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of a scene's data-driven tutorial (scene curSceneId of UserGuide.xml and
/// UserGuideTrigger.xml). CheckTriggerState enters the first state of a checkpoint that is not done
/// yet and whose check items all hold, unless a state is running. Entering runs the state's start
/// operations; the state ends by a click on its arrow, by StateEnd (e.g. a level-up trigger) or by
/// ExitCurGuide. Ending clears the arrows and highlights, marks the state number done as a
/// UserGuide step, then runs the end operations.
/// Check items (CheckType: CheckValue): 1 step done, 2 step not done, 3 role level at least,
/// 4 the first hero still to be shown (1) or not (0).
/// Operations (Type: JSON Parameters): 1 arrow on a target, whose click ends the state
/// ({"Id":n} | {"Get":"op,..."}, optional "X","Y" arrow offset, "Delay" seconds); 2 highlight a
/// target; 3 plot {"Plot":no}, with "End":1 the plot's end ends the state; 4 scene method
/// {"Custom":"op,..."}; 5 mark a step done {"Step":n}.
/// </summary>
public class UG_Base : UGNotifyRoot
{
    protected int curSceneId;
    public GameObject[] m_CustomGameObjects;
    /// <summary>Arrow prefab of operation 1.</summary>
    public GameObject HighlightArrow;

    private UGStateOperationData mCurState;
    private List<UGANotify> mArrows = new List<UGANotify>();
    private List<UGHighlight> mHighlights = new List<UGHighlight>();

    public void CheckTriggerState(UGCheckPointsData checkPoint)
    {
        if (mCurState != null)
        {
            return;
        }
        foreach (UGEnterStateData state in checkPoint.stateList)
        {
            if (UserGuide.Instance.NeedShowOut((UserGuide.STEP)state.state) && state.checkList.TrueForAll(Check))
            {
                mCurState = XMLManager.Instance.UserGuideXmlClass.GetItemData(curSceneId, state.state);
                if (mCurState != null)
                {
                    RunOperations(mCurState.mStartOps);
                    return;
                }
            }
        }
    }

    private bool Check(UGCheckItemData item)
    {
        switch (item.checkType)
        {
            case 1: return !UserGuide.Instance.NeedShowOut((UserGuide.STEP)item.checkValue);
            case 2: return UserGuide.Instance.NeedShowOut((UserGuide.STEP)item.checkValue);
            case 3: return RoleDataService.Instance.M_RoleData.m_Level >= item.checkValue;
            case 4: return UserGuide.Instance.needShowFirstHero == (item.checkValue == 1);
            default: return false;
        }
    }

    private void RunOperations(List<UGOperationData> ops)
    {
        if (ops == null)
        {
            return;
        }
        foreach (UGOperationData op in ops)
        {
            Hashtable p = MiniJSON.jsonDecode(op.parameters) as Hashtable ?? new Hashtable();
            // Ops 1 and 2 skip a target that is not there (a custom id without an object, a hero
            // not in the list).
            GameObject target = op.type == 1 || op.type == 2 ? GetTarget(p) : null;
            switch (op.type)
            {
                case 1:
                    if (target != null)
                    {
                        UGANotify arrow = target.GetComponent<UGANotify>();
                        if (arrow == null)
                        {
                            arrow = target.AddComponent<UGANotify>();
                        }
                        Vector3 pos = new Vector3(Number(p, "X", 0f), Number(p, "Y", -100f), -10f);
                        arrow.Init(this, mCurState.no, HighlightArrow, target.transform, pos, Vector3.zero, Vector3.one, Number(p, "Delay", 0.02f));
                        mArrows.Add(arrow);
                    }
                    break;
                case 2:
                    if (target != null)
                    {
                        UGHighlight highlight = target.AddComponent<UGHighlight>();
                        highlight.DoShowAt(transform, -2f);
                        mHighlights.Add(highlight);
                    }
                    break;
                case 3:
                    EndPlot endPlot = null;
                    if (Number(p, "End", 0f) == 1f)
                    {
                        endPlot = PlotEnd;
                    }
                    PlotManager.Instance.RequirePlot((int)Number(p, "Plot", 0f), endPlot, true);
                    break;
                case 4:
                    CallCustomMethodWithParameter((string)p["Custom"]);
                    break;
                case 5:
                    UserGuide.Instance.MarkAndUpdateStep((UserGuide.STEP)(int)Number(p, "Step", 0f));
                    break;
            }
        }
    }

    private static float Number(Hashtable p, string key, float missing)
    {
        return p.ContainsKey(key) ? Convert.ToSingle(p[key]) : missing;
    }

    private GameObject GetTarget(Hashtable p)
    {
        if (p.ContainsKey("Id"))
        {
            return GetCustomGameObjectById(Convert.ToInt32(p["Id"]));
        }
        return CommonOp_GetGameObjectWithParameter((string)p["Get"]);
    }

    private void PlotEnd(int plotNo)
    {
        if (this != null)
        {
            StateEnd();
        }
    }

    /// <summary>
    /// A click on the current state's arrow ends the state.
    /// </summary>
    public override void NotifyOnClick(GameObject sender, int type)
    {
        base.NotifyOnClick(sender, type);
        mArrows.Remove(sender.GetComponent<UGANotify>());
        if (mCurState != null && mCurState.no == type)
        {
            StateEnd();
        }
    }

    /// <summary>
    /// Ends the running state, if any.
    /// </summary>
    protected void StateEnd()
    {
        UGStateOperationData state = mCurState;
        if (state == null)
        {
            return;
        }
        mCurState = null;
        ClearOverlay();
        UserGuide.Instance.MarkAndUpdateStep((UserGuide.STEP)state.no);
        RunOperations(state.mEndOps);
    }

    /// <summary>
    /// The player left the screen of the running tutorial state: the state is over.
    /// </summary>
    public void ExitCurGuide()
    {
        StateEnd();
    }

    private void ClearOverlay()
    {
        foreach (UGANotify arrow in mArrows)
        {
            if (arrow != null)
            {
                arrow.ClearAll();
            }
        }
        mArrows.Clear();
        foreach (UGHighlight highlight in mHighlights)
        {
            if (highlight != null)
            {
                highlight.Undo();
            }
        }
        mHighlights.Clear();
    }

    /// <summary>
    /// Operation 4: a scene's own method, "op,arguments".
    /// </summary>
    protected virtual void CallCustomMethodWithParameter(string strParameter)
    {
    }

    /// <summary>
    /// A target by its index in m_CustomGameObjects.
    /// </summary>
    protected virtual GameObject GetCustomGameObjectById(int customId)
    {
        return m_CustomGameObjects[customId];
    }

    /// <summary>
    /// A target found by "op,arguments"; the scene tutorial knows the ops, the base none.
    /// </summary>
    protected virtual GameObject CommonOp_GetGameObjectWithParameter(string strParameter)
    {
        return null;
    }

    /// <summary>
    /// Drops the running state and its overlay; called when the scene tutorial goes away.
    /// </summary>
    protected void ClearReference()
    {
        ClearOverlay();
        mCurState = null;
        m_CustomGameObjects = null;
        HighlightArrow = null;
    }
}
