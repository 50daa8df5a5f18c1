/*
 * Runs a chapter's sub-level selection screen. Start checks for an intro plot and then calls Init,
 * which reads chapter config, wires the buttons and calls ReFresh; ReFresh sets each SubLevel's
 * state from the player's progress and then places and fills the CarbonStars widgets.
 * OpenManyStars plays star animations once when role data asks for it. Update polls progress every
 * 31 frames and refreshes on change. While a plot plays, StartMovie stops that polling and hides
 * the side panels until PlotEnd calls EndMovie, which runs Init again.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class SubCarbonUI : MonoBehaviour {

	public GameObject UILabel = null;
	
	public GameObject SubContainer;
	
	public GameObject LevelContainer;
	
	private List<SubLevel> mLevels = new List<SubLevel>();
	
	//当前的战役数
	private int currentLevel=1;

	public Transform Arrow;
	
	public GameObject ReturnBtn;
    
    public GameObject ReturnMainBtn;

    public GameObject StarExchangeHeroBtn; 

    public UIC_ExchangeHero ExchangeHero;
	
	List<string> urlRes =new List<string>();

//是否正在播放客户端表现
	private bool mIsTweening = false;

	/// <summary>
	/// Highest sub-level the player has reached, copied from role data; Update compares against it
	/// to detect progress.
	/// </summary>
	private int mSubCarbonIndex = 1;
	
	public Dictionary<string,int> _InfiniteLevType =new Dictionary<string, int>();

	List<SubCarbonData> mListSub = null;

	public CarbonInfoShow CIS;

	public GameObject CarbonStarsObject;
	private List<CarbonStars> m_CarbonStarsList;
	private float mClickTime;

	public GameObject Top;
	public GameObject Levels;
	public GameObject Left;
	private bool canBack=true;

	public UILabel Star;
    public static bool isWay;
	// Use this for initialization
	public static  int index;
	
	public GameObject mPaticle;

	/// <summary>
	/// Static total of earned stars on this screen, reset each time InitCarbonStars runs.
	/// </summary>
	static int StarNum =0 ;
	void Start ()
	{
		//光效 IOS高端机型开启
		if (GameConfig.Instance.DeviceLevel == 3 && mPaticle != null)
		{
			mPaticle.SetActive(true);
		}

		// CheckIfTherePlot sets clickCarbonIsFirst, which the next check reads, so this call must
		// come first.
		this.CheckIfTherePlot ();
		this.Init ();
		if (RoleDataService.Instance.clickCarbonIsFirst) {
			this.StartMovie();
		}
	}
	
	void OnDestroy(){

		UILabel = null;
		SubContainer = null;
		LevelContainer =null;
		Arrow=null;
		ReturnBtn=null;
        ReturnMainBtn=null;
        StarExchangeHeroBtn=null;
		for(int i =0;i<mLevels.Count;i++){
			mLevels[i] = null;
		}
		mLevels.Clear();
		mLevels = null;
		mListSub = null;
		CIS=null;
		CarbonStarsObject=null;
		Top=null;
		Levels=null;
		Left=null;
		Star=null;
		mPaticle=null;
		
		for(int i = 0; i< m_CarbonStarsList.Count;i++)
		{
			m_CarbonStarsList[i] = null;
		}
		m_CarbonStarsList.Clear();
		m_CarbonStarsList = null;

	}

	private void CheckIfTherePlot(){
		// Plot id is 1100 plus the chapter index, e.g. chapter 4 uses 1104.
		bool flag = PlotManager.Instance.CanTriggerPlot(1100+RoleDataService.Instance.clickCarbonIndex);
		RoleDataService.Instance.clickCarbonIsFirst = flag;
		if(RoleDataService.Instance.clickCarbonIsFirst){
			PlotManager.Instance.PlotTrigger(1100+RoleDataService.Instance.clickCarbonIndex, PlotEnd);
		}
	}
	
	private void PlotEnd(int plotId){
		// Unity reports a destroyed object as false here, so a callback arriving after the screen
		// is gone does nothing.
		if(this){
			this.EndMovie();
		}
	}

	private void Init(){
		// Option 1 sends a fight request for the same sub-level, option 2 for the next one. The
		// option is reset to 0 so the second Init after a plot sends nothing.
		if(RoleDataService.Instance.FightEndOption ==1){
			SwitchLevel.Instance.ShowLoading();
			FightProxy.Instance.SetCISSCU(CIS,this);
			FightProxy.Instance.Send(RoleDataService.Instance.clickCarbonIndex,RoleDataService.Instance.clickSubIndex,1);
		}else if (RoleDataService.Instance.FightEndOption ==2) {
			SwitchLevel.Instance.ShowLoading();
			FightProxy.Instance.SetCISSCU(CIS,this);
			FightProxy.Instance.Send(RoleDataService.Instance.clickCarbonIndex,RoleDataService.Instance.clickSubIndex+1,1);
		}
		RoleDataService.Instance.FightEndOption = 0;
		// A scene name such as "X_3" gives chapter 3.
		currentLevel = int.Parse(SwitchLevel.Instance.CurrentLevel.Split('_')[1]);
		
		mSubCarbonIndex = RoleDataService.Instance.RoleCarbonData.SubCarbonIndex;
		CarbonData carbonData = XMLManager.getInstance().CarbonXmlClass.GetCarbon(RoleDataService.Instance.clickCarbonIndex.ToString());
		
		UILabel.GetComponent<UILabel>().text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(carbonData.name);		
		mListSub = carbonData.subCarbons;
		
		//注册按钮
		UIEventListener.Get(ReturnBtn).onClick = OnClickCloseSubCarbon;
        UIEventListener.Get(ReturnMainBtn).onClick = OnClickMain;
        UIEventListener.Get(StarExchangeHeroBtn).onClick = OnClickExchange;

        //剧情
        PlotManager.Instance.PlotTrigger(2100 + currentLevel, null);
		
		this.ExchangeHeroBtnIsShow();
		
		this.ReFresh();

		this.OpenManyStars();
		
		if (isWay){
			isWay = false;
			this.StartGameEquip();
		}
	}
	
	private void StartMovie(){
		UpdateExcute = false;
		Top.SetActive(false);
		Levels.GetComponent<UIPanel>().alpha = 1;
		Left.SetActive(false);
    }
	
	private void EndMovie(){
		iTween.Stop(SubContainer);
		UpdateExcute = true;
		Top.SetActive(true);
		Left.SetActive(true);
		// Running Init again rebuilds level states and reassigns the button handlers.
		this.Init();
        StartCoroutine(ShowLevels());
    }

    private IEnumerator ShowLevels()
    {
        UIPanel panle = this.Levels.GetComponent<UIPanel>();
        // Alpha rises 0.01 per frame, so a full fade from 0 takes 100 frames.
        while (panle.alpha < 1)
        {
            yield return null;
            panle.alpha = panle.alpha + 0.01f;
        }
    }
	
	/// <summary>
	/// Widgets are created only once, while the list is null, and only on levels whose number is a
	/// multiple of 3; in the player's current chapter they also stop at the reached sub-level, so
	/// reaching 7 gives widgets on levels 3 and 6. Later calls only refill them.
	/// </summary>
	void InitCarbonStars(){
		StarNum = 0;
		if(null == CarbonStarsObject)
		{
			return ;
		}

		if(null == m_CarbonStarsList)
		{
			m_CarbonStarsList = new List<CarbonStars>();

			for(int i = 0; i < this.mLevels.Count; i++)
			{
				string levelID = this.mLevels[i].gameObject.name;

				if(RoleDataService.Instance.RoleCarbonData.CarbonIndex>currentLevel)
				{
					if (int.Parse(levelID.Split('_')[1]) % 3 != 0)
					{
						continue;
					}
				}else{
					if( int.Parse(levelID.Split('_')[1]) %3 !=0 || int.Parse(levelID.Split('_')[1]) > RoleDataService.Instance.RoleCarbonData.SubCarbonIndex)
					{
						continue;
					}
				}

				GameObject starObj = Instantiate(CarbonStarsObject) as GameObject;
				CarbonStars starComp = starObj.GetComponent<CarbonStars>();
				starObj.AddComponent<UIPanel>();
				// The widget is parented under the level object, so later code reads the level
				// number from the parent's name.
				TaijiTools.AddChildTo(this.mLevels[i].transform, starObj.transform,
				                       new Vector3(0 ,-5, -60), Vector3.zero, new Vector3(1, 1, 1));

				m_CarbonStarsList.Add(starComp);

				starObj.SetActive(true);
			}
		}

		List<CarbonStarManager.StarData> starsInfosList 
			= CarbonStarManager.Instance.QuerySubCarbon(RoleDataService.Instance.clickCarbonIndex);
		if(starsInfosList.Count > m_CarbonStarsList.Count)
		{
		}
		for(int i = 0; i < m_CarbonStarsList.Count; i++)
		{
			int levelIndex 
				= int.Parse(m_CarbonStarsList[i].transform.parent.gameObject.name.Split('_')[1]);

			// Widgets on levels above 15 are hidden.
			if(levelIndex > 15 )
				{
			m_CarbonStarsList[i].gameObject.SetActive(false);
				}

			if(levelIndex - 1 < starsInfosList.Count)
			{
				// States 1, 2 and 3 show stars and add them to the total; a locked level in state
				// 0 hides its widget.
				int statue = m_CarbonStarsList[i].transform.parent.gameObject.GetComponent<SubLevel>().state;
				if(statue ==1 ||statue ==2 ||statue ==3)
				{
				int _CurrentStarCount = starsInfosList[levelIndex - 1].currentStarsInfo;
				int _MaxStarCount = starsInfosList[levelIndex - 1].maxStarsInfo;
				m_CarbonStarsList[i].SetStars(_CurrentStarCount, _MaxStarCount);

				StarNum+=_CurrentStarCount;
				}else
				m_CarbonStarsList[i].gameObject.SetActive(false);
			}
		}
		
		Star.text = StarNum.ToString();
	}
	
    private void OnClickCloseSubCarbon(GameObject go) {    	
		if(!canBack){
			return;
		}
		SubCarbonPreloadManager.Instance.Clear();
        SwitchLevel.Instance.Switch("CarbonMain");
    }
	
	private void OnClickMain(GameObject go){
		if(!canBack){
			return;
		}
		// The scene switch waits until the main city resources are ready, through
		// MainCityResReady.
		MainCityPreloadManager.Instance.StartLoad(MainCityResReady);
	}
	
	private void OnClickExchange(GameObject go){
		if(!canBack){
			return;
		}
		ExchangeHero.gameObject.SetActive(true);
	}
	
	void MainCityResReady(){
		SubCarbonPreloadManager.Instance.Clear();
		SwitchLevel.Instance.Switch("MainCity");
	}
	
	public void ReFresh(){
		// Level objects are collected and their click handlers attached only on the first call;
		// later calls reuse the list.
		if(mLevels.Count == 0){
			SubLevel[] subLevel = LevelContainer.GetComponentsInChildren<SubLevel>();
			for (int i=0;i<subLevel.Length;i++){
				string name= subLevel[i].gameObject.name;
				string[] levelName = name.Split('_');
                UIEventListener.Get(subLevel[i].Level1).onClick =OnClickSub;
				if(subLevel[i].Level2 != null){
                     UIEventListener.Get(subLevel[i].Level2).onClick =OnClickSub;
				}
				 
				mLevels.Add(subLevel[i]);
			}
		}
		
		int lastSubCrabon = 0;
		Debug.LogError("count:"+mLevels.Count);
		//开放的副本队列 
		for (int i=0;i<mLevels.Count;i++){	
			string name= mLevels[i].gameObject.name;
			// The level number comes after the '_' in the object's name.
			int index = Convert.ToInt32(name.Split('_')[1]);
			
			int needLevel = mListSub[index-1].needLevel;
			
            int pos = name.IndexOf("_");
            string param = name.Substring(pos + 1);
			
			// In a chapter the player has already passed, all of the first 15 positions are open:
			// multiples of 3 get state 3, the rest state 2.
			if(RoleDataService.Instance.RoleCarbonData.CarbonIndex>currentLevel){
				if(lastSubCrabon < i){
					lastSubCrabon = i;
				}
				
				if(i<=14){
					if (index % 3 != 0) {
						mLevels[i].gameObject.GetComponent<SubLevel>().SetState(2);
					}else {
						mLevels[i].gameObject.GetComponent<SubLevel>().SetState(3);
					}
				}
			}else{
				// In the current chapter, the reached level gets state 1, earlier ones 2 or 3, and
				// later ones 0. Positions past 15 show only once the reached sub-level is above
				// 15.
				if(i<=14){
					if(index == mSubCarbonIndex){
						mLevels[i].gameObject.GetComponent<SubLevel>().SetState(1);
						//等级提升
						PlotManager.Instance.PlotTrigger(5100+mSubCarbonIndex+(currentLevel-1)*15, null);
						if(lastSubCrabon < i){
							lastSubCrabon = i;
						}
						
					}else if (index < mSubCarbonIndex) {
						if (index % 3 != 0) {
							mLevels[i].gameObject.GetComponent<SubLevel>().SetState(2);
						}else {
							mLevels[i].gameObject.GetComponent<SubLevel>().SetState(3);
						}
						
						if(lastSubCrabon < i){
							lastSubCrabon = i;
						}
					}else {
						mLevels[i].gameObject.GetComponent<SubLevel>().SetState(0);
					}
				}else if(this.mSubCarbonIndex >15){
					mLevels[i].gameObject.SetActive(true);
					if(lastSubCrabon < i){
						lastSubCrabon = i;
					}
				}else{
					mLevels[i].gameObject.SetActive(false);
				}
			}
		}
		
		// Stars come last because InitCarbonStars reads the states set above.
		InitCarbonStars();
	}
	
	void OnClickSub(GameObject go){
		float CurrTime = Time.time;
		// Clicks within 1.2 seconds of the last accepted one are ignored.
		if(CurrTime - mClickTime < 1.2f){ return; }else{ mClickTime = CurrTime; }
		
		this.StartGame(go);
	}
	
	void StartGame(GameObject go){
		// The guide arrow hides when the clicked level matches the static index.
		if(index == Convert.ToInt32(go.name.Split('_')[1])){
			Arrow.gameObject.SetActive(false);
		}
		Debug.Log("click:" + go.name);
		RoleDataService.Instance.clickSubIndex = Convert.ToInt32(go.name.Split('_')[1]);
		CIS.ShowCarbonInfo(this);
	}
	
	public void StartGameEquip(){
		// Places the arrow 40 units above the child named "Level_" plus the selected sub-level
		// number.
		Vector3 pos = LevelContainer.transform.FindChild("Level_" + RoleDataService.Instance.clickSubIndex).localPosition;
		float x = pos.x;
		float y = pos.y + 40;
		Arrow.localPosition = new Vector3(x, y,-400f);
		Arrow.gameObject.SetActive(true);
	}

	public void EnterSubCarbon()
	{
		FightProxy.Instance.SetCISSCU(CIS, this);
		FightProxy.Instance.Send(RoleDataService.Instance.clickCarbonIndex, RoleDataService.Instance.clickSubIndex, 1);
	}
	
	// Update is called once per frame
	void Update () {
		if(!UpdateExcute){return;}
		// The counter runs 0 to 30, so progress is checked once every 31 frames.
		if(CheckUpdateCarbon < 30)
		{
			CheckUpdateCarbon++;
		}
		else
		{
			CheckUpdateCarbon = 0;
			if(mSubCarbonIndex != RoleDataService.Instance.RoleCarbonData.SubCarbonIndex)
			{
			    mSubCarbonIndex = RoleDataService.Instance.RoleCarbonData.SubCarbonIndex;
				ReFresh();
			}

		}

	}

	/// <summary>
	/// Hides the exchange button when the chapter has no star exchange settings or no exchange
	/// data; otherwise its state is left unchanged.
	/// </summary>
	void ExchangeHeroBtnIsShow()
	{
		int carbonIndex = RoleDataService.Instance.clickCarbonIndex;
		CarbonStarExchange carbonStarExchange = XMLManager.Instance.CarbonStarExchangeXmlClass.GetSettingsDict(carbonIndex);
		if (null == carbonStarExchange)
		{
			StarExchangeHeroBtn.SetActive(false);
			return;
		}
		
		StarExchangeData starExchange = carbonStarExchange.GetStarExchange();
		if (null == starExchange)
		{
			StarExchangeHeroBtn.SetActive(false);
			return;
		}
	}

	int CheckUpdateCarbon = 0;
	
	private bool UpdateExcute = true;
	
	void OpenManyStars(){
		if(!RoleDataService.Instance.OpenManyStars){
			return;
		}
		// The flag is cleared so the animation plays only once per request.
		RoleDataService.Instance.OpenManyStars = false;
		
		List<CarbonStarManager.StarData> starsInfosList = CarbonStarManager.Instance.QuerySubCarbon(RoleDataService.Instance.clickCarbonIndex);
		
		for(int i = 0; i < m_CarbonStarsList.Count; i++)
		{

			int levelIndex = int.Parse(m_CarbonStarsList[i].transform.parent.gameObject.name.Split('_')[1]);
			if(levelIndex-1 >= starsInfosList.Count)
			{
				continue;
			}
			
			int statue = m_CarbonStarsList[i].transform.parent.gameObject.GetComponent<SubLevel>().state;
			if(statue ==1 ||statue ==2 ||statue ==3)
			{
			int _CurrentStarCount = starsInfosList[levelIndex - 1].currentStarsInfo;
			int _MaxStarCount = starsInfosList[levelIndex - 1].maxStarsInfo;
				// Only levels with three obtainable stars animate, and SetStars is reapplied only
				// on every third widget by list position.
				if(_MaxStarCount!=3){
					continue;
				}
			m_CarbonStarsList[i].ShowAnimation();
				if( (i+1) %3 ==0){
			m_CarbonStarsList[i].SetStars(_CurrentStarCount, _MaxStarCount);
				}
			}
		}
	}
}
