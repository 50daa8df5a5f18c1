/*
 * Defines StepData, one frame range of a stepped animation, and WinnerShow, which plays a victory
 * effect over five sprites from a StepData table. The StepData constructor divides each total
 * change by the number of frames in its range. WinnerShow adds those per-frame amounts to
 * position, scale, Euler angles and alpha on each frame inside a range, and swaps sprite names
 * where a step gives one. The timing loop works like LoserShow's: frame 0 runs on enable, Invoke
 * reschedules until EndCount, and OnDisable clears clockOn.
 */
using UnityEngine;

public class StepData
{
	/// <summary>
	/// Frame numbers of the half-open range, with MinCount applied and MaxCount not.
	/// </summary>
	public int MinCount;
	public int MaxCount;
	public Vector3 StepPos = Vector3.zero;
	public Vector3 StepScale = Vector3.zero;
	public Vector3 StepEula = Vector3.zero;
	public float StepAlpha = 0f;
	public string SpriteName = string.Empty;
	
	/// <summary>
	/// size multiplies only the scale amount, per axis. Example: WinnerShow row 1's range (1, 5)
	/// with scale -1.05 and size (193, 165, 1) has a count of 4. Its per-frame scale is (-50.6625,
	/// -43.3125, -0.2625).
	/// </summary>
	public StepData(int min, int max, Vector3 size,
			Vector3 d_pos,
			Vector3 d_scale,
			Vector3 d_eula,
			float d_alpha,
			string spName)
	{
		this.MinCount = min;
		this.MaxCount = max;
		
		int count = max - min;
		// When max is not above min, no division happens. All amounts stay zero and the step can
		// only swap the sprite name.
		if (count > 0)
		{
			this.StepPos = d_pos / count;
			this.StepScale = Vector3.Scale(d_scale / count, size);
			this.StepEula = d_eula / count;
			this.StepAlpha = d_alpha / count;
		}
		
		this.SpriteName = spName;
	}
}

public class WinnerShow : MonoBehaviour
{
	public FightWinOrLoseGroup		RootGroup;
	
	private int						frameCount = 0;
	private bool					clockOn = false;
	
	/// <summary>
	/// Data_0 rows drive the sprite at the same index. Row 0 scales by -0.6 on frame 0, by +0.6
	/// over frames 4 to 12 and by +0.5 over frames 14 to 24, turning 30 degrees in each range, for
	/// a net of +0.5 scale, +90 degrees and -1 alpha. Row 1's scale totals +1, -1.05 and +0.05,
	/// which sum to zero. Its Y moves +5 on each of frames 6 and 7 and -5 on each of frames 8 and
	/// 9, so it ends where it began. Rows 3 and 4 only swap sprite names.
	/// </summary>
	public UISprite[]				UISprites = new UISprite[5];
	
	//胜利放大
	//金光闪烁
	//星
	private	StepData[][]			Data_0
		= new StepData[][]{
		new StepData[]{
			new StepData(0, 1,
				Vector3.one,
				Vector3.zero,
				new Vector3(-0.6f, -0.6f, -0.6f),
				new Vector3(0f, 0f, 30f),
				-0.5f,
				string.Empty),
			new StepData(4, 13,
				Vector3.one,
				Vector3.zero,
				new Vector3(0.6f, 0.6f, 0.6f),
				new Vector3(0f, 0f, 30f),
				0.5f,
				string.Empty),
			new StepData(14, 25,
				Vector3.one,
				Vector3.zero,
				new Vector3(0.5f, 0.5f, 0.5f),
				new Vector3(0f, 0f, 30f),
				-1f,
				string.Empty),
		},
		new StepData[]{
			new StepData(0, 1,
				new Vector3(193f, 165f, 1f),
				Vector3.zero,
				Vector3.one,
				Vector3.zero,
				-1f,
				string.Empty),
			new StepData(1, 5,
				new Vector3(193f, 165f, 1f),
				Vector3.zero,
				new Vector3(-1.05f, -1.05f, -1.05f),
				Vector3.zero,
				1f,
				string.Empty),
			new StepData(5, 6,
				new Vector3(193f, 165f, 1f),
				Vector3.zero,
				new Vector3(0.05f, 0.05f, 0.05f),
				Vector3.zero,
				0f,
				string.Empty),
			new StepData(6, 8,
				new Vector3(193f, 165f, 1f),
				new Vector3(0f, 10f, 0f),
				Vector3.zero,
				Vector3.zero,
				0f,
				string.Empty),
			new StepData(8, 10,
				new Vector3(193f, 165f, 1f),
				new Vector3(0f, -10f, 0f),
				Vector3.zero,
				Vector3.zero,
				0f,
				string.Empty),
		},
		new StepData[]{
			new StepData(0, 1,
				new Vector3(391f, 100f, 1f),
				Vector3.zero,
				Vector3.one,
				Vector3.zero,
				-1f,
				string.Empty),
			new StepData(1, 5,
				new Vector3(391f, 100f, 1f),
				Vector3.zero,
				new Vector3(-1.05f, -1.05f, -1.05f),
				Vector3.zero,
				1f,
				string.Empty),
			new StepData(5, 6,
				new Vector3(391f, 100f, 1f),
				Vector3.zero,
				new Vector3(0.05f, 0.05f, 0.05f),
				Vector3.zero,
				0f,
				string.Empty)
		},
		
		new StepData[]{
			new StepData(0, 1,
				Vector3.one,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				0f,
				"xing0001"),
			new StepData(6, 7,
				Vector3.one,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				0f,
				"xing0001"),
			new StepData(7, 8,
				Vector3.one,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				0f,
				"xing0002"),
			new StepData(8, 9,
				Vector3.one,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				0f,
				"xing0003"),
			new StepData(9, 10,
				Vector3.one,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				0f,
				"xing0004"),
			new StepData(10, 11,
				Vector3.one,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				0f,
				"xing0005"),
		},
		
		new StepData[]{
			new StepData(0, 1,
				Vector3.one,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				0f,
				"xing0001"),
			new StepData(6, 7,
				Vector3.one,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				0f,
				"xing0001"),
			new StepData(7, 8,
				Vector3.one,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				0f,
				"xing0002"),
			new StepData(8, 9,
				Vector3.one,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				0f,
				"xing0003"),
			new StepData(9, 10,
				Vector3.one,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				0f,
				"xing0004"),
			new StepData(10, 11,
				Vector3.one,
				Vector3.zero,
				Vector3.zero,
				Vector3.zero,
				0f,
				"xing0005"),
		}
	};
	
	/// <summary>
	/// Frames 0 to 25 are applied. Row 0's last range (14, 25) ends with frame 24.
	/// </summary>
	private int						EndCount = 26;
	
	void OnDestroy()
	{
		this.RootGroup = null;
		
		this.UISprites = null;
	}
	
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
			// The delay is 0.033 / ScaleRate * 1.4 seconds of scaled time, about 0.046 s when
			// ScaleRate and the time scale are both 1.
			base.Invoke("HandlePerFrame",
				0.033f / TaijiTools.ScaleRate * 1.4f);
		}
	}
	
	void HandleInPerFrame()
	{
		Color			Tmp;
		
		for (int i1 = 0; i1 < this.Data_0.Length; ++i1)
		for (int i2 = 0; i2 < this.Data_0[i1].Length; ++i2)
		{
			if (this.frameCount >= this.Data_0[i1][i2].MinCount 
				&& this.frameCount < this.Data_0[i1][i2].MaxCount)
			{
				this.UISprites[i1].transform.localPosition += this.Data_0[i1][i2].StepPos;
				this.UISprites[i1].transform.localScale += this.Data_0[i1][i2].StepScale;
				// eulerAngles is the world-space rotation, so the added angles are world angles,
				// not local ones.
				this.UISprites[i1].transform.eulerAngles += this.Data_0[i1][i2].StepEula;
				Tmp = this.UISprites[i1].color;
				this.UISprites[i1].color = new Color(Tmp.r, Tmp.g, Tmp.b, 
					Tmp.a + this.Data_0[i1][i2].StepAlpha);
				if (this.Data_0[i1][i2].SpriteName != string.Empty)
				{
					this.UISprites[i1].spriteName = this.Data_0[i1][i2].SpriteName;
				}
			}
		}
	}
	
	void MakeStepsReady()
	{
		
	}
}
