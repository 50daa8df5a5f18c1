/*
 * Forwards a click as index 2 (restart) to RootGroup.BtnClicked, or logs an error when RootGroup
 * is unset.
 */
using UnityEngine;

public class FightRestartBtn : MonoBehaviour {
    public FightPauseGroup RootGroup;
    void OnClick()
    {
        if (RootGroup!=null)
        {
            RootGroup.BtnClicked(2);
        }
        else
        {
            Debug.LogError("RootGroup is null!");
        }
    }
}
