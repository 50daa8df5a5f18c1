/*
 * Wraps an Animation2D added in Init and re-sends its completion as a SoldierComplete event
 * carrying combat data. Init must run before Play, Stop or CurrentFrame, which use animation2D
 * without a null check. When attack, skill or prepare finishes, the handler packs the clip name,
 * this soldier, attack values, enemy id, buff data and attackHeroIndex into an ArrayList for
 * listeners. This happens only when rotation mode is off. In rotation mode, Update spins the
 * object and fires SoldierComplete with null data every rotationIndex frames.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Soldier2D : ClientEventDispatcher {
	public static string SoldierComplete = "Soldier2DComplete";
	public static string SoldierAttack  = "SoldierAttack";
	
	Animation2D animation2D;
	public string CurrentFrame {get{ return animation2D.CurrentFrame; }}
	
	public string attackHeroIndex = string.Empty;
	
	private int _attack;
	private float _defmul;
	private string _enemyId;
	
	//bufInfo 
	private string _enemyBuf;
	private Dictionary<string,float> _addAttack;
	private Dictionary<string,float> _adddefense;
	void Awake()
	{
	}
	public void ChangeFrameRate(float rate)
	{
		if(animation2D != null)
			animation2D.ChangeFrameRate(rate);
	}
	public void RevertFrameRate()
	{
		if(animation2D != null)
			animation2D.RevertFrameRate();
	}
	private int mRotationIndex;
	private int mIndex;
	public UIAtlas modelAtlas ;
	/// <summary>
	/// Each call adds another Animation2D component; clips are registered before Atlas and Init are
	/// set.
	/// </summary>
	public void Init(UIAtlas atlas,List<FrameVO> frameVOs,int frameRate,bool isRotate = false,int rotation = 0,int rotationIndex = 0)
	{
		animation2D = gameObject.AddComponent<Animation2D>();
		
		mIndex = 0;
		mRotationIndex = rotationIndex;
		mIsRotate = isRotate;
		mRotation = rotation;
		
		for(int i =0;i<frameVOs.Count;i++)
		{
			animation2D.AddFrameVO(frameVOs[i].FrameName,frameVOs[i]);
		}
		
		modelAtlas = atlas;
		animation2D.Atlas = atlas;
		animation2D.Init(frameRate);
		
		animation2D.AddEventListener("Animation_Complete",AnimationCompleteHandler);

	}
	
	private bool mIsRotate;
	private int mRotation;
	
	void AnimationCompleteHandler(object obj,ClientEventArgs ca)
	{
		string _tripName = ca.data.ToString();
		if (_tripName == "attack" || _tripName == "skill" || _tripName == "prepare")
		{
			// The order of the adds fixes each value's index: 0 clip name, 1 this soldier, 2
			// attack, 3 defmul, 4 enemy id, 5 addAttack, 6 adddefense, 7 enemyBuf, 8
			// attackHeroIndex.
			ArrayList AL = new ArrayList();
			AL.Add(_tripName);
			AL.Add(this);
			AL.Add (_attack);
			AL.Add (_defmul);
			AL.Add(_enemyId);
			#region 伤害buf
			AL.Add(addAttack);
			AL.Add(adddefense);
			AL.Add(enemyBuf);
			#endregion
			AL.Add(attackHeroIndex);
			// In rotation mode the clip-end event is dropped, and Update sends the event instead.
			if (!mIsRotate)
			{
				ClientEventArgs p = new ClientEventArgs();
				
				p.data = AL;
				
				DispatchEvent(SoldierComplete,p);
			}
		}
	}
	
	/// <summary>
	/// Adds a trigger box centered at z -0.5 with zero depth; each call adds another collider.
	/// </summary>
	public void AddTouch(float x,float y,float width,float height)
	{
		BoxCollider collider = gameObject.AddComponent<BoxCollider>();
		collider.isTrigger = true;
		collider.center = new Vector3(x,y,-0.5f);
		collider.size = new Vector3(width,height,0);
	}
	
	public void Play(string frameName)
	{
		// Resets the rotation counter with each new clip.
		mIndex = 0;
		animation2D.Play(frameName);
	}
	
	public void Stop()
	{
		animation2D.Stop();
	}
	
	void Update()
	{
		if(mIsRotate)
		{
			// Rotates by mRotation degrees about z per frame, regardless of frame time.
			gameObject.transform.Rotate(0,0,mRotation);
			// With rotationIndex 3 the event fires on frames 3, 6, 9 and so on; a value of 0 or 1
			// makes it fire every frame.
			mIndex++;
			if(mIndex >= mRotationIndex)
			{
				mIndex = 0;
				ClientEventArgs p = new ClientEventArgs();
				
				p.data = null;
				
				DispatchEvent(SoldierComplete,p);
			}
		}
	}

	void OnDestroy()
	{
		Destroy();
		if(modelAtlas != null)
		{
			modelAtlas = null;
		}
		
		// The Unity object test is false once the component is destroyed, so the listener is
		// removed only while it still exists.
		if(animation2D)
		{
			animation2D.RemoveEventListener("Animation_Complete",AnimationCompleteHandler);
		}
		
		animation2D = null;
	}
	#region set and get
	/// <summary>
	/// 攻击力
	/// </summary>
	public int attack {
		set { _attack = value;}
		get { return _attack;}
	}
	/// <summary>
	/// 倍数
	/// </summary>
	public float defmul {
		set{_defmul = value;}
		get{return _defmul;}
	}
	/// <summary>
	/// 怪物id
	/// </summary>
	public string enemyId {
		set{ _enemyId = value;}
		get{ return _enemyId;}
	} 
	public Dictionary<string,float> addAttack{
		set{_addAttack = value;}
		get{return _addAttack;}
	}
	
	public Dictionary<string,float> adddefense{
		set{_adddefense= value;}
		get{return _adddefense;}
	}
	
	/// <summary>
	/// The enemy buf.
	/// </summary>
	public string enemyBuf{
		set{_enemyBuf = value;}
		get{return _enemyBuf;}
	}
	#endregion
}
