/*
 * Drives an arena screen built with Unity and NGUI. Network handlers are registered in Awake and
 * removed in OnDestroy. Each OnEnable resets the panels and sends two requests: one for the
 * player's own rank list and one for a match. Clicks arrive through NotifyOnClick, which picks a
 * branch from a substring of the clicked object's name and then switches the visible panel with
 * RotateTo, sends a request, or opens a reward or role popup. The Server-prefixed handlers build
 * ranking rows from prefabs into two UIGrids, update the fight-count label or start a looping
 * search animation; mArenaRankType must be set before a rank request goes out, because the shared
 * reply handler reads it to choose which list the reply fills.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 无限战场界面
/// </summary>
public class AreanViewController : NotifyOnClickRoot {

    public GameObject UIROOT;
	
	public GameObject RANKROOT;

    public GameObject RMBROOT;
	
	public GameObject KingcraftROOT;

    public GameObject SELFROOT;

    public GameObject selfRankPrefab;

    public UIGrid selfRankGrid;

    public GameObject topRankPrefab;

    public UIGrid topGrid;

    /// <summary>
    /// Overlay shown by Block and hidden by UnBlock; mBlocked mirrors whether it is up and is
    /// checked by RequireData.
    /// </summary>
    public GameObject mBlockingObj;
    public GameObject mTitle;


    public bool mBlocked;

    public RankType mRankType;

    public bool mHasInited;
    public BattlePromptFormation battlePrompt;

    public ArenaReward arenaReward;
    public GameObject mbattlePrompt;

    public GameObject mArenaReward;

    public int mArenaRankType;  //Rank的类型 1、自己排行 2、前三战士

    public HeroFormation HeroFormationUI;
	
	private int mRadio = 50;  //圆环半径
	public GameObject mMatching;
	private GameObject  mSearch;
	private UISprite mPic;
	private Vector3 mStartVec;
	private Vector3 mEndVec;
	/// <summary>
	/// Static, so its value is shared by every instance and survives the view being disabled. It is
	/// written only from the count carried in a successful match reply, and TryStartBattle reads it
	/// to choose between starting a fight and offering to buy more.
	/// </summary>
	public static int leftFightTimes =0;
	
	public ShopRootViewController mShopRootController;
    public MysteriousShopViewController mShopViewController;
	
	public UIC_20_Charge UIC_Charge;
	
	public MainUIController mMainCityUIC;
	
	public UIC_36_Vip mVipUIC;

    public UILabel EndDaysLabel;
    /// <summary>
    /// Seconds the Block overlay stays up before the scheduled UnBlock runs, unless RotateTo or the
    /// rank-list handler lifts it first.
    /// </summary>
    private float mBlockingTime = 1f;

    /// <summary>
    /// Starts at -1 so RequireData's comparison with the service's timestamp passes on first use.
    /// Later it holds either the floored Time.time of the last rank reply or the service's own
    /// timestamp.
    /// </summary>
    public int mLastRankTime = -1;

    private bool IsFront = true;

    /// <summary>
    /// Starts at SELF, matching what OnEnable shows; RotateTo ignores a request for the tab that is
    /// already current.
    /// </summary>
    public Tabs mCurTab = Tabs.SELF;

    /// <summary>
    /// Strings cycled through EndDaysLabel. Index 0 is the remaining-time text, a second entry is
    /// appended when the activity flag is on, and k counts ChangeLabel ticks into this list.
    /// </summary>
    private List<string> ActivityStr = new List<string>();
    private int k = 0;
    public UISprite MysteryBlessIcon;
    public UILabel MysteryBlessDesc;
    public GameObject MysterBlessRoot;
    /// <summary>
    /// Last self-rank reply. openRoleInfo indexes into it by row name, and the M-RankBtn branch
    /// re-requests only while it is still null; msPanTopRankResp holds the last top-list reply.
    /// </summary>
    public SpanGymRankResp msPanGymRankResp;
    public SpanGymRankResp msPanTopRankResp;
    /// <summary>
    /// Rows currently instantiated in each grid; both lists are destroyed and replaced on every
    /// rebuild.
    /// </summary>
    private List<GameObject> myRankList = new List<GameObject>();
    private List<GameObject> topRankList = new List<GameObject>();

    public UILabel MyForceCost;

    public UILabel m_CoinLabel;
    public UILabel m_HuiZhangLabel;

    public UISprite[] TabsBg;
    /// <summary>
    /// NotifyOnClick swaps these two sprite names between TabsBg[0] and TabsBg[1]: M-RankBtn gives
    /// TabsBg[0] the first name and TabsBg[1] the second, and R-Top4Btn does the reverse.
    /// </summary>
    public string[] TabsSPN = new string[]
    { 
        "button_up",
        "button_over"
    };

    public GameObject EnterBtn;
    public GameObject RMBBtn;
    public GameObject RTop3Btn;

    public GameObject BuyTimesRoot;
    public GameObject FreeTimesRoot;
    public UILabel LeftTimes_Buy;
    public UILabel LeftTimes_Free;
    public UILabel Cost_Buy;

    public enum RankType
    {
        SELF = 0,
        TOP = 1,
        BattlePrompt=2,
		Kingcraft = 3,
    }

    /// <summary>
    /// RotateTo maps each value to the root panels and buttons it shows. Shop hides the three main
    /// buttons; SELF, Kingcraft and Shop each activate their own root; TOP leaves the panels as
    /// they are.
    /// </summary>
    public enum Tabs
    {
        RMB = 0,
        SELF = 1,
        TOP = 2,
		Kingcraft =3,
        Shop = 4,
    }

    /// <summary>
    /// Mirrors Awake: the same two service delegates and four message ids must be removed here, or
    /// the dispatcher would keep calling handlers on a destroyed component. Inspector references
    /// are then cleared, and the activity text list is emptied and dropped.
    /// </summary>
    private void OnDestroy()
    {
        InfiniteBattleDataService.Instance.mRankListRespDelegate -= ServerRankListRespInfo;
        InfiniteBattleDataService.Instance.mRMBListRespDelegate -= ServerRMBListResp;
        Client.NetMessageDispather.removeEventListener(45138, ServerArenaChallengeResp);
        Client.NetMessageDispather.removeEventListener(45142, ServerRankListResp);
        Client.NetMessageDispather.removeEventListener(45152, ServerUnArenaChallengeResp);
        Client.NetMessageDispather.removeEventListener(45154, ServerAddArenaChallengeNumResp);
        UIROOT = null;
        RANKROOT = null;
        RMBROOT = null;
        mBlockingObj = null;
        MysteryBlessIcon = null;
        MysteryBlessDesc = null;
        MysterBlessRoot = null;
        MyForceCost = null;
        EndDaysLabel = null;
        mShopRootController = null;
        mShopViewController = null;
        EnterBtn = null;
        RTop3Btn = null;
        RMBBtn = null;
        BuyTimesRoot = null;
        FreeTimesRoot = null;
        LeftTimes_Buy = null;
        LeftTimes_Free = null;
        Cost_Buy = null;
        mSearch = null;
        mPic = null;
        mMatching = null;
        for (int i = 0; i < TabsBg.Length; i++)
        {
            TabsBg[i] = null;
        }
        if (ActivityStr != null) { ActivityStr.Clear(); ActivityStr = null; };
        
    }

    /// <summary>
    /// Subscribing in Awake rather than OnEnable keeps the handlers attached while the view is
    /// hidden, so replies still reach them when the view is inactive.
    /// </summary>
    private void Awake()
    {
        InfiniteBattleDataService.Instance.mRankListRespDelegate += ServerRankListRespInfo;
        InfiniteBattleDataService.Instance.mRMBListRespDelegate += ServerRMBListResp;
		Client.NetMessageDispather.addEventListener(45138, ServerArenaChallengeResp);
		Client.NetMessageDispather.addEventListener(45142, ServerRankListResp);
		Client.NetMessageDispather.addEventListener(45152, ServerUnArenaChallengeResp);
		Client.NetMessageDispather.addEventListener(45154, ServerAddArenaChallengeNumResp);
    }

	
    private void Start()
    {
        SELFROOT.SetActive(true);
    } 

    /// <summary>
    /// Public switch for the extra activity message. Turning it on takes effect only while
    /// ActivityStr holds just the remaining-time text, which stops a second copy of the message and
    /// a second repeating invoke from being added. Turning it off stops the rotation and shows
    /// entry 0 again.
    /// </summary>
    public void OnActivity7Update(bool v)
    {
        if (v)
        {
            if (ActivityStr.Count == 1)
            {
                ActivityStr.Add("每日累计挑战5次，可获得20000金币，通过邮件发送。");
                k = 0;
                this.InvokeRepeating("ChangeLabel", 4f, 4f);
            }
        }
        else
        {
            // CancelInvoke without arguments cancels every pending Invoke on this component,
            // including ChangePic, UnBlock and ReleaseCancelRequest, not only ChangeLabel.
            this.CancelInvoke();
            if(ActivityStr != null && ActivityStr.Count > 0 && EndDaysLabel != null)
                EndDaysLabel.text = "[452916]" + ActivityStr[0];                
        }
    }

    /// <summary>
    /// Re-entry resets the screen to the self-rank tab. mArenaRankType is set to 1 before the rank
    /// request goes out, so ServerRankListResp routes the reply into the self list; the match
    /// request is sent in the same pass.
    /// </summary>
    private void OnEnable()
    {
        UIROOT.SetActive(true);

        mArenaRankType = 1;
        SpanGymRankReq msgReq = new SpanGymRankReq();
        msgReq.setRankType(Convert.ToByte(mArenaRankType));
        msgReq.setUid(RoleDataService.Instance.M_RoleData.m_RoleUID);
        NetUtils.Send(45141, msgReq, true);

        // matching the others at the same time。
        SpanMatchReq msg = new SpanMatchReq();
        msg.setHeroIds(string.Empty);
        msg.setMatchFlag(3);
        NetUtils.Send(45137, msg, true);
		

        RANKROOT.SetActive(false);
        RMBROOT.SetActive(false);
		KingcraftROOT.SetActive(false);

        EnterBtn.SetActive(true);
        RMBBtn.SetActive(true);
        RTop3Btn.SetActive(true);

        IsFront = true;

        mRankType = RankType.SELF;

        SELFROOT.SetActive(true);

        mCurTab = Tabs.SELF;

        // The settings dictionary indexer throws if the key is absent, so this key must exist in
        // the settings data before the view can open.
        String cost = XMLManager.Instance.SettingsXmlClass.SettingsDict["InfiniteBattleForceCostValue"].Value;
        MyForceCost.text = "[452916]"+String.Format(LocalizationManager.Instance.GetLocText("4-54-9"), cost);

        // 隐藏祝福信息
        MysterBlessRoot.SetActive(false);

        // Chooses between the free-times and buy-times widgets using the role data held at this
        // moment.
        LeftTimesCheck();

        if (UserGuide.Instance != null && UserGuide.Instance.MAINCITY != null && !UserGuide.Instance.NeedShowOut(global::UserGuide.STEP.SSS_GuideEnd))// 斗技场相关引导逻辑
        {
            UserGuide.Instance.MAINCITY.CheckAndShowWhileEnterJJCUI();
        }

    }
	
	/// <summary>
	/// Reply to the match request. Result 1 carries the remaining fight count as text in the
	/// side-role-name field and updates the title label; result 2 starts the search animation; any
	/// other value is shown as an error.
	/// </summary>
	private void ServerArenaChallengeResp(int messageId, object args)
	{
		SpanMatchResp msgResp = (SpanMatchResp)args;
		int result = msgResp.getResult();
		
		UnityEngine.Debug.LogError("接收消息：0xB052:result = "+result);
		
		if (result == 1) 
		{
			// Convert.ToInt32 throws on a non-numeric string, so this branch relies on the server
			// putting a number in that field.
			leftFightTimes = Convert.ToInt32(msgResp.getSideRoleName());
			UnityEngine.Debug.LogError(leftFightTimes);
			if(leftFightTimes > 0)
			{
				mTitle.transform.FindChild("LabelTime").GetComponent<UILabel>().text = String.Format(LocalizationManager.Instance.GetLocText("4-77-25"), leftFightTimes);
			}
			else
			{
				mTitle.transform.FindChild("LabelTime").GetComponent<UILabel>().text = LocalizationManager.Instance.GetLocText("4-77-32");
			}
		} 
		else if(result == 2)
		{
			// Same name list as ChangePic. The first picture is picked here, and ChangePic keeps
			// replacing it afterwards.
			string namePic = "wangpailieren,Airennvhuoqiangshou,shenlinjingling,Xiongmaoren,Weijing,Wangzi,xiaochou,Xixueguibojue,nanxunshoushi,renmajishi,meirenyu";
			string[] names = namePic.Split(',');
			int index =  UnityEngine.Random.Range(0,10);
			string Ppic = names[index];
			
			mMatching.SetActive(true);		
			mSearch = mMatching.transform.FindChild("Magnifier").gameObject; ;
			GameObject picObj = mSearch.transform.FindChild("CaptionIcon").gameObject;
			mPic = picObj.GetComponent<UISprite>();
			mPic.spriteName = Ppic;
			mPic.gameObject.transform.localScale = new Vector3(140,140,1);
			
			// The magnifier is moved mRadio units left of its current position. mStartVec serves
			// as both the start and the end of the loop.
			mStartVec = mSearch.transform.position + new Vector3(-mRadio,0,0);
			mEndVec = mStartVec;
			mSearch.transform.position =mStartVec;
			
			// With mRadio = 50, the path runs through start plus (20,30), (50,50), (80,30),
			// (100,0), (80,-30), (50,-50), (20,-30) and (20,30): a closed eight-point loop to the
			// right of the start point.
			Vector3[] points = new Vector3[8];
			points[0] = mStartVec + new Vector3(20,30,0);
			points[1] = mStartVec + new Vector3(mRadio,mRadio,0);	
			points[2] = mStartVec + new Vector3(mRadio + 30,30,0);
			points[3] = mStartVec + new Vector3(2*mRadio,0,0);
			points[4] = mStartVec + new Vector3(2*mRadio - 20,-30,0);	
			points[5] = mStartVec + new Vector3(mRadio,-mRadio,0);	
			points[6] = mStartVec + new Vector3(20,-30,0);
			points[7] = mStartVec + new Vector3(20,30,0);
			
			// Five-second linear tween along the path. Its oncomplete callback, onMoveComplete,
			// starts the same tween again, so the motion repeats for as long as each pass
			// completes.
			iTween.MoveTo(mSearch, iTween.Hash("time", 5f, "position", mEndVec, "oncomplete", "onMoveComplete", "path", points, 
						"oncompletetarget", this.gameObject, "easeType", iTween.EaseType.linear)); 
			// Starts the 0.3-second picture-swap loop that ChangePic keeps rescheduling.
			Invoke("ChangePic",0.3f);
			
			HeroFormationUI.UIROOT.SetActive(false); // show匹配动画
		}
		else
		{
			PromptManager.Instance.Error(result);
		}
		
	}
	
	/// <summary>
	/// Reply to the cancel-match request: success hides the matching overlay, and failure shows the
	/// error prompt.
	/// </summary>
	private void ServerUnArenaChallengeResp(int messageId, object args)
	{
		CancelMatchResp msgResp = (CancelMatchResp)args;
		int result = msgResp.getResult();
		
		UnityEngine.Debug.LogError("接收消息：0xB060:result = "+result);
		
		if (result == 1) 
		{
			
			mMatching.SetActive(false);

		} 
		else
		{
			PromptManager.Instance.Error(result);  //提示错误
		}
		
	}
	
	/// <summary>
	/// Reply to the buy-fights request; only a failure produces visible output here.
	/// </summary>
	private void ServerAddArenaChallengeNumResp(int messageId, object args)
	{
		BuyChallengeTimesResp msgResp = (BuyChallengeTimesResp)args;
		int result = msgResp.getResult();
		
		UnityEngine.Debug.LogError("接收消息：0xB062:result = "+result);
		
		if (result == 1) 
		{
	
		} 
		else
		{
			PromptManager.Instance.Error(result);  //提示错误
		}
		
	}
	
	/// <summary>
	/// Swaps the search picture to a random name and reschedules itself 0.3 seconds later. It
	/// therefore keeps running until a CancelInvoke call on this component, such as the one in
	/// Exit.
	/// </summary>
	private void ChangePic()
	{
		string namePic = "wangpailieren,Airennvhuoqiangshou,shenlinjingling,Xiongmaoren,Weijing,Wangzi,xiaochou,Xixueguibojue,nanxunshoushi,renmajishi,meirenyu";
		string[] names = namePic.Split(',');
		int index =  UnityEngine.Random.Range(0,10);
		string Ppic = names[index];
		mPic.spriteName = Ppic;
		mPic.gameObject.transform.localScale = new Vector3(140,140,1);
		
		Invoke("ChangePic",0.3f);
	}
		
	/// <summary>
	/// Restarts the loop tween with a path rebuilt from the stored mStartVec, so repeated passes
	/// follow the same points without drifting.
	/// </summary>
	private void onMoveComplete()
	{
		Vector3[] points = new Vector3[8];
		points[0] = mStartVec + new Vector3(20,30,0);
		points[1] = mStartVec + new Vector3(mRadio,mRadio,0);	
		points[2] = mStartVec + new Vector3(mRadio + 30,30,0);
		points[3] = mStartVec + new Vector3(2*mRadio,0,0);
		points[4] = mStartVec + new Vector3(2*mRadio - 20,-30,0);	
		points[5] = mStartVec + new Vector3(mRadio,-mRadio,0);	
		points[6] = mStartVec + new Vector3(20,-30,0);
		points[7] = mStartVec + new Vector3(20,30,0);
			
		
		iTween.MoveTo(mSearch, iTween.Hash("time", 5f, "position", mEndVec, "oncomplete", "onMoveComplete", "path", points, 
					"oncompletetarget", this.gameObject, "easeType", iTween.EaseType.linear)); 
	}
	
	/// <summary>
	/// Shared handler for rank replies of both kinds. Nothing in the reply is read to tell the
	/// kinds apart. mArenaRankType, as last set by OnEnable or a tab click, decides whether the
	/// reply fills the self list (1) or the top list (2); any other value leaves the reply unused.
	/// </summary>
	private void ServerRankListResp(int messageId, object args)
	{
		PromptManager.Instance.HideConnectToServer();
		
		SpanGymRankResp msgResp = (SpanGymRankResp)args;
		int Result = msgResp.getResult();	
		
		// Records when the last rank reply arrived, in whole seconds since startup; for example, a
		// Time.time of 125.7 is stored as 125.
		mLastRankTime = (int)Mathf.FloorToInt( Time.time);
		
		
		UnityEngine.Debug.Log(msgResp.getRankRoleList().Count);
		
        if (Result == 1)
        {
			if(mArenaRankType== 1)
			{
				msPanGymRankResp = msgResp;
				InitMyRankInfo(msPanGymRankResp);
			}
			else if(mArenaRankType == 2)
			{
				msPanTopRankResp = msgResp;
				InitTopRankInfo(msPanTopRankResp);
			}
        }
        else
        {
            // This result code triggers an automatic re-login instead of an error prompt.
            if (Result == 10008)
            {
                Client.Instance().SendAutoLoginMessage();
            }
            else
            {
                PromptManager.Instance.Error(Result);
            }
        }
		
    }
	
	/// <summary>
	/// Clears old rows, then fills the title from the reply's stage: a sprite named after the stage
	/// number, that stage's score range from the score-stage table, the player's stage rank and
	/// score, and a stage label for stages 1 to 8. Any other stage leaves the label unchanged. One
	/// row is then built per role entry.
	/// </summary>
	private void InitMyRankInfo(SpanGymRankResp resp)
	{
		// Rows are detached before Destroy because Unity defers Destroy to the end of the frame,
		// and a row still parented to the grid would be counted by the Reposition below.
		for (int i = 0; i < myRankList.Count; i++)
        {
            myRankList[i].transform.parent = null;
            Destroy(myRankList[i]);
        }
        selfRankGrid.repositionNow = true;
		// For example, stage 3 shows sprite "stage_3", and the label shows that row's minScore and
		// maxScore joined by a dash, such as "1000-1999".
		int stage = Convert.ToInt32(resp.getStage());
		mTitle.transform.FindChild("stage").GetComponent<UISprite>().spriteName = "stage_"+stage.ToString();
		int minScore = XMLManager.Instance.GymScoreStageClass.GetScoreStageInfo(stage).minScore;
		int maxScore = XMLManager.Instance.GymScoreStageClass.GetScoreStageInfo(stage).maxScore;
		mTitle.transform.FindChild("LabelSoc").GetComponent<UILabel>().text = minScore.ToString()+"-"+maxScore.ToString();
		
		// A stage rank of zero or less selects a separate text that contains neither rank nor
		// score.
		if(resp.getStageRank() <= 0)
		{
			mTitle.transform.FindChild("LabelMySoc").GetComponent<UILabel>().text = LocalizationManager.Instance.GetLocText("4-77-31");
		}
		else
		{
			mTitle.transform.FindChild("LabelMySoc").GetComponent<UILabel>().text = String.Format(LocalizationManager.Instance.GetLocText("4-77-30"),resp.getStageRank().ToString(),resp.getGymScore().ToString());
		}
		switch(stage)
		{
			case 1:
				mTitle.transform.FindChild("LabelStage").GetComponent<UILabel>().text = LocalizationManager.Instance.GetLocText("4-77-18");
				break;
			case 2:
				mTitle.transform.FindChild("LabelStage").GetComponent<UILabel>().text = LocalizationManager.Instance.GetLocText("4-77-16");
				break;
			case 3:
				mTitle.transform.FindChild("LabelStage").GetComponent<UILabel>().text = LocalizationManager.Instance.GetLocText("4-77-14");
				break;
			case 4:
				mTitle.transform.FindChild("LabelStage").GetComponent<UILabel>().text = LocalizationManager.Instance.GetLocText("4-77-12");
				break;
			case 5:
				mTitle.transform.FindChild("LabelStage").GetComponent<UILabel>().text = LocalizationManager.Instance.GetLocText("4-77-4");
				break;
			case 6:
				mTitle.transform.FindChild("LabelStage").GetComponent<UILabel>().text = LocalizationManager.Instance.GetLocText("4-77-6");
				break;
			case 7:
				mTitle.transform.FindChild("LabelStage").GetComponent<UILabel>().text = LocalizationManager.Instance.GetLocText("4-77-8");
				break;
			case 8:
				mTitle.transform.FindChild("LabelStage").GetComponent<UILabel>().text = LocalizationManager.Instance.GetLocText("4-77-10");
				break;
		}
		
		
        myRankList = new List<GameObject>();
        // Rows keep the server's order. Each row's name is its index, which openRoleInfo later
        // parses to find the matching entry.
        for (int i = 0; i < resp.getRankRoleList().Count; i++)
        {
            SpanGymRankRoleRe roleRes = resp.getRankRoleList()[i] as SpanGymRankRoleRe;

            HeroItemData heroVO = null;
            XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue(roleRes.getRolePic(), out heroVO);
            // A role whose picture id or hero number is missing from the tables ends the whole
            // build: rows made so far stay in the grid, and the grid is not repositioned.
            if (heroVO == null)
            {
                Debug.LogError("Lost HeroItemData about No:" + roleRes.getRolePic());
                return;
            }

            HeroResData heroRes = null;
            XMLManager.Instance.HeroResXmlClass.HeroResDict.TryGetValue(heroVO.no, out heroRes);
            if (heroRes == null)
            {
                Debug.LogError("Lost HeroResData about No:" + roleRes.getRolePic());
                return;
            }

            GameObject go = Instantiate(selfRankPrefab) as GameObject;
            go.name = i.ToString();
            go.transform.parent = selfRankGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
			// The win rate is guarded against division by zero. For example, 3 wins out of 7
			// challenges gives 0.4286 * 100 = 42.86, which Ceil rounds up to "43%".
			if(roleRes.getAllChallengeNum() == 0)
			{
				go.transform.FindChild("LabelOdds").GetComponent<UILabel>().text = "0%";
			}
			else
			{
				go.transform.FindChild("LabelOdds").GetComponent<UILabel>().text = Mathf.Ceil((float)((float)roleRes.getWinNum()/(float)roleRes.getAllChallengeNum())*100f).ToString()+"%";
			}
            go.transform.FindChild("LabelJifen").GetComponent<UILabel>().text = roleRes.getGymScore().ToString();
            go.transform.FindChild("LabelName").GetComponent<UILabel>().text = roleRes.getRoleName();
            go.transform.FindChild("Role/CaptionIcon").GetComponent<UISprite>().spriteName = heroRes.IPSN;

            // The player's own row shows the stage rank from the reply instead of its list
            // position and gets a different background sprite; every other row shows position i +
            // 1.
            if (roleRes.getUid() == RoleDataService.Instance.M_RoleData.m_RoleUID)
            {
                go.transform.FindChild("LabelNum").GetComponent<UILabel>().text = resp.getStageRank().ToString();
                go.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "myrankdi";
			}
            else
            {
                go.transform.FindChild("LabelNum").GetComponent<UILabel>().text = (i + 1).ToString();
            }

            // Only self-list rows get a click handler, which opens the role popup for that entry;
            // the prefab is expected to carry a UIEventListener.
            UIEventListener il = go.transform.GetComponent<UIEventListener>();
            il.onClick = openRoleInfo;

            myRankList.Add(go);
        }
        // sorted = false keeps children in instantiation order rather than sorting them by name,
        // which matters because a name like "10" would sort before "2".
        selfRankGrid.transform.GetComponent<UIGrid>().sorted = false;
        selfRankGrid.Reposition();
	}
	
	/// <summary>
	/// Works like InitMyRankInfo but for the top list. An empty reply only shows a prompt and
	/// returns before any panel changes, so the previous view stays. A non-empty reply hides the
	/// three main buttons and the other roots and shows RANKROOT, which RotateTo(Tabs.TOP) does not
	/// do itself.
	/// </summary>
	private void InitTopRankInfo(SpanGymRankResp resp)
	{
		for (int i = 0; i < topRankList.Count; i++)
        {
            topRankList[i].transform.parent = null;
            Destroy(topRankList[i]);
        }
        topGrid.repositionNow = true;

        if(resp.getRankRoleList().Count <= 0)
        {
            PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-77-29"));
            return;
        }

        EnterBtn.SetActive(false);
        RMBBtn.SetActive(false);
        RTop3Btn.SetActive(false);

        SELFROOT.SetActive(false);
        RANKROOT.SetActive(true);

        RMBROOT.SetActive(false);
		KingcraftROOT.SetActive(false);
		
		mShopRootController.gameObject.SetActive(false);

        topRankList = new List<GameObject>();
        for (int i = 0; i < resp.getRankRoleList().Count; i++)
        {
            SpanGymRankRoleRe roleRes = resp.getRankRoleList()[i] as SpanGymRankRoleRe;

            HeroItemData heroVO = null;
            XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue(roleRes.getRolePic(), out heroVO);
            if (heroVO == null)
            {
                Debug.LogError("Lost HeroItemData about No:" + roleRes.getRolePic());
                return;
            }

            HeroResData heroRes = null;
            XMLManager.Instance.HeroResXmlClass.HeroResDict.TryGetValue(heroVO.no, out heroRes);
            if (heroRes == null)
            {
                Debug.LogError("Lost HeroResData about No:" + roleRes.getRolePic());
                return;
            }

            GameObject go = Instantiate(topRankPrefab) as GameObject;
            go.name = i.ToString();
            go.transform.parent = topGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(true);
			
			if(roleRes.getAllChallengeNum() == 0)
			{
				go.transform.FindChild("LabelOdds").GetComponent<UILabel>().text = "0%";
			}
			else
			{
				go.transform.FindChild("LabelOdds").GetComponent<UILabel>().text = Mathf.Ceil((float)((float)roleRes.getWinNum()/(float)roleRes.getAllChallengeNum())*100f).ToString()+"%";
			}
			go.transform.FindChild("LabelJifen").GetComponent<UILabel>().text =roleRes.getGymScore().ToString();
			go.transform.FindChild("LabelName").GetComponent<UILabel>().text = roleRes.getRoleName();
			
            if (roleRes.getUid() == RoleDataService.Instance.M_RoleData.m_RoleUID)
            {
                go.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "myrankdi";
            }
			// The first three rows replace the number with rank and frame sprites chosen per
			// position; rows from the fourth onward show their position number instead.
			if(i<3)
			{
				go.transform.FindChild("RoleRank").gameObject.SetActive(false);
				go.transform.FindChild("SpriteRank").gameObject.SetActive(true);
				go.transform.FindChild("SpriteRank").GetComponent<UISprite>().MakePixelPerfect();
				go.transform.FindChild("Role/BG1").gameObject.SetActive(true);
				go.transform.FindChild("Role/BG2").gameObject.SetActive(true);
				switch(i)
				{
					case 0:
						go.transform.FindChild("SpriteRank").GetComponent<UISprite>().spriteName = "jingjichang_73";
						go.transform.FindChild("Role/BG1").GetComponent<UISprite>().spriteName = "jingjichang_66";
						go.transform.FindChild("Role/BG2").GetComponent<UISprite>().spriteName = "jingjichang_76";
						break;
					case 1:
						go.transform.FindChild("SpriteRank").GetComponent<UISprite>().spriteName = "jingjichang_82";
						go.transform.FindChild("Role/BG1").GetComponent<UISprite>().spriteName = "jingjichang_80";
						go.transform.FindChild("Role/BG2").GetComponent<UISprite>().spriteName = "jingjichang_81";
						break;
					case 2:
						go.transform.FindChild("SpriteRank").GetComponent<UISprite>().spriteName = "jingjichang_93";
						go.transform.FindChild("Role/BG1").GetComponent<UISprite>().spriteName = "jingjichang_92";
						go.transform.FindChild("Role/BG2").GetComponent<UISprite>().spriteName = "jingjichang_89";
						break;
				}
			}
			else
			{
				go.transform.FindChild("RoleRank").gameObject.SetActive(true);
				go.transform.FindChild("SpriteRank").gameObject.SetActive(false);
				go.transform.FindChild("Role/BG1").gameObject.SetActive(false);
				go.transform.FindChild("Role/BG2").gameObject.SetActive(false);
				go.transform.FindChild("RoleRank/Label").GetComponent<UILabel>().text = (i + 1).ToString();
			}

            go.transform.FindChild("Role/CaptionIcon").GetComponent<UISprite>().spriteName = heroRes.IPSN;
            topRankList.Add(go);
        }
        topGrid.transform.GetComponent<UIGrid>().sorted = false;
        topGrid.Reposition();
		
	}
	
	/// <summary>
	/// go.name was set to the row index when the row was built, so a row named "4" opens entry 4 of
	/// the cached self reply.
	/// </summary>
	private void openRoleInfo(GameObject go)
	{
		int index = Convert.ToInt32(go.name);
		
		SpanGymRankRoleRe roleRes = msPanGymRankResp.getRankRoleList()[index] as SpanGymRankRoleRe;
		mbattlePrompt.SetActive(true);
		battlePrompt.InitItems(roleRes);
	}

    /// <summary>
    /// Handler for the service's rank-list reply. The this != null check uses Unity's overloaded
    /// comparison, which is false once the component has been destroyed, so a late call on a
    /// destroyed view does nothing.
    /// </summary>
    private void ServerRankListRespInfo(RankListResp resp)
    {
        if (this != null)
        {
            FillData();

            // A throw-away object named "M-RankBtn" is passed to NotifyOnClick to reuse the
            // self-rank tab path as if that button had been clicked, and it is destroyed right
            // afterwards.
            GameObject go = new GameObject("M-RankBtn");
            NotifyOnClick(go);
            Destroy(go);

            // NotifyOnClick calls Block, so the overlay is lifted straight away here rather than
            // after its timer.
            UnBlock();

            mLastRankTime = InfiniteBattleDataService.Instance.mLastRankTime;

            if (resp.getResult() == 1)
            {
                string strDays = string.Empty;
                long span = resp.getRemainTime();  //活动剩余时间
                // getRemainTime is in milliseconds. The first two divisions are integer divisions
                // on a long, so seconds and minutes are truncated before the float division by 60;
                // for example, 5,400,000 ms gives 90 minutes and then 1.5 hours.
                float hours = span / 1000 / 60 / 60f;

                // Under an hour gets a fixed text. Under 24 hours shows hours rounded down plus
                // one, so 1.5 becomes 2. Anything longer shows days rounded down plus one, so 100
                // hours (4.17 days) shows 5.
                if (hours < 1)
                {
                    strDays = LocalizationManager.Instance.GetLocText("4-51-3");
                }
                else if (hours / 24 < 1)
                {
                    strDays = String.Format(LocalizationManager.Instance.GetLocText("4-51-2"), (Mathf.FloorToInt(hours) + 1).ToString());
                }
                else
                {
                    strDays = String.Format(LocalizationManager.Instance.GetLocText("4-51-1"), (Mathf.FloorToInt(hours / 24) + 1).ToString());
                }

                EndDaysLabel.text = "[452916]" + strDays;
                // The list is rebuilt from the new text each time, so the activity message is
                // added back only through Activity7Handle.
                ActivityStr.Clear();
                ActivityStr.Add(strDays);
                Activity7Handle();
            }
        }
    }

    /// <summary>
    /// Debounce flag for the MaBack request. It is set on the first click and cleared after
    /// mIgnoreEnterRequestDuration seconds by ReleaseCancelRequest, or at once by Exit.
    /// </summary>
    private bool mIgnoreEnterRequest;

    private float mIgnoreEnterRequestDuration = 6;

    private void ReleaseCancelRequest()
    {
        mIgnoreEnterRequest = false;
    }

    /// <summary>
    /// When the global flag is on, appends the activity message and rotates the label every 4
    /// seconds. Otherwise it stops all invokes and shows the first entry alone.
    /// </summary>
    private void Activity7Handle()
    {
        if (DataServiceUpdate.mActivity7 == true)
        {
            ActivityStr.Add("每日累计挑战5次，可获得20000金币，通过邮件发送。");
            k = 0;
            this.InvokeRepeating("ChangeLabel", 4f, 4f);
        }
        else
        {
            this.CancelInvoke();
            if (ActivityStr != null)
                EndDaysLabel.text = "[452916]" + ActivityStr[0];
        }
    }

    /// <summary>
    /// Advances the counter and shows entry k modulo the list size. With two entries the label
    /// alternates: entry 1 on the first tick, entry 0 on the second, and so on.
    /// </summary>
    private void ChangeLabel()
    {
        k++;
        int you = k % ActivityStr.Count;
        if (EndDaysLabel.text != null)
            EndDaysLabel.text = "[452916]" + ActivityStr[you];
    }

    private void ServerRMBListResp(QueryInfiniteItemResp resp)
    {

    }

    private void FillData()
    {
        UIROOT.SetActive(true);
    }

    /// <summary>
    /// Runs the base handling, restores the three main buttons and raises the input block, then
    /// takes the first branch whose key appears in the sender's name. Branch order matters, because
    /// a name containing two keys takes the earlier branch. Every click, including back and reward
    /// buttons, raises the one-second block.
    /// </summary>
    public override void NotifyOnClick(GameObject sender)
    {
        base.NotifyOnClick(sender);
        
		EnterBtn.SetActive(true);
		RMBBtn.SetActive(true);
		RTop3Btn.SetActive(true);
		
        Block();

        // Opens the shop with type 1 and switches to the Shop tab, which hides the three main
        // buttons again.
        if (sender.name.Contains("ToRMBBtn"))
        {
			mShopRootController.gameObject.SetActive(true);
            mShopViewController.mShopType = 1;
            mShopRootController.ShowCurrentView();
            RotateTo(Tabs.Shop);
        }
        else if (sender.name.Contains("L-RMBBtn"))
        {
            RotateTo(Tabs.RMB);
        }
        else if (sender.name.Contains("M-RankBtn"))
        {
            RotateTo(Tabs.SELF);
            selfRankGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;
            TabsBg[0].spriteName = TabsSPN[0];
            TabsBg[1].spriteName = TabsSPN[1];
            mArenaRankType = 1;
            // Requests the self list only if none has been received yet; an existing list is shown
            // as it is.
            if(msPanGymRankResp == null)
            {
                SpanGymRankReq msgReq = new SpanGymRankReq();
                msgReq.setRankType(Convert.ToByte(mArenaRankType));
                msgReq.setUid(RoleDataService.Instance.M_RoleData.m_RoleUID);
                NetUtils.Send(45141, msgReq, true);
            }
            RequireSelfRank();
        }
        else if (sender.name.Contains("R-Top3Btn"))
        {
            topGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().verticalScrollBar.scrollValue = 0;
            mArenaRankType = 2;

            // The top list is requested on every click. Because mArenaRankType was set to 2 above,
            // ServerRankListResp passes the reply to InitTopRankInfo, which is what actually shows
            // the panel.
            SpanGymRankReq msgReq = new SpanGymRankReq();
            msgReq.setRankType(Convert.ToByte(mArenaRankType));
            msgReq.setUid(RoleDataService.Instance.M_RoleData.m_RoleUID);
            NetUtils.Send(45141, msgReq, true);

            RotateTo(Tabs.TOP);
            RequireTopRank();
        }
		else if (sender.name.Contains("R-Top4Btn"))
		{
			TabsBg[0].spriteName = TabsSPN[1];
			TabsBg[1].spriteName = TabsSPN[0];
			RotateTo(Tabs.Kingcraft);			
		}
        else if (sender.name.Contains("BackBtn"))
        {
            Exit();
            if (UserGuide.Instance.MAINCITY != null)// 引导专用。
            {
                UserGuide.Instance.MAINCITY.ExitCurGuide();
            }

        }
        else if (sender.name.Contains("BgMarsk"))
        {
            Exit();
            if (UserGuide.Instance.MAINCITY != null)// 引导专用。
            {
                UserGuide.Instance.MAINCITY.ExitCurGuide();
            }
        }
        else if (sender.name.Contains("EnterBtn"))
        {
            TryStartBattle();
        }
        else if (sender.name.Contains("Novice"))
        {
            arenaReward.InitItems("1");
            mArenaReward.SetActive(true);
        }
        else if (sender.name.Contains("Bronze"))
        {
            arenaReward.InitItems("2");
            mArenaReward.SetActive(true);
        }
        else if (sender.name.Contains("Silver"))
        {
            arenaReward.InitItems("3");
            mArenaReward.SetActive(true);
        }
        else if (sender.name.Contains("Gold"))
        {
            arenaReward.InitItems("4");
            mArenaReward.SetActive(true);
        }
        else if (sender.name.Contains("Platina"))
        {
            arenaReward.InitItems("5");
            mArenaReward.SetActive(true);
        }
        else if (sender.name.Contains("Diamond"))
        {
            arenaReward.InitItems("6");
            mArenaReward.SetActive(true);
        }
        else if (sender.name.Contains("Master"))
        {
            arenaReward.InitItems("7");
            mArenaReward.SetActive(true);
        }
        else if (sender.name.Contains("First"))
        {
            arenaReward.InitItems("8");
            mArenaReward.SetActive(true);
        }
		else if (sender.name.Contains("MaBack"))
		{
			// A second click inside the debounce window returns before sending, so repeated clicks
			// within mIgnoreEnterRequestDuration seconds (6 by default) send nothing more.
			if (!mIgnoreEnterRequest)
            {
                mIgnoreEnterRequest = true;
                this.Invoke("ReleaseCancelRequest", mIgnoreEnterRequestDuration);
            }
            else
                return;
			NetUtils.Send(45145, true);
		}
    }

    /// <summary>
    /// leftFightTimes comes from the last successful match reply. At zero or less, the player is
    /// offered a purchase whose text is built from two settings values; otherwise the formation
    /// screen opens.
    /// </summary>
    private void TryStartBattle()
    {
		if(leftFightTimes <= 0)
		{
			string cost = XMLManager.Instance.SettingsXmlClass.SettingsDict["BuyArenaCost"].Value;
			string num =  XMLManager.Instance.SettingsXmlClass.SettingsDict["BuyArenaTimes"].Value;
			string para = string.Format(LocalizationManager.Instance.GetLocText("4-77-33"),cost,num);

			string title = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-26-1");
           
			AlertViewManager.Instance.ShowAlertView(title,para,true,AlertBuyTimes);
		}
		else
		{
			DoStartBattle();
		}
    }
	
	/// <summary>
	/// Confirm action of the purchase prompt: sends the buy request when gold covers the configured
	/// cost, and otherwise offers to open the charge screen. The cost setting must be a whole
	/// number, or Convert.ToInt32 throws.
	/// </summary>
	private void AlertBuyTimes()
	{
		String costStr = XMLManager.Instance.SettingsXmlClass.SettingsDict["BuyArenaCost"].Value;
		int cost = Convert.ToInt32(costStr);
		int gold = RoleDataService.Instance.M_RoleData.m_Gold;
		
		string msg = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("54-1-8");
        string title = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-26-1");
		
		if(gold >= cost )
		{
			NetUtils.Send(45153, true);
		}
		else
		{
			AlertViewManager.Instance.ShowAlertView(title,msg,true,AlertBuyGold);
		}

	}
	
	/// <summary>
	/// Hides this view and opens the charge UI through whichever parent controller matches the
	/// current level name.
	/// </summary>
	private void AlertBuyGold()
	{
		this.gameObject.SetActive(false);
		if(SwitchLevel.Instance.CurrentLevel.Equals("MainCity"))
		{
            mMainCityUIC.Parent.SwitchUICTo(UIC_Charge);
		}
		else
		{
			mVipUIC.Parent.SwitchUICTo(UIC_Charge);
		}
	}
	
	/// <summary>
	/// Opens the formation screen with arguments (0, 0, 4) and ends any running guide step.
	/// </summary>
	private void DoStartBattle()
	{
		HeroFormationUI.ShowHeroFormationByFightType(0, 0, 4);

        if (UserGuide.Instance.MAINCITY != null)// 引导专用。
        {
            UserGuide.Instance.MAINCITY.ExitCurGuide();
        }
	}

    private void Reset()
    {

    }

    /// <summary>
    /// CancelInvoke comes first so the picture loop, block timer and debounce timer all stop.
    /// Because that also cancels ReleaseCancelRequest, the debounce flag is cleared by hand here.
    /// </summary>
    private void Exit()
    {
		CancelInvoke();
		mIgnoreEnterRequest = false;
        this.gameObject.SetActive(false);
		
		if(SwitchLevel.Instance.CurrentLevel.Equals("MainCity"))
		{
			m_CoinLabel.transform.parent.gameObject.SetActive(true);
			m_HuiZhangLabel.transform.parent.gameObject.SetActive(false);
		}
		mShopRootController.gameObject.SetActive(false);
		
        Reset();
    }	
	
	
    /// <summary>
    /// Switches the visible root panel for a tab. Returning early for the current tab also skips
    /// the UnBlock at the end, so the overlay then stays up for its full timer.
    /// </summary>
    private void RotateTo(Tabs tab)
    {
        if (mCurTab == tab)
            return;

        EnterBtn.SetActive(true);
        RMBBtn.SetActive(true);
        RTop3Btn.SetActive(true);

        mCurTab = tab;
		
		
		// Shop is the only tab that hides the three main buttons.
		if(mCurTab == Tabs.Shop)
		{
			EnterBtn.SetActive(false);
			RMBBtn.SetActive(false);
			RTop3Btn.SetActive(false);
		}
		else
		{
            EnterBtn.SetActive(true);
			RMBBtn.SetActive(true);
			RTop3Btn.SetActive(true);
		}

        // TOP changes no panels here; InitTopRankInfo shows RANKROOT when the reply arrives.
        if (mCurTab == Tabs.SELF)
        {
            SELFROOT.SetActive(true);
            RANKROOT.SetActive(false);
            RMBROOT.SetActive(false);
			KingcraftROOT.SetActive(false);
			mShopRootController.gameObject.SetActive(false);
        }
        else if (mCurTab == Tabs.TOP)
        {
			
        }
		else if(mCurTab == Tabs.Kingcraft)
		{
            RANKROOT.SetActive(false);
			RMBROOT.SetActive(false);
			SELFROOT.SetActive(false);
			KingcraftROOT.SetActive(true);
			mShopRootController.gameObject.SetActive(false);
			
			// Fills Label1 to Label8 with the minimum score of stages 1 to 8 followed by "+"; for
			// example, a minimum of 1200 shows "1200+".
			for(int i = 1;i <=8; i++)
			{
				string strLabel = "Label";
				strLabel += i.ToString();
				KingcraftROOT.transform.FindChild(strLabel).GetComponent<UILabel>().text = 
					XMLManager.Instance.GymScoreStageClass.GetScoreStageInfo(i).minScore.ToString()+"+";
			}
		}
        else
        {
            mShopRootController.gameObject.SetActive(true);
			RANKROOT.SetActive(false);
			RMBROOT.SetActive(false);
			SELFROOT.SetActive(false);
			KingcraftROOT.SetActive(false);
		}

        UnBlock();
    }

    /// <summary>
    /// Sets the flag, shows the overlay and schedules UnBlock after mBlockingTime. UnBlock may also
    /// run earlier, from RotateTo or from the rank-list handler.
    /// </summary>
    private void Block()
    {
        mBlocked = true;
        mBlockingObj.SetActive(true);
        Invoke("UnBlock", mBlockingTime);
    }

    private void UnBlock()
    {
        mBlockingObj.SetActive(false);
        mBlocked = false;
    }

    /// <summary>
    /// Asks the manager for a new rank list only when the service holds a newer timestamp than this
    /// view and no block is active. The block raised here is lifted by the reply handler.
    /// </summary>
    private void RequireData()
    {
        if (mLastRankTime < InfiniteBattleDataService.Instance.mLastRankTime && !mBlocked)
        {
            Block();
            InfiniteBattleManager.Instance.RequireRankList();
        }
    }

    private void RequireSelfRank()
    {
        mRankType = RankType.SELF;
    }

    private void RequireTopRank()
    {
        mRankType = RankType.TOP;
    }
	
	//本人剩余次数
	private void LeftTimesCheck()
	{
		// Handles three cases. No fights left shows the free widget with 0. Fights left at no cost
		// show the free widget with the count. Fights left with a cost show the buy widget with
		// both count and cost. Each branch checks its references for null before showing one
		// widget and hiding the other.
		int iLeftTime = RoleDataService.Instance.M_RoleData.m_InfiniteBattleLeftTimes;
		int iCost = RoleDataService.Instance.M_RoleData.m_InfiniteBattleCostGolds;
		
		if (iLeftTime <= 0)
		{
			if (FreeTimesRoot != null)
			{
				if (LeftTimes_Free != null)
				{
					LeftTimes_Free.text = BuildLeftTimesString(0);
				}
				FreeTimesRoot.SetActive(true);
				
				if (BuyTimesRoot != null)
				{
					BuyTimesRoot.SetActive(false);
				}
			}
		}
		else
		{
			if (iCost <= 0)
			{
				if (FreeTimesRoot != null)
				{
					if (LeftTimes_Free != null)
					{
						LeftTimes_Free.text = BuildLeftTimesString(iLeftTime);
					}
					FreeTimesRoot.SetActive(true);
					
					if (BuyTimesRoot != null)
					{
						BuyTimesRoot.SetActive(false);
					}
				}
			}
			else
			{
				if (BuyTimesRoot != null)
				{
					if(LeftTimes_Buy != null)
					{
						LeftTimes_Buy.text = BuildLeftTimesString(iLeftTime);
					}
					if (Cost_Buy != null)
					{
						Cost_Buy.text = iCost.ToString();
					}
					BuyTimesRoot.SetActive(true);
					
					if (FreeTimesRoot != null)
					{
						FreeTimesRoot.SetActive(false);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Wraps the number in the project's red colour markup and inserts it into a localized format
	/// string.
	/// </summary>
	private string BuildLeftTimesString(int num)
	{
		string strNum = string.Empty;
		strNum = BramedexTools.ColorRed + num.ToString() + BramedexTools.ColorEnd;
		strNum = string.Format(LocalizationManager.Instance.GetLocText("4-63-10"), strNum);
		return strNum;
	}
}
