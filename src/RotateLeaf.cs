/*
 * Spins the object in bursts: after mStartDelay it rotates for mLifeTime seconds, rests for mDelay
 * seconds, and repeats. A non-positive life time spins forever; a non-positive delay stops after
 * the first burst.
 */
using UnityEngine;

public class RotateLeaf : MonoBehaviour {
	public float mRotateSpeed = 3.0f;
	public Vector3 target = new Vector3(0.0f, 0.0f, 1.0f);
	public float mLifeTime = 10f;
	public float mDelay = 5f;
	
	public float mStartDelay = 0.0f;
	
	private bool mCanPlay;

	// Use this for initialization
	void Start () {
		Invoke("SetCanPlay", mStartDelay);
	}
	
	void SetCanPlay()
	{
		mCanPlay = true;
		if(mLifeTime > 0.0f)
		{
			Invoke("ResetCanPlay", mLifeTime);
		}
	}
	
	void ResetCanPlay()
	{
		mCanPlay = false;
		if(mDelay > 0.0f)
		{
			Invoke("SetCanPlay", mDelay);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Turns by target times speed in degrees each frame, which is 3 degrees about z with the
		// defaults.
		if(mCanPlay)
			transform.Rotate(target * mRotateSpeed);
	}
}
