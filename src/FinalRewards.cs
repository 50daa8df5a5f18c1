/*
 * Drives the end-of-fight results panel as a state machine over the seven FRState components on
 * the same GameObject. ShowFinalRewards stores the fight-end response and the kill counts, then
 * starts a self-rescheduling tick every 0.02 s that runs the current state's Excute. States move
 * on by their own timers, and clicks skip ahead.
 */
using UnityEngine;
using System;

public class FinalRewards : FSMHost {

    public SendFightEndResp RESP;
    public int MonsterKillRefCount;
    public int BossKillRefCount;
    private bool EnableClick = false;

    //State Setting
    //==============================================================
    //FRState_0 : Invisible
    //FRState_1 : Fill the Text
    //FRState_2 : NumberBoard Turn
    //FRState_3 : Show 4,5,6
    //FRState_4 : Just 4,5,6
    //FRState_5 : Show 4,6
    //FRState_6 : Wait for a touch to leave


    //--UI Elements Value--
    private string Normal_Head = TaijiTools.ColorBrown;
    private string Normal_Tile = TaijiTools.ColorEnd;
    private string Normal_Red = TaijiTools.ColorRed;
    //==============================================================

    public void ShowFinalRewards(SendFightEndResp resp)
    {
        RESP = resp;
        MonsterKillRefCount = EnemyNumLogic.m_self.count_indi;
        BossKillRefCount = EnemyNumLogic.m_self._bossCount;
       
        InitFSM(0.02f);
        EnableClick = true;
    }
    //============================
    //Utility Function
    //============================
    public int AdjustRollTime(int range)
    {
        int stepsize = 1;
        if(range < 100)
        {
            stepsize = 10;
        }
        else if(range < 1000)
        {
            stepsize = 20;
        }
        else
        {
            stepsize = 30;
        }
        return stepsize;
    }

    public int AdjustRollTime(long range)
    {
        int stepsize = 1;
        if (range < 100)
        {
            stepsize = 10;
        }
        else if (range < 1000)
        {
            stepsize = 20;
        }
        else
        {
            stepsize = 30;
        }
        return stepsize;
    }
    //============================

    private void OnClick()
    {
        if(!EnableClick)
        {
            return;
        }

        Type typename = m_CurState.GetType();
        if(typename == typeof(FRState_0))
        {
            //Do nothing
        }
        else if (typename == typeof(FRState_1))
        {
            SwitchStateTo(typeof(FRState_4));
        }
        else if (typename == typeof(FRState_2))
        {
            SwitchStateTo(typeof(FRState_4));
        }
        else if (typename == typeof(FRState_3))
        {
            SwitchStateTo(typeof(FRState_4));
        }
        else if (typename == typeof(FRState_4))
        {
            SwitchStateTo(typeof(FRState_6));
        }
        else if (typename == typeof(FRState_5))
        {
            SwitchStateTo(typeof(FRState_6));
        }
        else if (typename == typeof(FRState_6))
        {
            EnemyItemManager.m_Instence.WINORLOSEGROUP.SwitchToMainCity();
        }
    }

    public override void InitFSM(float innerPeriod)
    {
        base.InitFSM(innerPeriod);
        InitStates();
        SwitchStateTo(typeof(FRState_0));
        StartFSM();
    }

    private void InitStates()
    {
        m_States = new FSMState[7];
        for (int i = 0; i < 7; i++)
        {
            // States are looked up by class name, so index i holds FRState_i; a missing component
            // leaves null in that slot.
            m_States[i] = this.gameObject.GetComponent("FRState_"+i) as FSMState;
        }
    }

    public override void StartFSM()
    {
        // The guard stops a second call from starting a second Invoke chain, which would double
        // the tick rate.
        if (!m_IsLoopExcuteOn)
        {
            base.StartFSM();
            LoopExcute();
        }
    }

    public override void StopFSM()
    { 
        base.StopFSM();
    }

    public override void LoopExcute()
    {
        base.LoopExcute();
        if (m_IsLoopExcuteOn)
        {
            // After StopFSM clears the flag, a call that is already scheduled still runs one more
            // Excute and then does not reschedule.
            Invoke("LoopExcute", m_InnerPeriod);
        }
    }
 }
