/*
 * Animates three sprites as a frame-stepped defeat effect driven by a table of StepData ranges.
 * OnEnable resets the counter and runs frame 0 at once. HandlePerFrame applies every step whose
 * range covers the current frame, then reschedules itself with Invoke until frameCount reaches
 * EndCount. OnDisable clears clockOn, so a pending call does not reschedule itself. The outer
 * index of Data picks the UISprites entry, so the two arrays must be the same length.
 */
using UnityEngine;

public class LoserShow : MonoBehaviour 
{
	public FightWinOrLoseGroup		RootGroup;
	
	private int						frameCount = 0;
	private bool					clockOn = false;
	
	public UISprite[]				UISprites = new UISprite[3];
	
	/// <summary>
	/// StepData takes size, then position, scale, Euler and alpha totals. HandleInPerFrame here
	/// applies scale, Euler, alpha and sprite name but not position. Of row 0's Z values, only the
	/// Euler ones change anything: +2 on frame 9, -29/3 (about -9.67) on each of frames 10 to 12,
	/// and +5 on frame 14, for a net of -22 degrees.
	/// </summary>
	private	StepData[][]			Data
		= new StepData[][]{
		new StepData[]{
			new StepData(0, 1,
				Vector3.one,
					new Vector3(0f,0f,505f),
					Vector3.zero,
					Vector3.zero,
					0f,
					string.Empty),
			new StepData(1, 6,
				Vector3.one,
					new Vector3(0f,0f,-505f),
					Vector3.zero,
					Vector3.zero,
					0f,
					string.Empty),
			new StepData(6, 7,
				Vector3.one,
					new Vector3(0,0,5f),
					Vector3.zero,
					Vector3.zero,
					0f,
					string.Empty),
			new StepData(7, 8,
				Vector3.one,
					new Vector3(0f,0,14f),
					Vector3.zero,
					Vector3.zero,
					0f,
					string.Empty),
			
			new StepData(9, 10,
				Vector3.one,
					new Vector3(0f,0,2f),
					Vector3.zero,
					new Vector3(0f,0,2f),
					0f,
					string.Empty),
			new StepData(10, 13,
				Vector3.one,
					new Vector3(0f,0,-16f),
					Vector3.zero,
					new Vector3(0f,0,-29f),
					0f,
					string.Empty),
			new StepData(14, 15,
				Vector3.one,
					Vector3.zero,
					Vector3.zero,
					new Vector3(0,0,5f),
					0f,
					string.Empty),
		},
		new StepData[]{
			new StepData(0, 1,
				Vector3.one,
					new Vector3(0f,0f,505f),
					Vector3.zero,
					Vector3.zero,
					0f,
					string.Empty),
			new StepData(1, 6,
				Vector3.one,
					new Vector3(0f,0f,-505f),
					Vector3.zero,
					Vector3.zero,
					0f,
					string.Empty),
			new StepData(6, 7,
				Vector3.one,
					new Vector3(0f,0f,5f),
					Vector3.zero,
					Vector3.zero,
					0f,
					string.Empty),
		},
		new StepData[]{
			new StepData(0, 1,
				Vector3.one,
					new Vector3(0f,0f,505f),
					Vector3.zero,
					Vector3.zero,
					0f,
					string.Empty),
			new StepData(1, 6,
				Vector3.one,
					new Vector3(0f,0f,-505f),
					Vector3.zero,
					Vector3.zero,
					0f,
					string.Empty),
			new StepData(6, 7,
				Vector3.one,
					new Vector3(0f,0f,5f),
					Vector3.zero,
					Vector3.zero,
					0f,
					string.Empty),
		}
	};
	
	/// <summary>
	/// Frames 0 to 15 are applied. The call that sees 16 stops the chain without changing anything.
	/// </summary>
	private int						EndCount = 16;
	
	void OnEnable()
	{
		this.MakeStepsReady();
		
		this.clockOn = true;
		this.frameCount = 0;
		this.HandlePerFrame();
	}
	
	void OnDisable()
	{
		this.clockOn = false;
		this.frameCount = 0;
	}
	
	void HandlePerFrame()
	{
		// Equality is the only stop test, so frameCount must advance by exactly one per call.
		if (this.frameCount == this.EndCount)
		{
			this.clockOn = false;
			this.frameCount = 0;
			
			return ;
		}
		
		this.HandleInPerFrame();
		
		this.frameCount += 1;
		if (this.clockOn)
		{
			// The delay is 0.033 / ScaleRate * 1.6 seconds of scaled time. If the time scale is 1
			// / ScaleRate, as PauseGame in RebornWindowController sets it, the two cancel and each
			// frame takes about 0.053 real seconds.
			base.Invoke("HandlePerFrame", 
				0.033f / TaijiTools.ScaleRate * 1.6f);
		}
	}
	
	void HandleInPerFrame()
	{
		Color			Tmp;
		
		for (int i1 = 0; i1 < this.Data.Length; ++i1)
		for (int i2 = 0; i2 < this.Data[i1].Length; ++i2)
		{
			// Ranges are half-open, with MinCount included and MaxCount excluded, so a (0, 1) step
			// fires only on frame 0. Steps on one row whose ranges overlap add together, and
			// frames covered by no range (8 and 13 on row 0) change nothing.
			if (this.frameCount >= this.Data[i1][i2].MinCount 
				&& this.frameCount < this.Data[i1][i2].MaxCount)
			{
				this.UISprites[i1].transform.localScale += this.Data[i1][i2].StepScale;
				this.UISprites[i1].transform.eulerAngles += this.Data[i1][i2].StepEula;
				Tmp = this.UISprites[i1].color;
				this.UISprites[i1].color = new Color(Tmp.r, Tmp.g, Tmp.b, 
					Tmp.a + this.Data[i1][i2].StepAlpha);
				// An empty name keeps the sprite the row already shows.
				if (this.Data[i1][i2].SpriteName != string.Empty)
				{
					this.UISprites[i1].spriteName = this.Data[i1][i2].SpriteName;
				}
			}
		}
	}
	
	void MakeStepsReady()
	{
	}
	
	void OnDestroy()
	{
		this.RootGroup = null;
		
		this.UISprites = null;
	}
}
