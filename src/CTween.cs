/*
 * Frame-counted tween for an object's local position, its UISprite alpha and its local scale,
 * reporting completion through the ClientEventDispatcher base. MoveTo, AlphaTo and ScaleTo each
 * store a per-frame step and raise the shared duration to the longest one set so far. StartTween
 * then lets Update add those steps once per frame. When the frame count passes the duration, each
 * active channel snaps to its target and all flags and durations reset. Event_CTweenComplete then
 * fires with the param from the most recent setup call.
 */
using UnityEngine;

public class CTween : ClientEventDispatcher 
{
    public const string Event_CTweenComplete = "Event_CTweenComplete";

	private object mParam;
	private Vector3 mTargetPos;
	private float mTargetAlpha;
	private Vector3 mTargetScale;
        
    private float mLerpX;
    private float mLerpY;
    private float mLerpZ;

	private float mLerpAlpha;

	private float mLerpScaleX;
	private float mLerpScaleY;
	private float mLerpScaleZ;

	/// <summary>
	/// Per-channel durations. mDurationFrame is their maximum and the divisor for every step.
	/// </summary>
	private int mMoveDurationFrame;
	private int mAlphaDurationFrame;
	private int mScaleDurationFrame;
	private int mDurationFrame;

	private bool mMove;
	private bool mAlpha;
	private bool mScale;

	private bool mStart;
	private int mIndex;

	private UISprite sp;

    private float r;
    private float g;
    private float b;

	void Start () {
		
	}

	/// <summary>
	/// 移动的Tween  缓动到targetPos位置，durationFrame运动时间所占帧数
	/// </summary>
	/// <param name="targetPos"></param>
	/// <param name="durationFrame"></param>
	public void MoveTo(Vector3 targetPos, int durationFrame, object param)
	{
		this.mParam = param;
		this.mTargetPos = targetPos;
		this.mMoveDurationFrame = durationFrame;
		this.mDurationFrame = Mathf.Max(this.mMoveDurationFrame, this.mAlphaDurationFrame, this.mScaleDurationFrame);
        // The step divides by the longest duration set so far, not this move's own. Order of setup
        // calls matters, because a step computed earlier is not recomputed when a later call sets
        // a longer duration. Example: moving x from 0 to 100 over 20 frames steps 5 per frame.
        mLerpX = (this.mTargetPos.x - this.transform.localPosition.x) / mDurationFrame;
        mLerpY = (this.mTargetPos.y - this.transform.localPosition.y) / mDurationFrame;
        mLerpZ = (this.mTargetPos.z - this.transform.localPosition.z) / mDurationFrame;
                
		this.mMove = true;
	}

	/// <summary>
	/// 透明度Tween 缓动到targetAlpha，durationFrame运动时间所占帧数
	/// </summary>
	/// <param name="targetAlpha">Target alpha.</param>
	/// <param name="durationFrame">Duration frame.</param>
	public void AlphaTo(float startAlpha, float targetAlpha, int durationFrame, object param)
	{
		this.mParam = param;
		this.mTargetAlpha = targetAlpha;
		this.mAlphaDurationFrame = durationFrame;
		this.mDurationFrame = Mathf.Max(this.mMoveDurationFrame, this.mAlphaDurationFrame, this.mScaleDurationFrame);
		// The step is measured from startAlpha, but the sprite's alpha is not set to it, so the
		// fade begins from whatever alpha the sprite already has.
		this.mLerpAlpha = (targetAlpha - startAlpha) / mDurationFrame;
		this.mAlpha = true;

		sp = this.gameObject.GetComponent<UISprite>();
	}

	/// <summary>
	/// 缩放Tween  从小到大,durationFrame所占帧数
	/// </summary>
	/// <param name="targetScale">Target scale.</param>
	/// <param name="durationFrame">Duration frame.</param>
	public void ScaleTo(Vector3 startScale, Vector3 targetScale, int durationFrame, object param)
	{
		this.mParam = param;
		this.mTargetScale = targetScale;
		this.mScaleDurationFrame = durationFrame;
		this.mDurationFrame = Mathf.Max(this.mMoveDurationFrame, this.mAlphaDurationFrame, this.mScaleDurationFrame);
		this.mLerpScaleX = (this.mTargetScale.x - startScale.x) / mDurationFrame;
		this.mLerpScaleY = (this.mTargetScale.y - startScale.y) / mDurationFrame;
		this.mLerpScaleZ = (this.mTargetScale.z - startScale.z) / mDurationFrame;
		this.mScale = true;

		// Unlike alpha, scale is reset to startScale here, so the steps add up from the given
		// start.
		this.transform.localScale = startScale;
	}

	public void StartTween()
	{
		this.mStart = true;
		this.mIndex = 0;
	}
    	
	void Update () {
		if(!this.mStart)
			return;
		this.mIndex++;

        if (this.mMove)
        {
            float x = this.gameObject.transform.localPosition.x + this.mLerpX;
            float y = this.gameObject.transform.localPosition.y + this.mLerpY;
            float z = this.gameObject.transform.localPosition.z + this.mLerpZ;
            this.transform.localPosition = new Vector3(x, y, z);
        }

		if(this.mAlpha && this.sp != null)
		{

			float a = this.sp.color.a;
            r = sp.color.r;
            g = sp.color.g;
            b = sp.color.b;
			sp.color = new Color(r, g, b, a + this.mLerpAlpha);

		}

		if(this.mScale)
		{
			float x = this.gameObject.transform.localScale.x + this.mLerpScaleX;
			float y = this.gameObject.transform.localScale.y + this.mLerpScaleY;
			float z = this.gameObject.transform.localScale.z + this.mLerpScaleZ;
			this.transform.localScale = new Vector3(x, y, z);
		}
        
		// With 20 frames, steps land on frames 1 to 20 and reach the target. On frame 21 one more
		// step is applied, and then the value snaps back to the target.
		if(this.mIndex > this.mDurationFrame)
		{
			if(this.mMove)
			{
				this.gameObject.transform.localPosition = this.mTargetPos;
			}
			if(this.mAlpha && this.sp != null)
			{
				r = sp.color.r;
				g = sp.color.g;
				b = sp.color.b;
				sp.color = new Color(r, g, b, this.mTargetAlpha);
			}
			if(this.mScale)
			{
				this.transform.localScale = this.mTargetScale;
			}
                        
			this.mStart = false;
            this.mIndex = 0;
            this.mMove = false;
            this.mAlpha = false;
            this.mScale = false;
            this.mMoveDurationFrame = 0;
            this.mAlphaDurationFrame = 0;
            this.mScaleDurationFrame = 0;
            this.mDurationFrame = 0;
            

            // State is reset before dispatch, so a listener can set up and start a new tween from
            // its handler.
            ClientEventArgs ea = new ClientEventArgs();
            ea.data = this.mParam;
			    
            this.DispatchEvent(Event_CTweenComplete, ea);
        }
	}

}
