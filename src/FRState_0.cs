/*
 * First results state: hides each non-null entry of UIELEMENTS and, still inside Enter, switches
 * to FRState_1, so it is never current when a tick runs.
 */
using UnityEngine;

public class FRState_0 : FSMState
{

    //General
    public GameObject[] UIELEMENTS;

    private FinalRewards GetHost()
    {
        return HOST as FinalRewards;
    }

    public override void Enter()
    {
        base.Enter();
        InitUIElements();

        GetHost().SwitchStateTo(typeof(FRState_1));
    }

    private void InitUIElements()
    {
        for (int i = 0; i < UIELEMENTS.Length; i++)
        {
            if (UIELEMENTS[i] != null)
            {
                UIELEMENTS[i].gameObject.SetActive(false);
            }
        }
    }

}
