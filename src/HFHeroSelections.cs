/*
 * Builds the hero picker list from the client's hero roster and keeps each entry's selected look
 * in step with the formation. InitHeroSelections clears old entries, clones the template once per
 * roster hero into the grid, and records each clone's HFHeroSelection in mSelections.
 * NotifySelectionChanged, reached directly or through SimClickSelectionWithHeroId, asks the host
 * formation whether the hero is now in the formation, and the entry shows that answer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HFHeroSelections : MonoBehaviour
{
    public HeroFormation mHost;
    private ClientData clientData;
    /// <summary>
    /// Fetched from the client on first read and cached, so later reads return the same object.
    /// </summary>
    public ClientData mClientData
    {
        get
        {
            if (clientData == null)
            {
                clientData = Client.Instance().Data;
            }
            return clientData;
        }
    }

    public GameObject mSelectionObject;
    public UIGrid mSelectionGrid;
    public List<Transform> mHeroSelectedList;
    public List<HFHeroSelection> mSelections;
    public void InitHeroSelections(List<long> selectedHeroIds, bool showHpMpBars)
    {
        if (mSelectionObject == null)
        {
            return;
        }
 
        ClearAllSelections();
 
        mHeroSelectedList = new List<Transform>();
 
        List<QueryHeroInfoRe> cach = mClientData.HeroInfoList;
 
        for (int i = 0; i < cach.Count; i++)
        {
            QueryHeroInfoRe qhir = cach[i];
 
            bool selected = selectedHeroIds.Contains(qhir.getHeroId());
 
 
            GameObject go = (GameObject)Instantiate(mSelectionObject);
            go.transform.parent = mSelectionGrid.transform;
            go.transform.localPosition = new Vector3(0.0f, 0.0f, -1);
            go.transform.localScale = Vector3.one;
            // Names are the zero-padded index plus the hero id. For example, index 7 and id 1001
            // give "007_1001", so the sorted grid keeps roster order.
            go.name = i.ToString("D3") + "_" + qhir.getHeroId();
            go.SetActive(true);
 
            //头像初始化
            HFHeroIconShow showIcon = go.GetComponent<HFHeroIconShow>();
            if (showIcon != null)
            {
                showIcon.InitHero(qhir, showHpMpBars);
                showIcon.SetState(HFHeroIconShow.State.Normal);
            }
 
            //选择控件的数据初始化
 
            HFHeroSelection selection = go.GetComponent<HFHeroSelection>();
            if (selection != null)
            {
                selection.mHost = this;
                selection.mHeroId = qhir.getHeroId();
                
                // The dead look is used only when bars are shown and the hero's hp is zero or
                // less; otherwise the entry starts Normal.
                if (showHpMpBars)
                {
                    if (qhir.getHp() <= 0)
                    {
                        selection.mDefaultState = HFHeroIconShow.State.Dead;
                    }
                    else
                    {
                        selection.mDefaultState = HFHeroIconShow.State.Normal;
                    }
                }
                else
                {
                    selection.mDefaultState = HFHeroIconShow.State.Normal;
                }
                
                selection.SetSelected(selected);
                // mSelections is cleared by ClearAllSelections but never created in this class, so
                // it must already exist.
                mSelections.Add(selection);
            }
        }
 
        // Sorting by name and then repositioning lays the new children out in roster order.
        mSelectionGrid.sorted = true;
        mSelectionGrid.Reposition();
 
        ReCalcaulateBounds();
    }
 
    private void ReCalcaulateBounds()
    {
        if (mSelectionGrid != null)
        {
            // Assumes the grid's parent carries a UIDraggablePanel; ResetPosition snaps the scroll
            // view back after the content changed.
            UIDraggablePanel p = mSelectionGrid.transform.parent.GetComponent<UIDraggablePanel>();
 
            p.ResetPosition();
            Bounds b = p.bounds;
        }
    }
 
    public void NotifySelectionChanged(HFHeroSelection selection)
    {
        if (mHost != null)
        {
            // The formation area makes the decision; the entry only mirrors the membership it
            // returns.
            bool inFormation = mHost.mFormationInfo.HandleHeroSelectedInSelectionsArea(selection.mHeroId);
            selection.SetSelected(inFormation);
        }
    }
 
    /// <summary>
    /// Acts as a click on the first entry whose hero id matches; an unknown id does nothing.
    /// </summary>
    public void SimClickSelectionWithHeroId(long heroId)
    {
        HFHeroSelection theGo = null;
        for (int i = 0; i < mSelections.Count; i++)
        {
            if (mSelections[i] != null
               && mSelections[i].mHeroId == heroId)
            {
                theGo = mSelections[i];
                break;
            }
        }
 
        if (theGo != null)
        {
            NotifySelectionChanged(theGo);
        }
    }
 
    public void ClearAllSelections()
    {
        if (mHeroSelectedList != null)
        {
            mHeroSelectedList.Clear();
        }
 
        if (mSelections != null)
        {
            mSelections.Clear();
        }
 
        // Every grid child except the one named "XXOO" is destroyed. Object.Destroy takes effect
        // at the end of the frame, so the old children are detached from the grid until then.
        BramedexTools.ClearAllChildBut(mSelectionGrid.transform, "XXOO", new BramedexTools.DestroyDelgate(UnityEngine.Object.Destroy));
        Transform gridTrans = mSelectionGrid.transform;
        for (int i = gridTrans.childCount - 1; i >= 0; i--)
        {
            Transform child = gridTrans.GetChild(i);
            if (child.name != "XXOO")
            {
                child.parent = null;
            }
        }
    }
 
}
