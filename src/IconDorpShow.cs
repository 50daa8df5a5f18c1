/*
 * Plays a five-step drop-in on the parent transform. Each step shifts the parent's local Y by the
 * next Offset_Y entry and sets the host sprite's alpha from Offset_Alpha. After the last step the
 * component destroys itself.
 */
using UnityEngine;

public class IconDorpShow : MonoBehaviour 
{
	private UISprite		Host;
	private int				Count = 0;
	private int				MaxCount = 5;
	private float 			Duration = 0f;
	private float[]			Offset_Y = { 80f, -28.3f, -28.3f, -28.4f, 5f };
	private float[]			Offset_Alpha = { 0f, 0.3f, 0.6f, 0.9f, 1f };
	
	public void Init(UISprite host, float duration, int delayFrame)
	{
		this.Host		= host;
		this.Host.alpha	= this.Offset_Alpha[0];
		this.Duration	= duration;
		
		// The first step waits Duration * 3 * delayFrame seconds of scaled time. Example: duration
		// 0.1 and delayFrame 2 give 0.6 s, and later steps follow 0.15 s apart.
		base.Invoke("CheckEveryFrame", this.Duration * 3f * delayFrame);
	}
	
	private void CheckEveryFrame()
	{
		// The five Y offsets sum to zero (80 - 28.3 - 28.3 - 28.4 + 5), so the parent settles back
		// where it started.
		this.transform.parent.localPosition += new Vector3(0f, this.Offset_Y[this.Count], 0f);
		this.Host.alpha = this.Offset_Alpha[this.Count];
		
		++this.Count;
		if (this.Count < this.MaxCount)
		{
			base.Invoke("CheckEveryFrame", this.Duration * 1.5f);
		}
		else
		{
			// Only this component is destroyed; the game object and the parent remain.
			GameObject.Destroy(this);
		}
	}
}
