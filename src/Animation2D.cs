using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Frame animation of a 2D sprite: plays the named clips (FrameVO) of an atlas on the UISprite of
/// its GameObject, the sprite of frame i of clip "name" being "name_i". At the end of each cycle it
/// dispatches "Animation_Complete" with the clip name as data; a clip with FramePlayNum N then
/// hands over to its NextFrame (or stops on its last frame) after N cycles, a clip with -1 loops.
/// </summary>
public class Animation2D : ClientEventDispatcher
{
	private Dictionary<string, FrameVO> mFrames = new Dictionary<string, FrameVO>();
	private UISprite mSprite;
	private int mFrameRate;
	/// <summary>Speed factor set by ChangeFrameRate (a slowing boss skill), 1 otherwise.</summary>
	private float mRate = 1f;
	private FrameVO mCurrent;
	private int mIndex;
	private int mCycles;
	private float mDelta;
	private bool mPlaying;

	private UISprite Sprite
	{
		get
		{
			if (mSprite == null)
			{
				mSprite = GetComponent<UISprite>();
				if (mSprite == null)
					mSprite = gameObject.AddComponent<UISprite>();
			}
			return mSprite;
		}
	}

	public UIAtlas Atlas
	{
		set { Sprite.atlas = value; }
	}

	/// <summary>The name of the clip playing (or last played).</summary>
	public string CurrentFrame
	{
		get { return mCurrent == null ? null : mCurrent.FrameName; }
	}

	public void AddFrameVO(string name, FrameVO vo)
	{
		mFrames[name] = vo;
	}

	/// <summary>frameRate: frames per second of the clips that have no rate of their own.</summary>
	public void Init(int frameRate)
	{
		mFrameRate = frameRate;
	}

	public void Play(string clip)
	{
		mCurrent = mFrames[clip];
		mIndex = 0;
		mCycles = 0;
		mDelta = 0;
		mPlaying = true;
		Sprite.spriteName = mCurrent.FrameName + "_" + mIndex;
	}

	public void Stop()
	{
		mPlaying = false;
	}

	public void ChangeFrameRate(float rate)
	{
		mRate = rate;
	}

	public void RevertFrameRate()
	{
		mRate = 1f;
	}

	void Update()
	{
		if (!mPlaying)
			return;
		float fps = (mCurrent.FrameRate > 0 ? mCurrent.FrameRate : mFrameRate) * mRate;
		if (fps <= 0)
			return;
		mDelta += Time.deltaTime;
		while (mPlaying && mDelta >= 1f / fps)
		{
			mDelta -= 1f / fps;
			if (++mIndex < mCurrent.FrameTotalNum)
			{
				Sprite.spriteName = mCurrent.FrameName + "_" + mIndex;
				continue;
			}
			// A cycle ends: the next clip is chosen before the listeners run, so one that plays
			// another clip is not overridden.
			FrameVO done = mCurrent;
			mCycles++;
			if (done.FramePlayNum > 0 && mCycles >= done.FramePlayNum)
			{
				if (string.IsNullOrEmpty(done.NextFrame))
				{
					mIndex = done.FrameTotalNum - 1;
					mPlaying = false;
				}
				else
				{
					Play(done.NextFrame);
				}
			}
			else
			{
				mIndex = 0;
				Sprite.spriteName = done.FrameName + "_" + mIndex;
			}
			ClientEventArgs e = new ClientEventArgs();
			e.data = done.FrameName;
			DispatchEvent("Animation_Complete", e);
			return;
		}
	}
}
