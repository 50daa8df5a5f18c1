/*
 * Represents one hero in the selection list. It updates its icon's state and keeps the host's
 * selected list in step with it, and it reports clicks to the host through NotifySelectionChanged.
 */
using UnityEngine;

public class HFHeroSelection : MonoBehaviour
{
    public HFHeroSelections mHost;
    public HFHeroIconShow mShow;
    public long mHeroId;
    public HFHeroIconShow.State mDefaultState;

    public void SetSelected(bool bSelected)
    {
        // A hero whose default state is Dead keeps the dead mask even when selected. Deselecting
        // always returns to the default state.
        if (bSelected && mDefaultState != global::HFHeroIconShow.State.Dead)
        {
            mShow.SetState(global::HFHeroIconShow.State.Selected);
        }
        else
        {
            mShow.SetState(mDefaultState);
        }


        if (null != mHost)
        {
            // The host list gets each selection transform at most once. It is removed only if
            // present, so repeated calls with the same flag change nothing.
            if (bSelected)
            {
                if (!mHost.mHeroSelectedList.Contains(this.transform))
                {
                    mHost.mHeroSelectedList.Add(this.transform);
                }
            }
            else
            {
                if (mHost.mHeroSelectedList.Contains(this.transform))
                {
                    mHost.mHeroSelectedList.Remove(this.transform);
                }
            }
        }
    }


    void OnClick()
    {
        if (null != mHost)
        {
            mHost.NotifySelectionChanged(this);
        }
    }
}
