/*
 * Base state: Enter, Exit and Excute hooks, plus a host link and a counter.
 */
using UnityEngine;

public class FSMState : MonoBehaviour 
{
    public FSMHost HOST;
    public int FCOUNT;

    public virtual void Enter() { }
    public virtual void Exit() { }
    public virtual void Excute() { }
}
