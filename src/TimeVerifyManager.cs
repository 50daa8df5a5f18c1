/*
 * Registers itself with FightVerify. While checking is on, it calls FightVerify.TimeOut once per
 * second of real time, which Time.timeScale does not slow.
 */
using UnityEngine;

public class TimeVerifyManager : MonoBehaviour
{
    private float mTimeInterval = 1.0f;
	
	private float mNextCheckTime = 0.0f;
	
	public bool mInChecking = false;
	
	public FightVerify mFightVerify;
	// Use this for initialization
	void Start ()
	{
		FightVerify.Instance.mTimeManager = this;
		mFightVerify = FightVerify.Instance;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(mInChecking)
		{
			if(Time.realtimeSinceStartup > mNextCheckTime)
			{
				mNextCheckTime = Time.realtimeSinceStartup + mTimeInterval;
				TimeOut();
			}
		}
	}
	
	public void BeginTime()
	{
		// Calling again while checking is already running keeps the pending deadline instead of
		// pushing it back.
		if(!mInChecking)
		{
			mNextCheckTime = Time.realtimeSinceStartup + mTimeInterval;
			mInChecking = true;
		}
	}
	
	public void TimeCancel()
	{
		mInChecking = false;
	}
	
	void TimeOut()
	{
		mFightVerify.TimeOut();
	}
}
