/*
 * Shows one hero's details panel and sends its two upgrade requests to the server: the upgrade by
 * full equipment and the upgrade by fragments. SetHeroIdString or SetHeroNo loads config data and
 * server data into mHeroSeries, then UpdateUI redraws the hero model, the three equipment slots,
 * the stat labels, the fragment slider and the skills. NewSetEquips fills equipState and equipNo,
 * and SetLabels, the skill text and the button clicks all read those arrays afterwards. Clicks are
 * routed through NotifyOnClick by the sender's name. The op flags allow only one upgrade request
 * at a time, and the handlers for messages 41242 and 41244 hand a success to a result panel.
 */
using System;

using UnityEngine;

public class UIC_6_HeroInfo : UIC {
	
	public GameObject mTroop;
	public UILabel mNameLbl, mTroopNameLbl;
	public UILabel[] mPropertyLabels;
	public UISprite mLabelColor;
	public GameObject[] mEquips;
	public GameObject mSlider;
	public UIC_5_Heros mUICPrevious;
	/// <summary>
	/// Panel that the QiangHuaBtn click switches to.
	/// </summary>
	public UIC_37_TroopLevelUp mUITroopLevelUp;
	public Transform[] mSkillItems;
	/// <summary>
	/// resultInfo shows the result of a fragment upgrade, zhuanzhiInfo shows the result of an
	/// equipment upgrade, and getHeroPatchWay lists where fragments can be obtained.
	/// </summary>
	public GameObject resultInfo, zhuanzhiInfo, getHeroPatchWay;
	
	/// <summary>
	/// Fragment number sent with the fragment upgrade request; SetFragment sets it from held
	/// fragments or, failing that, from config.
	/// </summary>
	private int mFragmentNo;
	/// <summary>
	/// Fragments the target hero needs, copied from its config FragmentNum by SetFragment and sent
	/// with the request.
	/// </summary>
	private int mFragmentNum;
	/// <summary>
	/// Hero number produced by a fragment upgrade, parsed from FragmentUpdateHeroNo, so a config
	/// value of "-1" gives -1.
	/// </summary>
	public int mCreateHeroNo = 0;
	/// <summary>
	/// Hero number produced by an equipment upgrade, set only when EquipUpgradeHeroNo is not "-1".
	/// </summary>
	public int mCreateHeroNoByEquip = 0;
	/// <summary>
	/// Coin cost set by the EvolutionBtn click and sent later by the QueDing confirm click.
	/// </summary>
	private int mCostCoinNum = 0;
	/// <summary>
	/// True when held fragments reach the required count; it decides whether EvolutionBtn opens the
	/// confirm box.
	/// </summary>
	public bool mEvolutionBtn;
	/// <summary>
	/// True only when all three equipment slots are equipped, as computed by NewSetEquips.
	/// </summary>
	public bool mZhuanZhiBtn;
	
	/// <summary>
	/// Config equipment numbers for the three slots, in slot order, from the hero's Equipments
	/// list.
	/// </summary>
	public string[] equipNo;
	public string[] equipState;//Can = 可装备 Mix = 可合成, Wei = 等级不足 , Wu = 无装备
	public HeroModelController HMC;
	public GameObject LevelUpBtn,QiangHuaBtn, EvolutionBtn, PatchBtn, ZhuanZhiBtn, Label;
	
	/// <summary>
	/// Set while an upgrade request is waiting for its reply; either flag being set blocks a new
	/// request of either kind.
	/// </summary>
	public bool opEquipmentUpgradeOn = false,opFragmentUpgradeOn = false;
	#region 新手指引
	/// <summary>
	/// First slot whose equipment can be put on now; it is kept once set.
	/// </summary>
	public GameObject mGuideEquip;
	public GameObject Tishi;
	public UILabel tishiLabel;
	#endregion
	/// <summary>
	/// Hero currently shown; OnExit moves it to mCachedHeroSeries and clears it.
	/// </summary>
	public HeroSeries mHeroSeries = null;
	/// <summary>
	/// Hero shown last time, used by OnEnter to reload when no hero was set before entering.
	/// </summary>
	public HeroSeries mCachedHeroSeries = null;
	
	/// Unity methods and callbacks
    protected void OnDestroy()
    {
        // Drops the refresh callback and clears the Inspector references when the object is
        // destroyed.
        ClientData.RemoveRefreshEventHandler(Refresh);

		mTroop = null;
		mNameLbl = null;
		mTroopNameLbl = null;
		mPropertyLabels = null;
		mLabelColor = null;
		mUICPrevious = null;
		mSkillItems = null;
		HMC = null;
		mEquips = null;
		PatchBtn = null;
		ZhuanZhiBtn = null;
		EvolutionBtn = null;
		LevelUpBtn = null;
		QiangHuaBtn = null;
		Label = null;
		resultInfo = null;
		zhuanzhiInfo = null;
		getHeroPatchWay = null;
		equipNo = null;
		equipState = null; 
    }

	#region 逻辑Field
	#endregion
	public UIC_0_Common COMMON;

	public BoxCollider MyMarsk;
	public UILabel ClickToReturnLabel;

	private ClientData cd;

	#region HeroEquip
	private UIEquipments uiEquip;

	/// <summary>
	/// Finds the UI_Equipments object by name on first use and caches its component for later
	/// calls.
	/// </summary>
	private UIEquipments UIEquip {
		get {
			if(uiEquip == null) {
				uiEquip = GameObject.Find("UI_Equipments").GetComponent<UIEquipments>();
			}
			return uiEquip;
		}
	}
	#endregion
    //转职
    void OperationUpgradeWithEquipmentFinished(UpgradeHeroByEquipResp resp)
    {
        // Clears the request flag first so that a new upgrade can be sent once the result panel is
        // up.
        opEquipmentUpgradeOn = false;
        long heroId = resp.getHeroId();
        int beforeHeroNo = resp.getBeforeHeroNo();
        int afterHeroNo = resp.getAfterHeroNo();
        // Gives the result panel the hero id and the hero numbers before and after, plus this
        // panel as its owner.
        UpgradeHeroByEquipmentResult results = zhuanzhiInfo.GetComponent<UpgradeHeroByEquipmentResult>();
        if (results != null)
        {
            results.Init(heroId, beforeHeroNo, afterHeroNo,this);
            results = null;
        }
    }
    //升阶
    void OperationUpgradeWithFragmentFinished(UpgradeHeroByFragmentResp resp) {
		opFragmentUpgradeOn = false;
		long heroId = resp.getHeroId();
		int beforeHeroNo = resp.getBeforeHeroNo();
		int afterHeroNo = resp.getAfterHeroNo();
		UpgradeHeroByFragmentResult results = resultInfo.GetComponent<UpgradeHeroByFragmentResult>();
		if(results != null) {
			results.Init(heroId, beforeHeroNo, afterHeroNo, this);
			results = null;
		}
	}
	
	#region Network
	/// <summary>
	/// Handles reply 41242 to the equipment upgrade request 41241 sent by
	/// TryUpgradeHeroWithFullEquipments.
	/// </summary>
	void ServerUpgradeByEquipmentResp(int messageId, object args) {
		PromptManager.Instance.HideConnectToServer();
		
		UpgradeHeroByEquipResp resp = (UpgradeHeroByEquipResp)args;
		int result = resp.getResult();
		// Code 1 is success, 10008 starts an automatic login, and any other code is shown through
		// PromptManager.Error and re-enables requests.
		switch(result) {
		case 1:
			OperationUpgradeWithEquipmentFinished(resp);
			break;
		case 10008:
			Client.Instance().SendAutoLoginMessage();
			break;
		default:
			PromptManager.Instance.Error(result);
			opEquipmentUpgradeOn = false;
			break;
		}
	}
	
	/// <summary>
	/// Handles reply 41244 to the fragment upgrade request 41243 sent by the QueDing click, with
	/// the same result codes as the equipment handler.
	/// </summary>
	void ServerUpgradeByFragmentResp(int messageId, object args) {
		PromptManager.Instance.HideConnectToServer();
		
		UpgradeHeroByFragmentResp resp = (UpgradeHeroByFragmentResp)args;
		int result = resp.getResult();
		switch(result) {
		case 1:
			OperationUpgradeWithFragmentFinished(resp);
			break;
		case 10008:
			Client.Instance().SendAutoLoginMessage();
			break;
		default:
			PromptManager.Instance.Error(result);
			opFragmentUpgradeOn = false;
			break;
		}
	}
	#endregion
	
	#region 刷新
	/// <summary>
	/// Registered with ClientData while the panel is open and removed in OnExit and OnDestroy.
	/// </summary>
	public void Refresh() {
		//备用接口
	}

	protected override void OnEnter()
	{
        // Reloads the cached hero through SetHeroNo so that returning from a sub-panel redraws the
        // same hero.
        if (mHeroSeries == null)
        {
            if (mCachedHeroSeries != null)
            {
                SetHeroNo(mCachedHeroSeries.Data.no);
            }
            else
            {
                // With no current and no cached hero, it returns before adding any listener or
                // calling base.OnEnter.
                return;
            }
        }
        ClientData.uic_6 = true;
        // Reply listeners are added here and removed in OnExit, so replies are handled only while
        // the panel is open.
        Client.NetMessageDispather.addEventListener(41244, ServerUpgradeByFragmentResp);
        Client.NetMessageDispather.addEventListener(41242, ServerUpgradeByEquipmentResp);
        ClientData.AddRefreshEventHandler(Refresh);
        COMMON.InitCommon(true, "4-58-24");
        COMMON.Enter();
        base.OnEnter();
        if (UserGuide.Instance.MAINCITY != null)
        {
            UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInHeroInfo();
        }

	}
	protected override void OnExit()
	{
		// Keeps the hero in the cache so that OnEnter and the troop panel can still reach it after
		// the panel is left.
		mCachedHeroSeries = mHeroSeries;
		mHeroSeries = null;
		
		ClientData.uic_6 = true;
		Client.NetMessageDispather.removeEventListener(41244);
		Client.NetMessageDispather.removeEventListener(41242);
		ClientData.RemoveRefreshEventHandler(Refresh);

		// Clears the hero model shown by HMC; SetHeroSoliderAnimation fills it again on the next
		// load.
		HMC.Clear();
		
		if(ClickToReturnLabel != null) {
			ClickToReturnLabel.gameObject.SetActive(false);
		}
		
		if(MyMarsk != null) {
			MyMarsk.enabled = false;
		}
		
		base.OnExit();
	}
	#endregion
	//接口
	public void SetHeroIdString(String heroIdString)
	{
		Debug.Log("uic6 setheroId"+ heroIdString);
		// Strips the "HeroId" prefix, so "HeroId1001" gives "1001", which is parsed to the number
		// 1001.
		String a = heroIdString.Substring("HeroId".Length);
		long heroId= long.Parse(a);
		
		//强制初始化
		mHeroSeries = null;
		mHeroSeries = new HeroSeries();
		// Config lookup uses the raw suffix string as its key, while the server lookup uses the
		// parsed number.
		XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue(a, out mHeroSeries.Data);
		// On a missing config entry it returns before UpdateUI, which leaves mHeroSeries set but
		// with no Data.
		if(mHeroSeries.Data==null)
		{
			Debug.LogError(mHeroSeries.Data);
			return;
		}
		// Null when the player's hero list has no entry with this number.
		mHeroSeries.ServerData = GetHeroInfoFromHeroId(heroId);
		
		mCreateHeroNo = int.Parse(mHeroSeries.Data.FragmentUpdateHeroNo);
		
		UpdateUI(); //更新
	}
	public void SetHeroNo (string strHero)
	{
		SetHeroIdString("HeroId" + strHero);
	}
	
	/// <summary>
	/// NewSetEquips must run before SetLabels and the skill setters, because they read equipState
	/// and equipNo, which it rebuilds.
	/// </summary>
	public void UpdateUI ()
	{
		// set show btn
		int q = XMLManager.Instance.CityRequireLevelClass.mDicText["shibingqianghua"].requireLevel;
		// The troop enhance button appears only once the role level reaches the "shibingqianghua"
		// required level.
		if(RoleDataService.Instance.M_RoleData.m_Level >= q) {
			QiangHuaBtn.SetActive(true);
		}
		else 
			QiangHuaBtn.SetActive(false);
		#region Init Hero Solider Animation
		SetHeroSoliderAnimation();
		#endregion
		#region Set Equipments
		NewSetEquips();
		#endregion
		#region SetLabels
		SetLabels();
		#endregion
		#region Set Fragment
		SetFragment();
		#endregion
		#region Set Upgrade
		// Owned heroes get the level-up button and skills; for others both are hidden.
		if (mHeroSeries.hasOwned) {
			//set level up btn
			if (mHeroSeries.ServerData.getHeroLevel() < RoleDataService.Instance.GetHeroMaxLevel(mHeroSeries.Data))
			{
				//至少能升1级
				if(XMLManager.Instance.HeroUpgradeXmlClass.GetCostForNextLevel(mHeroSeries.ServerData.getHeroLevel()) <= RoleDataService.Instance.M_RoleData.m_Coin) {
					// The TeXiao effect on the level-up button lights only when the role's coins
					// cover the cost of the next level.
					LevelUpBtn.transform.FindChild("TeXiao").gameObject.SetActive(true);
				}
				else {
					LevelUpBtn.transform.FindChild("TeXiao").gameObject.SetActive(false);
				}
				LevelUpBtn.SetActive(true);
			}
			else {
				LevelUpBtn.transform.FindChild("TeXiao").gameObject.SetActive(false);
				LevelUpBtn.SetActive(false);
			}
			//show skills
			SetSkills();
		}
		else {
			LevelUpBtn.SetActive(false);
			HideSkills();
		}
		#endregion
	}
	
	#region Equip Button Pressed
	/// <summary>
	/// Redraws slot dex as equipped: its state becomes empty, its icon goes fully opaque and its
	/// frame takes the equipment's quality color.
	/// </summary>
	public void RefreshEquip(int dex) {
		equipState[dex] = string.Empty;
		for(int i = 0; i < mEquips[dex].transform.childCount; ++i) {
			GameObject o = mEquips[dex].transform.GetChild(i).gameObject;
			if(o.name.Contains("Sprite")) {
				UISprite us = o.GetComponent<UISprite>();
				float r = us.color.r, g = us.color.g, b = us.color.b;
				us.color = new Vector4(r, g, b, 1f);
			}
			else if(o.name.Contains("Kuang")) {
				// Quality 1 to 5 selects a frame sprite; any other value leaves the current sprite
				// name unchanged.
				int quality = XMLManager.Instance.EquipXmlClass.EquipDict[equipNo[dex]].quality;
				UISprite sp = o.GetComponent<UISprite>();
				switch(quality) {
					case 1:
					sp.spriteName = "pinzhi-hui";
					break;
					case 2:
					sp.spriteName = "pinzhi-lv";
					break;
					case 3:
					sp.spriteName = "pinzhi-lan";
					break;
					case 4:
					sp.spriteName = "pinzhi-zi";
					break;
					case 5:
					sp.spriteName = "pinzhi-huang";
					break;
				}
			}
			else {
				// Every other child of the slot, such as the Can, Wei, Wu and Mix markers, is
				// hidden.
				o.SetActive(false);
			}
		}
		
		// Ends true only when all three states are empty; for example, states "", "Wu", "" stop at
		// slot 1 with false.
		bool checkAllEquipment = false;
		for(int i=0; i<3; i++){
			if(equipState[i] != string.Empty)
			{
				checkAllEquipment = false;
				break;
			}
			checkAllEquipment = true;
		}
		
		if(checkAllEquipment) {
			ZhuanZhiBtn.transform.FindChild("TeXiao").gameObject.SetActive(true);
		}
		else {
			ZhuanZhiBtn.transform.FindChild("TeXiao").gameObject.SetActive(false);
		}
		
		// Stats and skill text are rebuilt because they add bonuses only from slots whose state is
		// empty.
		SetLabels();
		SetSkills();
		if(UserGuide.Instance.MAINCITY != null) {
			UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInHeroInfo();
		}
	}
	
	#endregion
	/// <summary>
	/// Recomputes the slider from its own label text instead of from the fragment list.
	/// </summary>
	void RefreshFrag() {
		string CreateHeroNo = mHeroSeries.Data.FragmentUpdateHeroNo;   //更加FragmentUpdateHeroNo获取分解到的碎片No
		if(CreateHeroNo != "-1") {
			EvolutionBtn.SetActive(true);
			mSlider.SetActive(true);
			Label.SetActive(false);
			mCreateHeroNo = int.Parse(CreateHeroNo); 			//获取可以升阶的英雄NO
			float n = 0f;
			string cs = mSlider.GetComponentInChildren<UILabel>().text;
			string[] cnts = cs.Split(new char[]{'/'});
			// Subtracts the second number of the label from the first, so "30/20" gives 10 and
			// then shows "10/20".
			n = int.Parse(cnts[0]) -int.Parse(cnts[1]);        // 获取碎片数量  
			int m = XMLManager.Instance.HeroXmlVOClass.HeroDict[CreateHeroNo].FragmentNum;  //获取转职阶段所需碎片数量 
			mFragmentNum = m;
			if(n < m) {
				PatchBtn.SetActive(true);
				EvolutionBtn.transform.FindChild("TeXiao").gameObject.SetActive(false);
				mEvolutionBtn = false;
			}
			else {
				PatchBtn.SetActive(true);
				EvolutionBtn.transform.FindChild("TeXiao").gameObject.SetActive(true);
				mEvolutionBtn = true;
			}
			// The ratio is capped at 1 so that a surplus of fragments shows a full bar.
			mSlider.GetComponent<UISlider>().sliderValue = n/m<=1? n/m : 1f;
			mSlider.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = n.ToString() + "/" + m.ToString();
		}
		else {
			mSlider.SetActive(false);
			EvolutionBtn.SetActive(false);
			PatchBtn.SetActive(false);
			Label.SetActive(true);
		}
		// Below the "yingxiongshengjie" level the evolution button stays hidden whatever was
		// chosen above.
		int l = XMLManager.Instance.CityRequireLevelClass.mDicText["yingxiongshengjie"].requireLevel;
		if(RoleDataService.Instance.M_RoleData.m_Level < l) {
			EvolutionBtn.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sets up the fragment slider, the evolution and patch buttons, and the fragment fields used
	/// by the fragment upgrade request.
	/// </summary>
	void SetFragment() {
		string CreateHeroNo = mHeroSeries.Data.FragmentUpdateHeroNo;   //更加FragmentUpdateHeroNo获取分解到的碎片No
		if(CreateHeroNo != "-1") {
			EvolutionBtn.SetActive(true);
			mSlider.SetActive(true);
			Label.SetActive(false);
			mCreateHeroNo = int.Parse(CreateHeroNo); 			//获取可以升阶的英雄NO
			ClientData clientData = Client.Instance().Data;
			float n = 0f;
			// When no held fragment matches, n stays 0 and the fragment number comes from config,
			// where the last matching entry wins.
			int count = clientData.FragmentInfoList.Count;
			bool found = false;
			if(count != 0)
			{
				// A held fragment belongs to this hero when its config HeroNo equals the hero's
				// series number, not the hero number.
				for(int i=0; i<count; i++){
					string No = clientData.FragmentInfoList[i].getFragmentNo().ToString();
					string HeroNo = XMLManager.Instance.PatchResConfigXmlClass.PatchResDict[No].HeroNo;	  //更加碎片No获取英雄No
					if(mHeroSeries.ServerData.getSeriesNo().ToString() == HeroNo){
						n = clientData.FragmentInfoList[i].getFragmentNum();
						mFragmentNo = int.Parse(No); //获取碎片NO
						found = true;
						break;
					}
				}
			}
			if(!found)
			{
				// Scans every config fragment entry so that the patch panel still gets a fragment
				// number when none is held.
				foreach(PatchResData temp in XMLManager.Instance.PatchResConfigXmlClass.PatchResDict.Values)
				{
					if(temp.HeroNo == mHeroSeries.ServerData.getSeriesNo().ToString()){
					mFragmentNo = int.Parse(temp.No); //获取碎片NO
					}
				}
			}
				
			// Required count is read from the target hero, the one produced by the upgrade, not
			// from the current hero.
			int t = XMLManager.Instance.HeroXmlVOClass.HeroDict[CreateHeroNo].FragmentNum;  //获取转职阶段所需碎片数量 
			mFragmentNum = t;
			// PatchBtn is shown in both branches; only the glow effect and mEvolutionBtn depend on
			// having enough fragments.
			if(n < t) {
				PatchBtn.SetActive(true);
				EvolutionBtn.transform.FindChild("TeXiao").gameObject.SetActive(false);
				mEvolutionBtn = false;
			}
			else {
				PatchBtn.SetActive(true);
				EvolutionBtn.transform.FindChild("TeXiao").gameObject.SetActive(true);
				mEvolutionBtn = true;
			}
			// For example, 30 held and 20 needed gives 1.5, capped to 1, with the label "30/20"; a
			// need of 0 yields an infinite or NaN ratio, which fails the test and also shows a
			// full bar.
			mSlider.GetComponent<UISlider>().sliderValue = n/t<=1? n/t : 1f;
			mSlider.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = n.ToString() + "/" + t.ToString();
		}
		else {
			mSlider.SetActive(false);
			EvolutionBtn.SetActive(false);
			PatchBtn.SetActive(false);
			Label.SetActive(true);
		}
		// This role-level gate runs last, so it overrides the earlier
		// EvolutionBtn.SetActive(true).
		int l = XMLManager.Instance.CityRequireLevelClass.mDicText["yingxiongshengjie"].requireLevel;
		if(RoleDataService.Instance.M_RoleData.m_Level < l) {
			EvolutionBtn.SetActive(false);
		}
	}
	
	/// <summary>
	/// Classifies each of the three slots from the server equipment string, then sets every slot
	/// child and the equipment upgrade button from that state.
	/// </summary>
	void NewSetEquips() {
		string CreateHeroNoByEquip = mHeroSeries.Data.EquipUpgradeHeroNo;   //更加EquipUpgradeHeroNo获取所要转职的英雄NO
		// "-1" in config means this hero has no equipment upgrade, so its button is hidden.
		if(CreateHeroNoByEquip == "-1") {
			ZhuanZhiBtn.SetActive(false);
		}
		else {
			ZhuanZhiBtn.SetActive(true);
			mCreateHeroNoByEquip = int.Parse(CreateHeroNoByEquip);
		}
		
		if(cd == null) {
			cd = Client.Instance().Data;
		}
		
		if(equipState != null) {
			equipState = null;
		}
		// Rebuilt on every call, so states never carry over from the hero shown before.
		equipState = new string[3];
		
		
		string heroEquip = mHeroSeries.ServerData.getEquips();
		// Both this server string and the config Equipments list must have at least three
		// comma-separated entries, because the slots read indexes 0 to 2.
		string[] hasEquip = heroEquip.Split (new char[]{','});
		
		string heroNo = mHeroSeries.ServerData.getHeroNo().ToString();
		string fullEquip = XMLManager.Instance.HeroXmlVOClass.HeroDict[heroNo].Equipments; 
		equipNo = fullEquip.Split(new char[]{','});
		
		for(int i=0; i<3; i++) {
			string k = string.Empty;
			// Any entry other than "", "mix" or "have" counts as equipped and stores the empty
			// state, which the rest of the class reads as equipped.
			if(hasEquip[i]!=string.Empty & hasEquip[i] != "mix" & hasEquip[i] != "have" ) {
				k = string.Empty; //已装备
			}
			else if(hasEquip[i]=="have") { //拥有装备
				string No = equipNo[i];
				int level = XMLManager.Instance.EquipXmlClass.EquipDict[No].level;  //获取加载该装备唯一需要的英雄等级
				int heroLevel = mHeroSeries.ServerData.getHeroLevel(); //英雄等级
				if(level<=heroLevel) {
					k = "Can";
					// Only the first "Can" slot found while mGuideEquip is still null becomes the
					// guide target.
					if(mGuideEquip == null) {
						mGuideEquip = mEquips[i];
					}
				}
				else { //能装备但英雄等级不足
					k = "Wei";
				}
			}
			else if(hasEquip[i]=="mix") { //可合成，获取装备资源
				k = "Mix";
			}
			else //无法装备
				k = "Wu";
			equipState[i] = k;
		}
			
		string[] resName = new string[3];
		bool checkAllEquipment = false;
		// Leaves the loop true only when every state is empty, and stops at the first non-empty
		// one.
		for(int i=0; i<3; i++){
			if(equipState[i].Equals(string.Empty))
			{
				checkAllEquipment = true;
			}
			else{
				checkAllEquipment = false;
				break;
				
			}
				
		}
		// The glow effect and mZhuanZhiBtn always agree after this call.
		if(checkAllEquipment) {
			ZhuanZhiBtn.transform.FindChild("TeXiao").gameObject.SetActive(true);
			mZhuanZhiBtn = true;
		}
		else {
			ZhuanZhiBtn.transform.FindChild("TeXiao").gameObject.SetActive(false);
			mZhuanZhiBtn = false;
		}

	
		
		for(int i=0; i<3; i++) {
			// Icon names come from config for all three slots, whether equipped or not.
			resName[i] = XMLManager.Instance.EquipXmlClass.EquipDict[equipNo[i]].icon;  //装备资源名
		}
		
		for(int i = 0; i < 3; ++i) {
			for(int j = 0; j < mEquips[i].transform.childCount; ++j) {
				GameObject o = mEquips[i].transform.GetChild(j).gameObject;
				// Child names are tested in this order, so a child whose name contains "Sprite" is
				// handled as the icon even if it also contains a state word.
				if(o.name.Contains("Sprite")) {
					UISprite us = o.GetComponent<UISprite>();
					us.spriteName = resName[i];
					us.MakePixelPerfect();
					// Slots that are not equipped draw their icon at 0.2 alpha, and equipped slots
					// at full alpha, keeping the RGB color.
					if(!equipState[i].Equals(string.Empty)) {
						float r = us.color.r, g = us.color.g, b = us.color.b;
						us.color = new Vector4(r, g, b, 0.2f);
					}
					else {
						float r = us.color.r, g = us.color.g, b = us.color.b;
						us.color = new Vector4(r, g, b, 1f);
					}
					o.SetActive(true);
				}
				else if(o.name.Contains("Can")) {
					if(equipState[i].Equals("Can")) {
						o.SetActive(true);
					}
					else {
						o.SetActive(false);
					}
				}
				else if(o.name.Contains("Wei")) {
					if(equipState[i].Equals("Wei")) {
						o.SetActive(true);
					}
					else {
						o.SetActive(false);
					}
				}
				else if(o.name.Contains("Wu")) {
					if(equipState[i].Equals("Wu")) {
						o.SetActive(true);
					}
					else {
						o.SetActive(false);
					}
				}
				else if(o.name.Contains("Mix")) {
					if(equipState[i].Equals("Mix")) {
						o.SetActive(true);
					}
					else {
						o.SetActive(false);
					}
				}
				else if(o.name.Contains("Kuang")) {
					// Equipped slots get a frame colored by quality, and others get the plain
					// "NormalFrame".
					if(equipState[i].Equals(string.Empty)) {
						int quality = XMLManager.Instance.EquipXmlClass.EquipDict[equipNo[i]].quality;
						UISprite sp = o.GetComponent<UISprite>();
						switch(quality) {
							case 1:
							sp.spriteName = "pinzhi-hui";
							break;
							case 2:
							sp.spriteName = "pinzhi-lv";
							break;
							case 3:
							sp.spriteName = "pinzhi-lan";
							break;
							case 4:
							sp.spriteName = "pinzhi-zi";
							break;
							case 5:
							sp.spriteName = "pinzhi-huang";
							break;
						}
					}
					else {
						UISprite sp = o.GetComponent<UISprite>();
						sp.spriteName = "NormalFrame";
					}
				} // 检查品质
			} // 装备层
		} // 装备格
	}
	
	/// <summary>
	/// Puts a color value into one of four bands and returns the band's base value and its NGUI
	/// color tag.
	/// </summary>
	void GetColor(int color, ref int colorLevel, ref string colorStr){
		// Below 2 gives 1, 2 to 3 gives 2, 4 to 6 gives 4, and 7 or more gives 7; for example,
		// color 5 gives band 4.
		if (color < 2) {
			colorLevel = 1;
		} else if (color >= 2 & color < 4) {
			colorLevel = 2;
		} else if (color >= 4 & color < 7) {
			colorLevel = 4;
		}else if (color >= 7){
			colorLevel = 7;
		}
		
		
		if (colorLevel == 1) { //白色
			colorStr = "[82746a]";
		} else if (colorLevel == 2) { //绿色
			colorStr = "[7aaa05]";
		} else if (colorLevel == 4) { //蓝色
			colorStr = "[449abd]";
		} else if (colorLevel == 7) { //紫色
			colorStr = "[916cbd]";
		}
	}
    /// <summary>
    /// Fills the hero name, the troop name, the level, the two stat labels and the label color
    /// sprite.
    /// </summary>
    void SetLabels()
    {
        string HeroNo = mHeroSeries.Data.no;
        int heroColor = mHeroSeries.Data.color;
        int colorLevel = 0;
        string colorStr = string.Empty;
        GetColor(heroColor, ref colorLevel, ref colorStr);
		string HeroLocText =  XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(mHeroSeries.Data.name);

		// The distance above the band base is shown as a suffix; for example, color 5 in band 4
		// adds the band tag and "+1" after the name.
		int change = heroColor - colorLevel;
		if (change != 0) {
			HeroLocText += colorStr + "+" + change;
		}
		
		
		mNameLbl.text = HeroLocText;

        TroopConfigItemData tData = XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[mHeroSeries.ServerData.getSoldierNo().ToString()];
        string troopNameRaw = tData.Name;
        int troopColor = tData.Color;
        int troopColorLevel = 0;
        string troopColorStr = string.Empty;
        GetColor(troopColor, ref troopColorLevel, ref troopColorStr);

        string troopLocText = LocalizationManager.Instance.GetLocText(troopNameRaw);
        int change2 = troopColor - troopColorLevel;
        // Unlike the hero name, the troop name is always wrapped in its band color, and it gets
        // "+n" only when its color is above the band base.
        mTroopNameLbl.text = troopColorStr + troopLocText + (change2 == 0 ? string.Empty : "+" + change2);

        int[] datas = new int[2];
        if (mHeroSeries.hasOwned) {
            // Owned heroes use stats at their current level plus the health, guide and attack of
            // equipped slots; a value of -1 adds nothing.
            XMLManager.Instance.HeroXmlVOClass.CalcaulatePropertiesByLevel(HeroNo, mHeroSeries.ServerData.getHeroLevel(), out datas);
            int Test_Hp = 0;
            int Test_Guild = 0;
            int Tast_AP = 0;
            for(int i = 0; i < 3; ++i) {
                if(equipState[i].Equals(string.Empty)) {
                    int Hp = XMLManager.Instance.EquipXmlClass.EquipDict[equipNo[i]].health;
                    int Guild = XMLManager.Instance.EquipXmlClass.EquipDict[equipNo[i]].guide;
                    int AP = XMLManager.Instance.EquipXmlClass.EquipDict[equipNo[i]].attack;
                    if(Hp != -1) {
                        Test_Hp += Hp;
                    }
                    if(Guild != -1) {
                        Test_Guild += Guild;
                    }
                    if(AP != -1) {
                        Tast_AP += AP;
                    }
                }
            }
            mPropertyLabels[0].text = mHeroSeries.ServerData.getHeroLevel().ToString();
            // For example, base 100 with 20 equipped health reads "100(+20)", with the bonus in
            // the green NGUI color tag.
            mPropertyLabels[1].text = datas[0].ToString() + (Test_Hp == 0 ? string.Empty : "[009933](+" + Test_Hp + ")[-]");
            // The second label shows its base value plus all three equipment bonuses added into a
            // single number.
            mPropertyLabels[2].text = (datas[1] + Test_Hp + Test_Guild + Tast_AP).ToString();

            Debug.Log(datas[0]);
		}
		else {
			// Heroes that are not owned show their level 1 stats without equipment bonuses.
			XMLManager.Instance.HeroXmlVOClass.CalcaulatePropertiesByLevel(HeroNo, 1, out datas);
			mPropertyLabels[0].text = "1";
			mPropertyLabels[1].text = datas[0].ToString();
			mPropertyLabels[2].text = datas[1].ToString();
		}
		UISprite LabelSprite = mLabelColor.GetComponent<UISprite>();
		if(LabelSprite != null){
			// The hero's labelColor value picks the sprite through the color config, which
			// receives the sprite by reference.
			XMLManager.Instance.HeroColorConfigClass.SetColorLable(mHeroSeries.Data.labelColor.ToString(),ref LabelSprite);
		}
	}
	
	
	
	/// <summary>
	/// Sends the hero model its star level, color and Aka value, and sets the troop sprite from the
	/// soldier config.
	/// </summary>
	private void SetHeroSoliderAnimation(){
		// Parsing and printing the number normalizes the string, so "007" becomes "7".
		int heroNo = int.Parse(mHeroSeries.Data.no);
		String heroNoStr = heroNo.ToString();
		HMC.SetData(mHeroSeries.Data.startLevel, mHeroSeries.Data.color, int.Parse(mHeroSeries.Data.Aka), heroNoStr);
		
		int soldierNo = mHeroSeries.ServerData.getSoldierNo();
		
		// Two lookups: the troop config gives a resource number, and the troop resource config
		// turns it into a sprite name.
		string soldierResNo = XMLManager.Instance.TroopConfigXmlClass.TroopConfigDict[soldierNo.ToString()].Icon;  //士兵资源No
		string spriteName = XMLManager.Instance.TroopResConfigXmlClass.GetTroopResConfigData(int.Parse(soldierResNo)).SpriteName;
		mTroop.transform.GetChild(0).GetComponent<UISprite>().spriteName = spriteName.ToString();
		mTroop.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
	}
	
	/// <summary>
	/// Fills the three skill slots in order; the descriptions read equipState, so NewSetEquips must
	/// have run first.
	/// </summary>
	void SetSkills(){
		string heroNo = mHeroSeries.Data.no;
		HeroItemData heroData = XMLManager.getInstance().HeroXmlVOClass.HeroDict[heroNo];
		
		Debug.Log (heroNo);
		
		setSkill1(heroData);
		setSkill2(heroData);
		setSkill3(heroData);
	}
	
	/// <summary>
	/// Slot 0 shows the hero's main skill, locked or unlocked according to the first LockInfo
	/// entry.
	/// </summary>
	private void setSkill1(HeroItemData hero) {
		string desc = string.Empty;
		int type = 0;
		
		string skillNo = hero.showSkillNo;
		HeroSkillData skillData = XMLManager.Instance.HeroSkillXmlClass.GetHeroSkill(skillNo);

        string[] infos = hero.LockInfo.Split(new char[] { ';' });//0,0;1,20;2,10
        string[] info = infos[0].Split(new char[] { ',' }); //0,0

		// First field 1 means unlocked; any other value shows the second field as a localized lock
		// message and marks the slot banned.
		if(int.Parse(info[0])!= 1) {
			type = -1; //目前级别
			desc = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(info[1]);
		}
		else {
			type = 1;
			if(skillData == null) {
				Debug.LogError("英雄技能配表有误，"+ skillNo);
			}
			desc = getSkillDesc1(skillData);
		}
		
		SetSkillAtIndex(0, type, skillData.Name, skillData.Icon, desc);
		mSkillItems[0].transform.parent.gameObject.SetActive(true);
	}
	
	//desc raw: A;B;C,D,E,F,G  A是type，根据type来决定后面的参数个数。
	private string getSkillDesc1(HeroSkillData skillData) {
		if(skillData == null) {
			Debug.LogError("英雄技能配表有误，"+ skillData+" 无法查到");
		}
		int type = skillData.ValueType;
		// With the "EN" language the type becomes 0, so the template is returned without any
		// values filled in.
		if(PlayerPrefsManager.Instance.GetLanguage().Equals("EN"))
		{
			type = 0;
		}
		// Only the first comma-separated part of Description is used, as the localization key of
		// the template.
		string[] descRaw = skillData.Description.Split(',');
		string result = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(descRaw[0]);
		int Attack = mHeroSeries.ServerData.getPower();
		float Mul = XMLManager.Instance.FightProXmlClass.GetText("FightPro").AttackSkillMul;
        int Test_Attack = 0;
        // Attack from equipped slots is summed into a separate green bonus shown after the main
        // value.
        for(int i = 0; i < 3; ++i) {
            if(equipState[i].Equals(string.Empty)) {
                int AP = XMLManager.Instance.EquipXmlClass.EquipDict[equipNo[i]].attack;
                if(AP != -1) {
                    Test_Attack += AP;
                }
            }
        }
		// Each value is (int)(power × coefficient × Mul + base); for example, power 100,
		// coefficient 0.5, Mul 2 and base 10 give 110, and an equipment attack of 20 gives the
		// bonus (int)(20×0.5×2+10+1) = 31, printed as "31.0" by the F1 format.
		switch(type) {
			case 0: //无参效果
			break;

			case 1: //持续伤害
			result = string.Format(result, (int)(Attack*skillData.HurtHpMul*Mul + skillData.StartHurtHp) +
                (Test_Attack == 0 ? string.Empty : "[009933](+" + ((int)(Test_Attack * skillData.HurtHpMul * Mul + skillData.StartHurtHp + 1f)).ToString("F1") + ")[-]")
                );
			break;
			case 2: //单次伤害
			result = string.Format(result, (int)(Attack*skillData.TimeHurtHpMul*Mul + skillData.TimeHurtHp) +
                (Test_Attack == 0 ? string.Empty : "[009933](+" + ((int)(Test_Attack * skillData.TimeHurtHpMul * Mul + skillData.TimeHurtHp + 1f)).ToString("F1") + ")[-]")
                );
			break;
			case 3: //持续加血
			result = string.Format(result, (int)(Attack*skillData.AddHpMul*Mul + skillData.StartAddHp) +
                (Test_Attack == 0 ? string.Empty : "[009933](+" + ((int)(Test_Attack * skillData.AddHpMul * Mul + skillData.StartAddHp + 1f)).ToString("F1") + ")[-]")
                );
			break;
			case 4: //单次加血
			result = string.Format(result, (int)(Attack*skillData.TimeAddHpMul*Mul + skillData.TimeAddHp) +
                (Test_Attack == 0 ? string.Empty : "[009933](+" + ((int)(Test_Attack * skillData.TimeAddHpMul * Mul + skillData.TimeAddHp + 1f)).ToString("F1") + ")[-]")
                );
			break;
			case 5: //伤害+增加
			// Type 5 fills two placeholders, the damage over time value and the single-hit value;
			// any type not listed returns the template unformatted.
			result = string.Format(result,(int)(Attack*skillData.HurtHpMul*Mul+skillData.StartHurtHp) +
                (Test_Attack == 0 ? string.Empty : "[009933](+" + ((int)(Test_Attack * skillData.HurtHpMul * Mul + skillData.StartHurtHp + 1f)).ToString("F1") + ")[-]"),
			        (int)(Attack*skillData.TimeHurtHpMul*Mul + skillData.TimeHurtHp) +
                (Test_Attack == 0 ? string.Empty : "[009933](+" + ((int)(Test_Attack * skillData.TimeHurtHpMul * Mul + skillData.TimeHurtHp + 1f)).ToString("F1") + ")[-]"));
			break;
		}
		
		return result;
	}
	
	/// <summary>
	/// Slot 1 shows the buff skill and is hidden when the config has none; its lock state also
	/// comes from the first LockInfo entry.
	/// </summary>
	private void setSkill2(HeroItemData hero) {
		string desc = string.Empty;
		int type = 0;
		
		string skillNo = hero.BuffSkill;
		HeroBuffSkillData skillData = XMLManager.Instance.HeroBuffSkillClass.GetHeroBuffSkill(skillNo);

		if(skillData != null) {
            string[] infos = hero.LockInfo.Split(new char[] { ';' });
            string[] info = infos[0].Split(new char[] { ',' });

			if(int.Parse(info[0])!= 1) {
				type = -1;
				desc = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(info[1]);
			}
			else {
                int Test_Guild = 0;
                for(int i = 0; i < 3; ++i) {
                    if(equipState[i].Equals(string.Empty)) {
                        int Guild = XMLManager.Instance.EquipXmlClass.EquipDict[equipNo[i]].guide;
                        if(Guild != -1) {
                            Test_Guild += Guild;
                        }
                    }
                }
				type = 1;
				// The value is the hero's guild value times GuideMul, truncated; for example, 50 ×
				// 1.5 gives 75, and the equipped guide bonus is added in green.
				float raw = mHeroSeries.ServerData.getGuild()*hero.GuideMul;
				string value = ((int)raw).ToString();
				desc = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(skillData.Desc);
				desc = string.Format(desc, value + (Test_Guild == 0 ? string.Empty : "[009933](+" + ((int)(Test_Guild * hero.GuideMul + 1f)).ToString("F1") + ")[-]"));
			}
			SetSkillAtIndex(1, type, skillData.Name, skillData.Icon, desc);
		}
		mSkillItems[1].transform.parent.gameObject.SetActive(skillData != null);
	}
	/// <summary>
	/// Slot 2 shows the ring skill; its lock state comes from the third LockInfo entry, so LockInfo
	/// needs at least three entries.
	/// </summary>
	private void setSkill3(HeroItemData hero) {
		int type = 0;
		string skillNo = hero.RingSkillNo;
		
		string desc = string.Empty;
		string name = string.Empty;
		string icon = string.Empty;
		
		// A skill number of -1 leaves type 0, which SetSkillAtIndex draws as an empty locked slot.
		if(int.Parse(skillNo) != -1) {
			HeroSkillData data = XMLManager.Instance.HeroSkillXmlClass.GetHeroSkill(skillNo);
			name = hero.RingSkillName;
			icon = data.Icon;
			
			string[] infos = hero.LockInfo.Split(new char[] { ';' });
			string[] info = infos[2].Split(new char[] { ',' });

			if(int.Parse(info[0])!= 1) {
				type = -1; //目前级别
				desc = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(info[1]);
			}
			else {
				type = 1;
				desc = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(data.Description);
			}
		}
			
		SetSkillAtIndex(2, type, name, icon, desc);
		mSkillItems[2].transform.parent.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Hides only the parent of skill slot 0; the skill setters turn the parents back on.
	/// </summary>
	private void HideSkills() {
		mSkillItems[0].transform.parent.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// state 0 hides the icon, title and info and shows the ban and lock sprites; -1 shows the
	/// content with the ban sprite; 1 shows the content alone.
	/// </summary>
	private void SetSkillAtIndex(int index, int state, string name, string sprite, string desc){
		Transform icon = mSkillItems[index].FindChild("icon");
		Transform info = mSkillItems[index].FindChild("info");
		Transform title = mSkillItems[index].FindChild("title");
		Transform ban = mSkillItems[index].FindChild("Sprite (jinyong)");
        Transform suo = mSkillItems[index].FindChild("Sprite (suo)");
		if(state == 0) {
			icon.gameObject.SetActive(false);
			info.gameObject.SetActive(false);
			title.gameObject.SetActive(false);
			ban.gameObject.SetActive(true);
            suo.gameObject.SetActive(true);
		}
		else {
			icon.GetComponent<UISprite>().spriteName = sprite;
			title.GetComponent<UILabel>().text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(name);
			info.GetComponent<UILabel>().text = desc;
			
			icon.gameObject.SetActive(true);
			info.gameObject.SetActive(true);
			title.gameObject.SetActive(true);
            suo.gameObject.SetActive(false);
			if(state == -1) {
				ban.gameObject.SetActive(true);
			}
			else if(state == 1) {
				ban.gameObject.SetActive(false);
			}
		}
	}
	//面板事件
	public override void NotifyOnClick(GameObject sender) {
		//Equip
		if(sender.name.Contains("Equip")) {
			// Branches match by substring in this order, so a name holding several keys goes to
			// the first that matches. The slot index is the last character of the name, such as
			// "Equip2" giving 2, which supports only indexes 0 to 9.
			int dex = int.Parse(sender.name[sender.name.Length-1].ToString());
			UIEquip.RequireShowEquipmentByNo(int.Parse(equipNo[dex]), mHeroSeries.ServerData.getHeroId(), this, dex);
		}
		// Go to TroopLevelUp
		else if(sender.name.Contains("QiangHuaBtn")) {
			// Init runs after the switch and reads mCachedHeroSeries, which OnExit fills from
			// mHeroSeries.
			Parent.SwitchUICTo(mUITroopLevelUp);
			mUITroopLevelUp.Init(mCachedHeroSeries, mNameLbl.text);
		}
		//Go to LevelUp
		else if(sender.name.Contains("LevelUpBtn")) {
			UIC_7_LevelUp TargetUIC = Parent.GetComponent<UIC_Root>().GetUICByType(typeof(UIC_7_LevelUp)) as UIC_7_LevelUp;
			// The hero id must be set on the target panel before it is switched to.
			TargetUIC.HEROID = mHeroSeries.ServerData.getHeroId();
			Parent.SwitchUICTo(TargetUIC);
		}
		//fragment upgrade btn
		else if(sender.name.Contains("EvolutionBtn")) {
			if(mEvolutionBtn) {
				string str = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("4-68-6");
				// The cost is read from the target hero's config and kept for the QueDing confirm
				// click that sends the request.
				mCostCoinNum = int.Parse(XMLManager.Instance.HeroXmlVOClass.HeroDict[mCreateHeroNo.ToString()].FragmentUpdateCostCoinNum);
				tishiLabel.text = string.Format(str, mCostCoinNum);
				Tishi.SetActive(true);
			}
			else {
				PromptManager.Instance.ShowText("碎片数量不足，无法升阶！", false, null);
			}
		
		}
		//Get Hero's Fragment
		else if(sender.name.Contains("PatchBtn")) {
			// Passes the slider text, such as "12/20", and the fragment number to the fragment
			// source panel.
			string ppp = mSlider.GetComponentInChildren<UILabel>().text;
			HeroPatchWay getHeroPatch = getHeroPatchWay.GetComponent<HeroPatchWay>();
			getHeroPatch.Init(mHeroSeries,ppp, mFragmentNo.ToString());     //更新PatchNO
			getHeroPatch = null;
		}
		//fully equip btn
		else if(sender.name.Contains("ZhuanZhiBtn")) {
			// Computed again from equipState instead of reading mZhuanZhiBtn, because RefreshEquip
			// updates the states but not that flag.
			bool checkAllEquipment = false;
			for(int i=0; i<3; i++){
				if(equipState[i] != string.Empty)
				{
					checkAllEquipment = false;
					break;
				}
				checkAllEquipment = true;
			}
			if(checkAllEquipment) {
				// Requests are sent only while no upgrade reply is pending.
				if(!opEquipmentUpgradeOn && !opFragmentUpgradeOn) {
					TryUpgradeHeroWithFullEquipments();	
				}
			}
			else {
				PromptManager.Instance.ShowText("装备未完全，无法转职！", false, null);
			}
		}
		//confirm fragment Btn
		else if(sender.name.Contains("QueDing")) {
			if(!opEquipmentUpgradeOn && !opFragmentUpgradeOn) {
				// Sets the flag before sending; the 41244 handler clears it on success or on an
				// error code.
				opFragmentUpgradeOn = true;
				PromptManager.Instance.ShowConnectToServer();
                UpgradeHeroByFragmentReq req = new UpgradeHeroByFragmentReq();
                // The request uses fields set earlier by SetFragment and by the EvolutionBtn
                // click, so it relies on that order.
                req.setCostCoinNum(mCostCoinNum);
                req.setCreateHeroNo(mCreateHeroNo);
                req.setFragmentNo(mFragmentNo);
                req.setFragmentNum(mFragmentNum);
                NetUtils.Send(41243, req, true);
				Tishi.SetActive(false);
			}
		}
		//cancle fragment Btn
		else if(sender.name.Contains("Cancle")) {
			// Closes the confirm box without sending anything.
			Tishi.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sends request 41241 with only the hero id; the reply arrives through the 41242 listener
	/// added in OnEnter.
	/// </summary>
	private void TryUpgradeHeroWithFullEquipments() {
		opEquipmentUpgradeOn = true;
		PromptManager.Instance.ShowConnectToServer();
		UpgradeHeroByEquipReq req = new UpgradeHeroByEquipReq();
		req.setHeroId (mHeroSeries.ServerData.getHeroId());
		NetUtils.Send(41241, req, true);
	}
	
    /// <summary>
    /// Searches the player's hero list one entry at a time and returns the first hero whose number
    /// matches, or null.
    /// </summary>
    private QueryHeroInfoRe GetHeroInfoFromHeroId(long heroNo)
    {
        QueryHeroInfoRe tempServerData = null;
        foreach (QueryHeroInfoRe serverHeroData in Client.Instance().Data.HeroInfoList) //寻找服务器端该英雄的数据
        {
			Debug.Log ("have" + serverHeroData.getHeroNo());
			// Matches by getHeroNo, so the argument is a hero number even though the parameter
			// reads as an id.
			if (serverHeroData.getHeroNo() == heroNo)
			{
				tempServerData = serverHeroData;
				break;
			}
        }
        // A hero that is not found only logs an error, and the caller receives null.
        if (tempServerData == null) //还未拥有输出错误信息
        {
            Debug.LogError("找不到该英雄No;" + heroNo);
        }
        return tempServerData;
    }
}
