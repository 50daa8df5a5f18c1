/*
 * Builds the fight screen. Awake lays out the background and ornament sprites from the preloaded
 * atlases. Start fills the hero icon slots and HP bars from FightDataService, keeping the icons
 * both by slot and by hero ID, and hands the ID map to the service. After 0.1 s it publishes the
 * soldier and enemy centre positions and itself to FightDataService.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// 战斗界面 
/// </summary>
public class FightUIController : UIController {
	public GameObject[] mHeros;//图标Object
	public FightBottomUIController mFightBottomUIController;
	private HeroIconController[] mHeroIconControllers;//图标控制器
	private Dictionary<long, HeroIconController> mHeroDic;////ID对应英雄图标控制器
	public UISprite mFightBG;
	public string[] mHeroIconName;

	public Transform mSoliderCenter;
	public Transform mEnemyCenter;
	
	private static Dictionary<string, int> jj;
	
	void Awake()
	{
		UIAtlas r = FightPreloadManager.Instance.GetFightBG();
		
		UIAtlas o = FightPreloadManager.Instance.GetOrnamentAtlas();
		
		List<string> list = FightPreloadManager.Instance.GetOrnament();
		
		mFightBG.atlas = r;
		mFightBG.spriteName = "bg";


		for(int i = 0 ; i < list.Count ; i ++)
		{
			// Each ornament string is split on '_' into name, position x y z, rotation x y z,
			// scale x y z and depth, as in tree_10_-20_0_0_0_0_1_1_1_3. It needs eleven parts, and
			// the name itself can contain no underscore.
			string xx = list[i];
			string[] str = xx.Split('_');
			string name = str[0];
			// Numbers are parsed with the invariant culture, so '.' is the decimal separator.
			float posx = Convert.ToSingle(str[1], CultureInfo.InvariantCulture);
			float posy = Convert.ToSingle(str[2], CultureInfo.InvariantCulture);
			float posz = Convert.ToSingle(str[3], CultureInfo.InvariantCulture);
			float rotx = Convert.ToSingle(str[4], CultureInfo.InvariantCulture);
			float roty = Convert.ToSingle(str[5], CultureInfo.InvariantCulture);
			float rotz = Convert.ToSingle(str[6], CultureInfo.InvariantCulture);
			float scax = Convert.ToSingle(str[7], CultureInfo.InvariantCulture);
			float scay = Convert.ToSingle(str[8], CultureInfo.InvariantCulture);
			float scaz = Convert.ToSingle(str[9], CultureInfo.InvariantCulture);
			int depth = Convert.ToInt32(str[10]);
			
			GameObject obj;

			obj = NGUITools.AddChild(mFightBG.transform.parent.gameObject);
			// The parsed z position is not applied, so every ornament sits at z 5.
			obj.transform.localPosition = new Vector3(posx,posy,5);
			obj.transform.localScale = new Vector3(scax,scay,scaz);
			obj.transform.localEulerAngles = new Vector3(rotx,roty,rotz);
			UISprite image = obj.AddComponent<UISprite>();
			image.atlas = o;
			image.spriteName = name;
			image.depth = depth;
		}
	}

	void Start ()
	{
		InitUI();
		FightDataService.Instance.endFightState+=HideBottomUI;
	}

	public void InitUI()
	{
		int time=0;
		int captainIsSkill = 0;
		mHeroDic = new Dictionary<long, HeroIconController>();
		mHeroIconControllers = new HeroIconController[4];

		long pid = RoleDataService.Instance.M_RoleData.m_CaptainId;
		foreach(KeyValuePair<long, HeroAndSkill> kv in FightDataService.Instance.GetHeroAndSkillInfo())
		{
			if(pid == kv.Key)
			{
				captainIsSkill = 1;
			}
		}
		if(FightDataService.Instance.GetHeroAndSkillInfo() != null)
		{

			foreach(KeyValuePair<long, HeroAndSkill> kv in FightDataService.Instance.GetHeroAndSkillInfo())
			{
				// Heroes fill slots in the dictionary's enumeration order, one per mHeros entry.
				// The array has four slots, so at most four heroes fit, and unused slots stay
				// null.
				mHeroIconControllers[time] = mHeros[time].GetComponent<HeroIconController>();
				mHeroIconControllers[time].InitWithData(kv.Value);
				mHeroDic.Add(kv.Key,mHeroIconControllers[time]);
				time++;
			}
			FightDataService.Instance.SetUpdateEventDelegate(mHeroDic);
		}

		// MMaxHp must be at least as long as MCurrentHp, because both are read with the same
		// index.
		for (int i = 0; i < FightDataService.Instance.MCurrentHp.Length; i++) {
			mFightBottomUIController.InitHpData (i,  FightDataService.Instance.MCurrentHp[i], FightDataService.Instance.MMaxHp[i]);
		}
		mFightBottomUIController.InitUpdateEvent ();

		InitEvent();
		// SetEffectPos runs 0.1 s later, so FightDataService.FUIC and the two centre positions are
		// unset until then.
		Invoke("SetEffectPos",0.1f);
	}
	
	private void SetEffectPos()
	{
		FightDataService.Instance.mSoliderCenter = mSoliderCenter.transform.position;
		FightDataService.Instance.FUIC = this;
		FightDataService.Instance.mEnemyCenter = mEnemyCenter.transform.position;
	}
	
	/// <summary>
	/// 更新各种HpMp血条
	/// </summary>
	public void UpdateHpMpData()
	{
		for (int i = 0; i < FightDataService.Instance.MCurrentHp.Length; i++) 
		{
			mFightBottomUIController.InitHpData (i,  FightDataService.Instance.MCurrentHp[i], FightDataService.Instance.MMaxHp[i]);
		}
	}	

	/// <summary>
	/// 获取对应位置的英雄图标控制器
	/// </summary>
	/// <param name="pos">Position. 0,1,2,3 </param>
	public HeroIconController GetHICByPos(int pos)
	{
		// Also returns null for an in-range slot that received no hero.
		if(pos >= 0 && pos < mHeroIconControllers.Length)
			return mHeroIconControllers[pos];
		return null;

	}
	
	/// <summary>
	/// 设置对应位置的英雄Alive
	/// </summary>
	/// <param name="pos">Position. 0,1,2,3 </param>
	/// <param name="alive">Alive.</param>
	public void SetHeroAliveAtPos(int pos, bool alive)
	{
		// The slot must hold a controller, because a slot left empty by InitUI would throw here.
		if(pos >= 0 && pos < mHeroIconControllers.Length)
			mHeroIconControllers[pos].ALIVE = alive;
	}
	
	/// <summary>
	/// 获取当前每个英雄的Energy值
	/// </summary>
	/// <returns>The hero current energy.</returns>
	public float[] GetHeroCurEnergy()
	{
		float[] energies = new float[mHeroIconControllers.Length];
		for(int i = 0; i < mHeroIconControllers.Length; i++)
		{
			// Empty slots report 0, so the array always has four entries after InitUI.
			energies[i] = mHeroIconControllers[i] != null ? mHeroIconControllers[i].GetCurrentEnergy() : 0f;
		}
		return energies;
	}

		protected override void ClickEvent(GameObject sender)
	{
		// Buttons are told apart by GameObject name. Only Button_Pause is handled, and ClickPause
		// only logs.
		switch(sender.name)
		{
				case "Button_Pause":
				ClickPause();
				break;
		}
	}
	
	void HideBottomUI()
	{
		// The this != null test uses Unity's check for a destroyed object.
		if (this != null && mFightBottomUIController != null) {
		}
	}
		
	private void ClickPause()
	{
		Debug.Log("Pause");
	}

	public override void ClearUIReferences()
	{
		base.ClearUIReferences();
		mHeros = null;
		mHeroIconControllers = null;
		// Expects mHeroDic to have been created by InitUI.
		mHeroDic.Clear();
		mHeroDic = null;
		mFightBottomUIController = null;
		mFightBG = null;
		mSoliderCenter = null;
		mEnemyCenter = null;
	}
	
	void OnDestroy()
	{
		mFightBG = null;
		mHeros = null;
		mHeroIconControllers = null;
		if(mHeroDic != null)
			mHeroDic.Clear();
		ClearUIRefrence();
		// Clears the controller reference that SetEffectPos gave the service, so the service stops
		// pointing at this destroyed object.
		FightDataService.Instance.FUIC=null;
		FightDataService.Instance.RemoveDelegate();
	}
	
	private void ClearUIRefrence()
	{
	}
}
