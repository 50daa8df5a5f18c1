/*
 * Runs a timed state on a game object. EnterStateForTime sets mInState and mRandom, then schedules
 * EndState through Unity's Invoke. EndState resets mInState to -1 and calls the EndBuffState hook
 * that subclasses override.
 */
using UnityEngine;

public class Buff : MonoBehaviour
{
    protected int mInState = -1;
    public int MInState { get { return mInState; } }
    public float mDesireEndTime = 0.0f;
    protected int mRandom;
    public int MRandom { get { return mRandom; } }
    public virtual void EnterStateForTime(float lastTime, int state, int random)
    {
        if (IsInvoking("EndState"))
        {
            CancelInvoke("EndState");
        }
        mInState = state;
        mRandom = random;

        float beginTime = Time.time;
        float endTime = beginTime + lastTime;

        // EndState is moved only to an end time later than any seen before. At time 10,
        // lastTime 5 sets the end to 15.
        if(endTime > mDesireEndTime)
        {
            CancelInvoke("EndState");
            mDesireEndTime = endTime;
            Invoke("EndState", lastTime);
        }
        else
        {
            // A shorter request keeps the farthest deadline: with 15 stored, a call at time 12
            // lasting 1 second re-arms EndState 3 seconds out.
            Invoke("EndState", mDesireEndTime - beginTime);
        }
    }

    void EndState()
    {
        mInState = -1;
        EndBuffState();
    }

    protected virtual void EndBuffState()
    {

    }
}
