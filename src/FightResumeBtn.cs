/*
 * Forwards a click as index 1 (resume) to RootGroup.BtnClicked, or logs an error when RootGroup is
 * unset.
 */
using UnityEngine;

public class FightResumeBtn : MonoBehaviour {
    public FightPauseGroup RootGroup;
    void OnClick()
    {
        if (RootGroup!=null)
        {
            RootGroup.BtnClicked(1);
        }
        else
        {
            Debug.LogError("RootGroup is null!");
        }
    }
}
