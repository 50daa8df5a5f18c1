/*
 * Forwards a click as index 3 (return) to RootGroup.BtnClicked, or logs an error when RootGroup is
 * unset.
 */
using UnityEngine;

public class FightReturnBtn : MonoBehaviour {
    public FightPauseGroup RootGroup;
    void OnClick()
    {
        if (RootGroup!=null)
        {
            RootGroup.BtnClicked(3);
        }
        else
        {
            Debug.LogError("RootGroup is null!");
        }
    }
}
