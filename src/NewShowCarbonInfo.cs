/*
 * Shows the detail panel for one stage before a fight, in one of two modes chosen by the carbon
 * type. Ordinary stages send a detail query (45089), and when reply 45090 arrives the panel fills
 * in the title, description, stamina cost, remaining attempts, enemy icons and drop icons.
 * Dragon-pillar stages are filled straight from the dragon fight config, with no request. The
 * sweep buttons send 45111 after a VIP check or a confirmation, and reply 45112 opens either the
 * drop result or the stamina-purchase notice. CallingShow must run first, because it stores ROOT
 * and registers the reply listeners that everything else depends on.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewShowCarbonInfo : NotifyOnClickRoot {
	
	/// <summary>
	/// Set by CallingShow and used to leave the view or to enter the stage; it stays null until
	/// then.
	/// </summary>
	private CarbonInfoShow ROOT=null;
	
	public NoticeShow NoticeShow;
	
	public GameObject SwipeOutPanel;
	
	public UIAtlas MonsterAtlas;
	
	//副本名字
	public UILabel TitleLabel;
	
	//副本描述
	public UILabel MissionDes;	//副本描述
	
	//怪物
	public GameObject MonsterPos;
	
	public UILabel LeftCountLabel;
	public UIImageButton Swipe_Ten_Button;
	public UIImageButton Swipe_Button;
	public UILabel PowerLabel;
	public GameObject DropParent;
	public GameObject SwipeOut;
	
	//参加剩余次数
	public GameObject LeftTime;
	public UILabel LeftTimeLabel2;
	
	public DropResultController dropResultController=null;
	public GameObject DropIconPrefab;
	
	public MonsterTipsShow monsterTipsShow;
	public TreasureIconTipsController treasureIconTipsController;
	
	public UISprite Bg;
	public GameObject Fengexian;
	public GameObject Drop;
	public GameObject Power;
		
	
	/// <summary>
	/// SwipeReq sets this from the clicked button's name, and RequestHandler reads it later,
	/// possibly after the confirmation alert, to choose sweep type 1 or 2.
	/// </summary>
	private bool isOnceSwipe=false;
	
	/// <summary>
	/// Both counts stay -1 until an ordinary-stage reply arrives. Entering is blocked only when the
	/// left count is exactly 0, so -1 lets entry through.
	/// </summary>
	private int mLeftChallengeTimes=-1;
	private int mTotalChallengeTimes=-1;
	
	public UIImageButton EnterCarbonButton;
	/// <summary>
	/// Decides what the EnterCarbon click does: enter the ordinary stage, or send a dragon fight.
	/// </summary>
	private int mCarbonInfoType=(int)FightType.ORDINARY_FIGHT;
	
	/// <summary>
	/// NotifyOnClick compares sender names against these five entries, skips any null entry, and
	/// uses the position of the matching entry to pick Sprite0 to Sprite4.
	/// </summary>
	private string[] sName=new string[5];
	public UISprite Sprite0;
	public UISprite Sprite1;
	public UISprite Sprite2;
	public UISprite Sprite3;
	public UISprite Sprite4;
	/// <summary>
	/// Maps clickable objects to their item info; a click from an object missing from this map ends
	/// without any change.
	/// </summary>
	private Dictionary<GameObject,ActivityCommonItemInfoRe> mySp=new Dictionary<GameObject, ActivityCommonItemInfoRe>();
	
	
	

	/// <summary>
	/// Keyed by each monster icon's GameObject name, which is its index in the monster list;
	/// initMonster clears and rebuilds it on every call.
	/// </summary>
	private Dictionary<string,EnemyInfo> enemyInfoDic=new Dictionary<string, EnemyInfo>();
	
	
	
	/// <summary>
	/// These two strings wrap the cost and attempt numbers; "[-]" is the NGUI tag that ends the
	/// color opened by headRed.
	/// </summary>
	private string headRed = BramedexTools.ColorRed;
	private string headTail = "[-]";	
	/// <summary>
	/// One tooltip object is shared by all monster icons. initMonster destroys and recreates it,
	/// and ShowTipsHandler moves it to the pressed icon.
	/// </summary>
	private GameObject Tips;
	// Use this for initialization
	void Start () {
		// Both sweep buttons share one handler, which tells them apart by GameObject name.
		UIEventListener.Get(Swipe_Ten_Button.gameObject).onClick+=this.SwipeReq;
		UIEventListener.Get(Swipe_Button.gameObject).onClick+=this.SwipeReq;
	}
	
	void OnDestroy()
	{
		UIEventListener.Get(Swipe_Ten_Button.gameObject).onClick-=this.SwipeReq;
		UIEventListener.Get(Swipe_Button.gameObject).onClick-=this.SwipeReq;
		
		TitleLabel=null;
		MissionDes=null;
		MonsterPos=null;
		LeftCountLabel=null;
		Swipe_Ten_Button=null;
		Swipe_Button=null;
		PowerLabel=null;
		DropParent=null;
		SwipeOut=null;
		dropResultController=null;
		
		
		Sprite0=null;
		Sprite1=null;
		Sprite2=null;
		Sprite3=null;
		Sprite4=null;
		
		LeftTime=null;
		LeftTimeLabel2=null;
		Drop=null;
		Power=null;
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The root is shown and the listeners are registered before the request goes out, so the reply
	/// to 45089 has a handler when it arrives.
	/// </summary>
	public void CallingShow(CarbonInfoShow root,int carbonType)
	{
		ROOT=root;
		ROOT.gameObject.SetActive(true);
		
		RegisterResp();
		
		RequestForCarbonInfo(carbonType);
	}
	
	private void SwipeReq(GameObject go)
	{
		// Any other name leaves isOnceSwipe at its previous value.
		if(go.name=="Button_one")
		{
			isOnceSwipe=true;
		}
		else if(go.name=="Button_ten")
		{
			isOnceSwipe=false;
		}
		bool isVip=false;
		// Players with gold VIP days left skip the confirmation alert and send the sweep at once.
		if(RoleDataService.Instance.M_RoleData.goldVipLeftDays>0)
		{
			isVip=true;
		}
		
		// The cost is read from settings on every click and is used only in the alert text.
		// int.Parse throws if the setting is not an integer.
		int spiritCost=int.Parse(XMLManager.Instance.SettingsXmlClass.SettingsDict["SwipeCost"].Value);
		if(isVip)
		{
			RequestHandler();			
		}
		else{
			// Only OK sends the request; Cancel closes the alert and does nothing else.
			AlertViewManager.Instance.ShowAlertView(
				LocalizationManager.Instance.GetLocText("53-1-1"),
				string.Format(LocalizationManager.Instance.GetLocText("53-1-2"),spiritCost.ToString()),
				true,OnOKClick,
				true,OnCancelClick,
				-1f);
		}
	}
	
	private void OnOKClick()
	{
		RequestHandler();
	}
	
	private void OnCancelClick()
	{
	
	}
	
	/// <summary>
	/// Builds the sweep request for the stage indexes stored in RoleDataService; its reply comes
	/// back as 45112 and is handled by SwipeResp.
	/// </summary>
	private void RequestHandler()
	{
		SweepReq req=new SweepReq();
		req.setDuplicateNo(RoleDataService.Instance.clickCarbonIndex);
		req.setStepNo(RoleDataService.Instance.clickSubIndex);
		if(isOnceSwipe)
		{
			req.setSweepType(1);//一次扫荡
		}
		else
		{
			req.setSweepType(2);//十次扫荡
		}
		NetUtils.Send(45111,req,true);
	}
		
	//副本信息
	private void RequestForCarbonInfo(int carbonType)
	{
		// Stored so that a later EnterCarbon click knows which mode it is in.
		mCarbonInfoType=carbonType;
		// The layout is switched before any data arrives, so the panel already has the right shape
		// while the request is pending.
		initUI(carbonType);
		if(carbonType==(int)FightType.ORDINARY_FIGHT)//普通副本
		{	
			// CallingShow hides this prompt again in CarbonInfoResp.
			PromptManager.Instance.ShowConnectToServer();
			
			QueryCarbonDetailReq req=new QueryCarbonDetailReq();
			req.setDuplicateNo(RoleDataService.Instance.clickCarbonIndex);
			req.setStepNo(RoleDataService.Instance.clickSubIndex);
			NetUtils.Send(45089,req,true);
		}
		else if(carbonType==(int)FightType.DRAGON_FIGHT)//龙柱
		{
			// Dragon data comes from the local config, so no prompt or request is needed.
			InitDragonDataWithResp();
		}
	}
	
	private void initUI(int carbonType)
	{
		// Each mode has its own fixed layout; any other carbon type leaves the layout as it was.
		if(carbonType==(int)FightType.ORDINARY_FIGHT)
		{
			SwipeOutPanel.transform.localPosition=Vector3.zero;
			Bg.transform.localScale=new Vector3(Bg.transform.localScale.x,830,Bg.transform.localScale.z);
			Fengexian.transform.localPosition=new Vector3(Fengexian.transform.localPosition.x,0,Fengexian.transform.localPosition.z);
			EnterCarbonButton.transform.localPosition=new Vector3(EnterCarbonButton.transform.localPosition.x,-345,EnterCarbonButton.transform.localPosition.z);
			Drop.SetActive(true);
			if(Power!=null)
			{
				Power.SetActive(true);
			}
		}
		else if(carbonType==(int)FightType.DRAGON_FIGHT)
		{
			// The dragon layout uses a shorter background (665 instead of 830), moves the sweep
			// panel down 100 and the enter button up to -155, and hides the drop and power rows.
			SwipeOutPanel.transform.localPosition=new Vector3(0,-100,0);
			Bg.transform.localScale=new Vector3(Bg.transform.localScale.x,665,Bg.transform.localScale.z);
			Fengexian.transform.localPosition=new Vector3(Fengexian.transform.localPosition.x,200,Fengexian.transform.localPosition.z);
			EnterCarbonButton.transform.localPosition=new Vector3(EnterCarbonButton.transform.localPosition.x,-155,EnterCarbonButton.transform.localPosition.z);
			Drop.SetActive(false);
			if(Power!=null)
			{
				Power.SetActive(false);
			}
		}
	}
	
	private void InitDragonDataWithResp()
	{
		// The NPC helper is cleared so a helper from an earlier ordinary stage does not carry over
		// into the dragon fight.
		Client.Instance().Data.NPCHelp=false;
		Client.Instance().Data.OutNPCHelpHeroInfoRe=null;
		
		BramedexTools.ClearAllChildBut(DropParent.transform,"XXOO",Destroy);
		gameObject.SetActive(true);
		
		// DragonIndex+1 is the same wave number the EnterCarbon click later passes to
		// FightProxy.Send.
		DragonWaveData waveData = XMLManager.Instance.DragonFightXmlClass.GetWaveData(RoleDataService.Instance.DragonLevel, RoleDataService.Instance.DragonIndex+1);
		Debug.LogError(waveData.Name);
		DragonFlowList item=null;
		// The first flow whose FlowIndex equals DragonFlowIndex supplies the boss list and the
		// description.
		for(int i=0;i<waveData.FlowList.Count;i++)
		{
			if(waveData.FlowList[i].FlowIndex==RoleDataService.Instance.DragonFlowIndex)
			{
				item=waveData.FlowList[i];
				break;
			}
		}
		initMonster(item.BossNo);
		SwipeOut.SetActive(false);
		if(MissionDes!=null)
		{
			MissionDes.text=LocalizationManager.Instance.GetLocText(item.Desc);
		}
		
		if(PowerLabel!=null)
		{
			// Dragon fights always show a stamina cost of 0.
			PowerLabel.text = headRed+"0"+headTail;
		}
		
		if(TitleLabel!=null)
		{
			TitleLabel.text=LocalizationManager.Instance.GetLocText(waveData.Name);
		}
	}
	
	void RegisterResp()
	{
		// Replies to the detail query and to the sweep both reach this view through these two ids.
		Client.NetMessageDispather.addEventListener(45090,this.CarbonInfoResp);
		Client.NetMessageDispather.addEventListener(45112,this.SwipeResp);
	}
	
	void UnregisterResp()
	{
		Client.NetMessageDispather.removeEventListener(45090);
		Client.NetMessageDispather.removeEventListener(45112);
	}
	
	void SwipeResp(int id,object args)
	{
		SweepResp resp=args as SweepResp;
		int result=resp.getResult();
		// A result of 1 means success. 10008 starts an auto-login and stops. 71073 opens the
		// stamina-purchase notice with code 0, so buying does not then enter the stage. Any other
		// error closes the panel.
		if(result!=1)//1为正确的状态
		{
			if(result==10008)
			{
				Client.Instance().SendAutoLoginMessage();
				return;
			}
			PromptManager.Instance.Error(result);
			if(result==71073)//体力不足
			{
				NoticeShow.gameObject.SetActive(true);
				NoticeShow.SBS.TryActive(0);
			}
			else
			{
				ExceptionExit();
			}
		}
		else{
			dropResultController.gameObject.SetActive(true);
			dropResultController.init(resp);
		}
	}
	
			
	/// <summary>
	/// The connecting prompt is hidden first, so it goes away on every outcome, including the
	/// auto-login return.
	/// </summary>
	void CarbonInfoResp(int messageId,object args)
	{
		PromptManager.Instance.HideConnectToServer();
		
		QueryCarbonDetailResp resp=args as QueryCarbonDetailResp;
		int result=resp.getResult();
		if(result!=1)//1为正确的状态
		{
			if(result==10008)
			{
				Client.Instance().SendAutoLoginMessage();
				return;
			}
			PromptManager.Instance.Error(result);
			ExceptionExit();
		}
		else{
			InitDataWithResp(resp);
		}
	}	
	
	private void InitDataWithResp(QueryCarbonDetailResp resp)
	{
		Client.Instance().Data.NPCHelp=false;
		Client.Instance().Data.OutNPCHelpHeroInfoRe=null;
		// The helper string has the form heroNo_level; "1001_20" gives hero 1001 at level 20. An
		// empty string means there is no helper, and the hero stays cleared.
		string npcHero=resp.getNpcHero();
		if(npcHero!=string.Empty)
		{
			Client.Instance().Data.NPCHelp=true;
			string[] info=npcHero.Split(new char[]{'_'});
			
			// The helper is built locally with id -1, fixed status and slot values, empty
			// equipment, and attack, health and guide taken from the hero config; IsNpcHelp marks
			// it as an NPC helper.
			long heroId=-1;
			int heroNo=int.Parse(info[0]);
			int heroLevle=int.Parse(info[1]);
			HeroItemData basicInfo=XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(heroNo.ToString());
			int soldierNo=basicInfo.SoldierType;
			long seriesNo=0;
			int onArray=1;
			int power=basicInfo.Attack;
			int life=basicInfo.Health;
			int guide = basicInfo.guide;
			byte status=1;
			int equipPos=-1;
			string equips=string.Empty;
			int hp=0;
			int mp=0;
			QueryHeroInfoRe _newCommonHeroInfoRe=new QueryHeroInfoRe();
			_newCommonHeroInfoRe.setHeroId(heroId);//id
			_newCommonHeroInfoRe.setHeroNo(heroNo);//packageno
			_newCommonHeroInfoRe.setHeroLevel(heroLevle);
			_newCommonHeroInfoRe.setSoldierNo(soldierNo);
			_newCommonHeroInfoRe.setOnArray(onArray);
			_newCommonHeroInfoRe.setPower(power);
			_newCommonHeroInfoRe.setStrength(life);
			_newCommonHeroInfoRe.setGuild(guide);
			_newCommonHeroInfoRe.setStatus(status);
			_newCommonHeroInfoRe.setSeriesNo(equipPos);
			_newCommonHeroInfoRe.setEquips(equips);
			_newCommonHeroInfoRe.setHp(hp);
			_newCommonHeroInfoRe.setMp(mp);
			_newCommonHeroInfoRe.IsNpcHelp=true;
			Client.Instance().Data.OutNPCHelpHeroInfoRe=_newCommonHeroInfoRe;
		}
		// Sweeping needs three stars: a stage cleared with 2 stars hides the sweep area, and one
		// with 3 stars shows it.
		int carbonStar=CarbonStarManager.Instance.GetStarNumByCarbonIndex(RoleDataService.Instance.clickCarbonIndex,RoleDataService.Instance.clickSubIndex);
		if(carbonStar<3)//必须是最后一个星级完成才能被扫荡
		{
			SwipeOut.SetActive(false);
		}
		else
		{
			SwipeOut.SetActive(true);
		}
		
		// The ten-sweep button is shown only to gold VIP players; the single sweep follows
		// SwipeOut alone.
		if(RoleDataService.Instance.M_RoleData.goldVipLeftDays>0)
		{
			Swipe_Ten_Button.gameObject.SetActive(true);
		}
		else
		{
			Swipe_Ten_Button.gameObject.SetActive(false);
		}
		
		BramedexTools.ClearAllChildBut(DropParent.transform,"XXOO",Destroy);
		// Old monster icons are removed before initMonster adds new ones, so icons from an earlier
		// stage do not pile up.
		BramedexTools.ClearAllChildBut(MonsterPos.transform,string.Empty,Destroy);
		gameObject.SetActive(true);
		
		SubCarbonData subCarbonData = XMLManager.Instance.CarbonXmlClass.GetSubCarbonDataByIndexes(RoleDataService.Instance.clickCarbonIndex, RoleDataService.Instance.clickSubIndex);
		//副本描述
		if(MissionDes!=null)
		{
			MissionDes.text=LocalizationManager.Instance.GetLocText(subCarbonData.strBossDesc);
		}
		//副本名字
		if(TitleLabel!=null)
		{
			TitleLabel.text=LocalizationManager.Instance.GetLocText(subCarbonData.name);
		}
		//需要体力
		if(PowerLabel!=null)
		{
			PowerLabel.text = headRed+subCarbonData.costForce.ToString()+headTail;
		}
		//可参加次数
		mTotalChallengeTimes=resp.getTotalChallengeTimes();
		mLeftChallengeTimes=resp.getLeftChallengeTimes();
		if (resp.getTotalChallengeTimes()!=-1)
		{
			LeftTime.gameObject.SetActive(true);
			LeftTimeLabel2.text = headRed+mLeftChallengeTimes+"/"+mTotalChallengeTimes+headTail;
		}
		else
		{
			LeftTime.gameObject.SetActive(false);
		}
		string bossNoStr=subCarbonData.strBossNo;
		
		//怪物按照配置表加载
		initMonster(bossNoStr);
		
		
		List<object> resultList=resp.getRewardList();
		Debug.LogError("DropListCount: "+resultList.Count);
		// Drop icons sit 110 units apart starting at x=0. Only the first three show a name, so
		// with five drops the icons sit at x=0 to 440 and names appear at x=0, 110 and 220.
		for(int i=0;i<resultList.Count;i++)
		{
			ActivityCommonItemInfoRe item=resultList[i] as ActivityCommonItemInfoRe;
			GameObject child=Instantiate(DropIconPrefab) as GameObject;
			child.transform.parent=DropParent.transform;
			child.transform.localPosition=new Vector3(110*i,0,0);
			child.transform.localScale=Vector3.one;
			bool showPrisonName=true;
			if(i>=3)
			{
				showPrisonName=false;
			}
			child.GetComponent<TreasureIcon>().init(item.getIsResolving(),item.getValue(),1,false,true,showPrisonName,false);
		}
		// The user guide check runs only after the panel is filled, so any guide step can rely on
		// its contents.
		if(UserGuide.Instance.SUBCARBON!=null)
		{
			UserGuide.Instance.SUBCARBON.CheckUserGuide();
		}
			
	}
	
	/// <summary>
	/// Builds one icon per monster number. In a team that has a boss, each boss sits at x=220 at
	/// scale 0.6 with its flag shown, and the others sit at offCount*105 at scale 0.5, where
	/// offCount counts only non-bosses. For a list [minion, minion, boss], the minions go to x=0
	/// and 105 and the boss to 220. In a team with no boss, every icon goes to i*105 and its boss
	/// flag is left as the prefab has it.
	/// </summary>
	private void initMonster(string bossNoStr)
	{
		Debug.LogError(bossNoStr);
		List<string> list=XMLManager.Instance.CarbonXmlClass.getMonsterNoList(bossNoStr);
		bool isBossTeam=XMLManager.Instance.EnemyItemXmlClass.HasBoss(list);
		int offCount=0;
		enemyInfoDic.Clear();
		for(int i=0;i<list.Count;i++)
		{
			string monsterNo=list[i];
			EnemyInfo enemyInfo=XMLManager.Instance.EnemyItemXmlClass.GetText(monsterNo);
			// A missing enemy is skipped, but i still advances, so later icons keep their list
			// index in both position and name.
			if(enemyInfo==null)
			{
				Debug.LogError("怪物在Enemyitem中找不到:"+monsterNo);
				continue;
			}
			string icon=enemyInfo.Icon;
			bool isBoss=enemyInfo.isBoss;
			Object iconPrefab=null;
			string iconName=string.Empty;
			SubCarbonPreloadManager.Instance.GetIconPrefabByMonsterNo(icon,ref iconPrefab,ref iconName);
			if(iconPrefab!=null)
			{
				GameObject child=Instantiate(iconPrefab) as GameObject;
				// The icon is named by its list index, so ShowTipsHandler can parse that index
				// from the name and look up its EnemyInfo.
				child.name=i.ToString();
				if(!enemyInfoDic.ContainsKey(child.name))
				{
					enemyInfoDic.Add(child.name,enemyInfo);
				}
				UISprite sp=child.transform.FindChild("Sprite").GetComponent<UISprite>();
				Debug.LogError("颜色值："+enemyInfo.RGBA);
				// RGBA holds four comma-separated bytes in the form r,g,b,a; an empty string means
				// white. A part outside 0 to 255 makes byte.Parse throw.
				if(enemyInfo.RGBA==string.Empty)
				{
					sp.color=new Color32(255,255,255,255);
				}
				else
				{
					string[] colors=enemyInfo.RGBA.Split(new char[]{','});
					sp.color=new Color32(byte.Parse(colors[0]),byte.Parse(colors[1]),byte.Parse(colors[2]),byte.Parse(colors[3]));
				}
				UISprite isBossFlag=child.transform.FindChild("IsBoss/isBoss").GetComponent<UISprite>();
				sp.spriteName=iconName;
				sp.MakePixelPerfect();
				Vector3 childPos=Vector3.zero;
				Vector3 childScale=Vector3.one;
				if(isBossTeam)
				{
					if(isBoss)
					{
						childPos=new Vector3(220,0,0);
						childScale=new Vector3(0.6f,0.6f,1.0f);
						isBossFlag.gameObject.SetActive(true);
					}
					else
					{			
						childPos=new Vector3(offCount*105,0,0);	
						childScale=new Vector3(0.5f,0.5f,1.0f);
						isBossFlag.gameObject.SetActive(false);
						offCount++;
					}
				}
				else
				{
					childPos=new Vector3(i*105,0,0);
					childScale=new Vector3(0.5f,0.5f,1.0f);
				}
				BramedexTools.AddChildTo(MonsterPos.transform,child.transform,childPos,Vector3.zero,childScale);
				
				UIEventListener.Get(child).onPress+=ShowTipsHandler;
				iconPrefab=null;
				child=null;
			}
		}
		// Any earlier tooltip is destroyed before a new one is made under Drop's parent. The new
		// tooltip starts hidden until an icon is pressed.
		if(Tips)
		{
			Destroy(Tips);
		}
		SubCarbonPreloadManager.Instance.GetGlobalTips(ref Tips,Drop.transform.parent,MonsterAtlas,string.Empty,"pinzhi-huang",string.Empty,string.Empty,string.Empty,string.Empty,true,false);
		Tips.SetActive(false);
	}
	
	/// <summary>
	/// Pressing an icon shows the tooltip and releasing it hides the tooltip. Names missing from
	/// enemyInfoDic are only logged.
	/// </summary>
	private void ShowTipsHandler(GameObject go,bool state)
	{
		EnemyInfo enemyInfo=null;
		if(enemyInfoDic.ContainsKey(go.name))
		{
			if(state)
			{
				int index=int.Parse(go.name);
				float height=0;
				// The tooltip goes to x=-160+105*index, at height 110 for index 2 and 90
				// otherwise; index 1 gives (-55, 90). It uses the list index, not where a boss
				// icon was actually placed.
				if(index==2)
				{
					height=110;
				}
				else
				{
					height=90;	
				}
				enemyInfo=enemyInfoDic[go.name];
				string enemyType=string.Empty;
				if(enemyInfo.isBoss)
				{
					// The level line uses one localized format; "BOSS" fills its second slot for
					// bosses, and an empty string fills it otherwise.
					enemyType=string.Format(LocalizationManager.Instance.GetLocText("54-1-11"),enemyInfo.level,"BOSS");
				}
				else
				{
					enemyType=string.Format(LocalizationManager.Instance.GetLocText("54-1-11"),enemyInfo.level,string.Empty);
				}
				Vector3 pos=new Vector3(-160+105*index,height,Tips.transform.localPosition.z);
				Tips.transform.localPosition=pos;
				Tips.transform.localScale=Vector3.one;
				Debug.LogError("pos: "+Tips.transform.localPosition);
				Tips.GetComponent<TreasureIconTipsController>().init(MonsterAtlas,enemyInfo.Icon,"pinzhi-huang",LocalizationManager.Instance.GetLocText(enemyInfo.Name),enemyType,string.Empty,LocalizationManager.Instance.GetLocText(enemyInfo.Desc),true,false,enemyInfo.RGBA);
				Tips.gameObject.SetActive(true);
			}
			else
			{
				Tips.gameObject.SetActive(false);
			}
		}
		else
		{
			Debug.LogError("can't find key in ScdDic, key: "+go.name);
		}
	}
	
	public override void NotifyOnHover (GameObject sender)
	{
		base.NotifyOnHover (sender);
	}
	/// <summary>
	/// Routes clicks by substrings of the sender's name. EnterCarbon on an ordinary stage is
	/// refused with error 75155 when no attempts are left; on a dragon stage it sends level,
	/// DragonIndex+1 and 3 to FightProxy.
	/// </summary>
	public override void NotifyOnClick (GameObject sender)
	{
		base.NotifyOnClick (sender);
		ActivityCommonItemInfoRe item=null;
		if(sender.name.Contains("EnterCarbon"))
		{
			if(mCarbonInfoType==(int)FightType.ORDINARY_FIGHT)
			{
				if(mLeftChallengeTimes==0)
				{
					PromptManager.Instance.Error(75155);
					return;
				}
				ROOT.SCU.EnterSubCarbon();
			}
			else if(mCarbonInfoType==(int)FightType.DRAGON_FIGHT)
			{
				FightProxy.Instance.Send(RoleDataService.Instance.DragonLevel,RoleDataService.Instance.DragonIndex+1,3);
			}
		}
		else if(sender.name.Contains("ReturnBtn"))
		{
			BackExit();
		}
		else if(sender.name.Contains("ColliderMark"))
		{
			BackExit();
		}
		else if(sName[0]!=null&&sender.name.Contains(sName[0]))
		{
			if(mySp.ContainsKey(sender))
			{
				item = mySp[sender];
			}
			else{
				return;
			}
			SetMission(item);
			// All five highlights are turned off before the chosen one is turned on, so only one
			// stays visible.
			CloseAllHighLight();
			Sprite0.gameObject.SetActive(true);
		}
		else if(sName[1]!=null&&sender.name.Contains(sName[1]))
		{
			if(mySp.ContainsKey(sender))
			{
				item=mySp[sender];
			}
			else{
				return;
			}
			SetMission(item);
			CloseAllHighLight();
			Sprite1.gameObject.SetActive(true);
		}
		else if(sName[2]!=null&&sender.name.Contains(sName[2]))
		{
			if(mySp.ContainsKey(sender))
			{
				item=mySp[sender];
			}
			else{
				return;
			}
			SetMission(item);
			CloseAllHighLight();
			Sprite2.gameObject.SetActive(true);
		}
		else if(sName[3]!=null&&sender.name.Contains(sName[3]))
		{
			if(mySp.ContainsKey(sender))
			{
				item=mySp[sender];
			}
			else{
				return;
			}
			SetMission(item);
			CloseAllHighLight();
			Sprite3.gameObject.SetActive(true);
		}
		else if(sName[4]!=null&&sender.name.Contains(sName[4]))
		{
			if(mySp.ContainsKey(sender))
			{
				item=mySp[sender];
			}
			else{
				return;
			}
			SetMission(item);
			CloseAllHighLight();
			Sprite4.gameObject.SetActive(true);
		}
	}
	
	
	public void SetMission(ActivityCommonItemInfoRe item)
	{
		if(item==null)
		{
			return;
		}
		switch(item.getIsResolving())
		{
		case (int)SmallItemType.HERO_TYPE:
			HeroItemData heroBasicInfo=XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(item.getValue());
			if(heroBasicInfo!=null)
			{
				
			}
		    break;
		case (int)SmallItemType.KNAPSACK_ITEM:
			break;
		case (int)SmallItemType.MONSTER_TYPE:
			MonsterData monsterVo=XMLManager.Instance.MonsterXmlClass.GetMonsterData(item.getValue());
			if(monsterVo!=null)
			{
				
			}
			break;
		}
	}
	
	public void CloseAllHighLight()
	{
		Sprite0.gameObject.SetActive(false);
		Sprite1.gameObject.SetActive(false);
		Sprite2.gameObject.SetActive(false);
		Sprite3.gameObject.SetActive(false);
		Sprite4.gameObject.SetActive(false);
	}
	
	void ExceptionExit()
	{
		BackExit();
	}
	
	/// <summary>
	/// Clears the monster and drop icons before the root closes, so the next CallingShow starts
	/// from empty parents.
	/// </summary>
	void BackExit()
	{
		BramedexTools.ClearAllChildBut(MonsterPos.transform,"XXX",Destroy);
		BramedexTools.ClearAllChildBut(DropParent.transform,"XXX",Destroy);
		ROOT.Exit();
	}
}
