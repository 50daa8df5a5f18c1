/*
 * Keeps the current and previous FSMState, the candidate states, a tick period and a loop flag;
 * LoopExcute forwards one tick to the current state.
 */
using UnityEngine;
using System;

public class FSMHost : MonoBehaviour 
{
	protected FSMState m_LastState;
	protected FSMState m_CurState;
	public FSMState[] m_States;
	
	protected bool m_IsLoopExcuteOn = false;
	protected float m_InnerPeriod = 1f;

    public virtual void InitFSM(float innerPeriod)
    {
        m_InnerPeriod = innerPeriod;
    }

	public virtual void StartFSM()
	{
		m_IsLoopExcuteOn = true;
	}
	public virtual void StopFSM()
	{
		m_IsLoopExcuteOn = false;
	}
	public virtual void LoopExcute()
    {
        if (m_CurState != null)
        {
            m_CurState.Excute();
        }
    }

    /// <summary>
    /// Picks the first state whose runtime type equals the given type exactly; with no match the
    /// machine is left unchanged.
    /// </summary>
    public virtual void SwitchStateTo(System.Type type)
    {
        for (int i = 0; i < m_States.Length; i++)
        {
            if (m_States[i].GetType() == type)
            {
                SwitchStateTo(m_States[i]);
                break;
            }
        }
    }
	
	public virtual void SwitchStateTo(FSMState state)
	{
		if(state == null)
		{
			return;
		}
		
		if(m_CurState != state)
		{
			// m_CurState is updated before Exit and Enter run, so a state may switch again from
			// inside its own Enter, as FRState_0 does.
			m_LastState = m_CurState;
			m_CurState = state;
			
			if(m_LastState != null)
			{
				m_LastState.Exit();
			}
			m_CurState.Enter();
		}
	}
}
