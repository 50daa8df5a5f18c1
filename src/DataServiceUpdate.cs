/*
 * Loads the player's starting data from the server when the scene starts and keeps activity,
 * login-reward and free-draw markers in step with the replies. Start attaches each listener before
 * sending its request: heroes, troops, monsters, stuff, login reward, lottery and the three bag
 * lists. Replies are written into Client.Instance().Data or into static flags that other screens
 * read, such as mActivity7 to mActivity9 and the UIC_34_Treasure free-draw flags. Update mirrors
 * those free-draw flags onto TreasureIcon every frame, and OnDestroy detaches the listeners and
 * clears the scene references.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DataServiceUpdate : MonoBehaviour
{
	public UIC_21_AcivityLogin AcivityLogin;

	/// <summary>
	/// Static, so every instance and other classes share them; only HandleActivityType writes them,
	/// and they stay false until a successful operating-activity reply arrives.
	/// </summary>
	public static bool mActivity7 = false;
	public static bool mActivity8 = false;
	public static bool mActivity9 = false;
	public GameObject TreasureIcon;
	public GameObject ActivityIcon;
	public GameObject ActivityEveryDayIcon;
	/// <summary>
	/// Written only by ServerActivityEverydayResp, and only when the result is 1.
	/// </summary>
	public static QueryActivityEverydayInfoResp mActivityEverydayInfoResp;
	
	public MainUIController mainCity;
	public SpiritSpringComponent spirit;
	public RecordsUIController popRecords;
	public Transform selfGrid;
	public GameObject mLoginRewardPoint;
	/// <summary>
	/// Latest login-reward reply as received; it is null if the reply was not a
	/// QueryActivityLoginInfoResp, and ShowLoginReward passes it on as is.
	/// </summary>
	public QueryActivityLoginInfoResp LoginRewardResp;
	
	void Start()
	{
		Client.NetMessageDispather.addEventListener(41995, ServerOperatingActivityResp);
		HeroInfoState.Instance.AddHeroInfoRespEventHandler(GetHeroInfos);
		
		RegisterEventHandler();
		RequestHeroInfos();
		RequestTroopInfos();
		RequestQueryMonsterInfo();
		RequestQueryStuffInfo();
		SendLoginRewardQueryRequest();
		
		// No reply listener for this request is added in this class.
		CarbonStarManager.Instance.SendCarbonStarsReq();
		
		Client.NetMessageDispather.addEventListener(42296, QueryLotteryInfo);
		NetUtils.Send (42295, true);

		// The bag: the server sends each list again whenever it changes.
		Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_PROP_RESP, OnItemsResp);
		Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_EQUIP_RESP, OnItemsResp);
		Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_QUERYFRAGMENTINFO_RESP, OnItemsResp);
		NetUtils.Send(ServerMessage.SERVER_PROP_REQ, true);
		NetUtils.Send(ServerMessage.SERVER_EQUIP_REQ, true);
		NetUtils.Send(ServerMessage.SERVER_QUERYFRAGMENTINFO_REQ, true);
		// The role's data is in: the announcement can be asked for.
		ChatProxy.Instance.RoleDataReady();
	}

	/// <summary>Props, equipment or fragments into ClientData; the troop screen waits for the first two after an upgrade.</summary>
	void OnItemsResp(int messageId, object args)
	{
		ClientData data = Client.Instance().Data;
		UIC_37_TroopLevelUp troop = UIC_37_TroopLevelUp.Instance;
		// Only the three messages registered in Start reach this handler, so anything that is not
		// props or equipment is cast as a fragment reply; ConvertAll casts each element and throws
		// if one is another type.
		if (args is QueryPropResp) {
			data.PropInfoList = ((QueryPropResp)args).getPropList().ConvertAll(o => (PropInfoRe)o);
			// The troop level-up screen, when it exists, is told that this list has arrived.
			if (troop != null) troop.isProp = true;
		} else if (args is QueryEquipResp) {
			data.EquipInfoList = ((QueryEquipResp)args).getEquipList().ConvertAll(o => (EquipInfoRe)o);
			if (troop != null) troop.isEquip = true;
		} else {
			data.FragmentInfoList = ((QueryFragmentInfoResp)args).getFragmentInfoList().ConvertAll(o => (QueryFragmentInfoRe)o);
		}
	}
	
	void ServerActivityEverydayResp (int messageId, object args)
	{
		Debug.Log ("EveryDay");
		PromptManager.Instance.HideConnectToServer();
		QueryActivityEverydayInfoResp response = (QueryActivityEverydayInfoResp)args;
		int result = response.getResult();
		// A result of 1 is success; any other code is shown as an error and the stored response is
		// left unchanged.
		if (result != 1) 
		{
			PromptManager.Instance.Error (result);
			return;
		}

		mActivityEverydayInfoResp = response;
	}
	
	void ServerOperatingActivityResp (int messageId, object args)
	{
		QueryOperatingActivityInfoResp response = (QueryOperatingActivityInfoResp)args;
		int result = response.getResult();
		if (result != 1) 
		{
			// This result code triggers an automatic re-login instead of an error prompt.
			if(result == 10008)
			{
				Client.Instance().SendAutoLoginMessage();
			}
			else
			{
				PromptManager.Instance.Error (result);
			}
			return;
		}
		
		// A semicolon-separated list of activity ids, for example "7;9".
		string key = response.getActivityTypes();
		Debug.Log(key+" "+ Time.time);
		HandleActivityType(key);
		
		// Each receiver is optional, so a scene without one of them still gets the others updated.
		if (mainCity != null) {
			mainCity.OnActivity8Update (mActivity8);
		}
		if (spirit != null) {
			spirit.OnActivity8Update (mActivity8);
		}
		if (popRecords != null) {
			popRecords.OnActivity7Update (mActivity7);
		}
		
		if (selfGrid != null) {
			// GetComponentsInChildren skips inactive children by default, so hidden RMBItems are
			// not updated.
			RMBItem[] items = selfGrid.GetComponentsInChildren<RMBItem>();
			for(int i = 0; i < items.Length; i++){
				items[i].OnActivity9Update(mActivity9);
			}
		}
	}
	
	/// <summary>
	/// Tokens must equal "7", "8" or "9" exactly; for "7;9" the result is mActivity7 true,
	/// mActivity8 false, mActivity9 true, and a null string clears all three.
	/// </summary>
	void HandleActivityType (string str)
	{
		if (str == null) {
			mActivity7 = false;
			mActivity8 = false;
			mActivity9 = false;
			
		}
		else {
			string[] keys = str.Split(new char[]{';'});
			bool isActivity7 = false;
			bool isActivity8 = false;
			bool isActivity9 = false;
			for (int i = 0; i < keys.Length; i++) {
				if (keys[i].Equals("7")) {
					isActivity7 = true;
				} else if (keys[i].Equals("8")) {
					isActivity8 = true;
				} else if (keys[i].Equals("9")) {
					isActivity9 = true;
				}
			}
			// All three are assigned after the loop, so an id missing from this reply turns its
			// flag off.
			mActivity7 = isActivity7;
			mActivity8 = isActivity8;
			mActivity9 = isActivity9;
		}
	}
	
	void RequestTroopInfos()
	{
		TroopGameState.Instance.SendRequest();
	}

	void RequestHeroInfos()
	{
	HeroInfoState.Instance.SendHeroInfoMessage(0, GetHeroInfos);
	
	MainCityGameState.Instance.sendCarbon ();
	MainCityGameState.Instance.SendDragonFightInfo ();
	MainCityGameState.Instance.SendExchangeDiamond2Gold ();
	}
	
	void GetHeroInfos(List<object> list)
	{
	Client.Instance().Data.RefreshHeroInfo (list);
	}
	
	void RegisterEventHandler()
	{
		MonsterInfoState.Instance.AddEventHandler ("Query", OnMonsterInfoUpdate);
		StuffInfoState.Instance.AddEventHandler ("Query", OnStuffInfoUpdate);
	}
	
	void UnRegisterEventHandler()
	{
		MonsterInfoState.Instance.RemoveEnventHandler ("Query", OnMonsterInfoUpdate);
		StuffInfoState.Instance.RemoveEnventHandler ("Query", OnStuffInfoUpdate);
	}
	
	void RequestQueryMonsterInfo()
	{
		MonsterInfoState.Instance.SendRequest ();
	}
	
	void RequestQueryStuffInfo()
	{
		StuffInfoState.Instance.SendRequest ();
	}
	
	void OnMonsterInfoUpdate(object args)
	{
		QueryMonsterStockInfoResp resp = args as QueryMonsterStockInfoResp;
		
		List<object> list = resp.getMonsterList();
		
		Client.Instance().Data.RefreshMonsterInfo(resp.getMaxSize(), 
		                                          resp.getNextIncrement(), 
		                                          resp.getNextPrice(), 
		                                          resp.getCostType(),
		                                          list);
	}
	
	void OnStuffInfoUpdate(object args)
	{
		QueryStuffInfoResp resp = args as QueryStuffInfoResp;
		
		List<object> list = resp.getStuffList();
		
		Client.Instance().Data.RefreshStuffInfo(list);
	}
	
	void QueryLotteryInfo(int id, object args)
	{
		bool isShowFlag = false;
		QueryLotteryInfoResp lotteryinfo = args as QueryLotteryInfoResp;
		int goldTimes = 0;
		int diamondTime = 0;
		// Only buttons whose getTimes() is 1 are looked at; cost type 2 drives the gold flag and
		// cost type 3 the diamond flag.
		for (int i = 0; i < lotteryinfo.getLotteryInfoListSize(); i++) {
			QueryLotteryInfoRe lotteryInfoRe = lotteryinfo.getLotteryInfoList()[i] as QueryLotteryInfoRe;
			for (int j = 0; j < lotteryInfoRe.getButtonListSize(); j++) {
				QueryLotteryButtonInfoRe lottery = lotteryInfoRe.getButtonList()[j] as QueryLotteryButtonInfoRe;
				if (lottery.getCostType() == 2)
				{
					if (lottery.getTimes() == 1)
					{
						// Cooldown is converted to whole seconds by integer division, for example
						// 90500 becomes 90.
						goldTimes = (int)lottery.getLeftFreeCDTime() / 1000;
						// Gold is free now only with free draws left and no cooldown; with draws
						// left but a cooldown, a countdown sets it later; with none left, nothing
						// changes.
						if (lottery.getLeftFreeTimes() != 0) {
							if (lottery.getLeftFreeCDTime() == 0) {
								UIC_34_Treasure.isGoldFree = 1;
								isShowFlag = true;
							} else {
								StartCoroutine(countDownTime(goldTimes, true));
							}
						}
					}
				}
				else if (lottery.getCostType() == 3)
				{
					if (lottery.getTimes() == 1)
					{
						diamondTime = (int)lottery.getLeftFreeCDTime() / 1000;
						// Diamond is marked free whenever free draws remain, and otherwise a
						// countdown is started.
						if (lottery.getLeftFreeTimes() != 0) {
							UIC_34_Treasure.isDiamondFree = 1;
							isShowFlag = true;
						} else {
							StartCoroutine(countDownTime(diamondTime, false));
						}
					}
				}
			}
		}
		// Update overwrites this on the next frame from the static flags.
		if (TreasureIcon != null) {
			TreasureIcon.SetActive (isShowFlag);
		}
	}
	
	/// <summary>
	/// Waits about one second per unit of time and then sets the chosen flag, so time 3 sets it
	/// after about three seconds and 0 or less sets it at once; the coroutine ends if this
	/// component is destroyed first.
	/// </summary>
	IEnumerator countDownTime(int time, bool goldOrDiamond) {
		while (time > 0) {
			yield return new WaitForSeconds(1f);
			time -= 1;
		}
		if (goldOrDiamond) {
			UIC_34_Treasure.isGoldFree = 1;
		} else {
			UIC_34_Treasure.isDiamondFree = 1;
		}
	}
	
	/// <summary>
	/// The flags are not reset here, so once either is 1 the icon stays on until other code sets it
	/// back.
	/// </summary>
	void Update()
	{
		if (UIC_34_Treasure.isGoldFree == 1 || UIC_34_Treasure.isDiamondFree == 1) {
			if (TreasureIcon != null) {
				TreasureIcon.SetActive (true);
			}
		} else {
			if (TreasureIcon != null) {
				TreasureIcon.SetActive (false);
			}
		}
	}
	
	void OnDestroy()
	{
		// Listeners are removed by message id alone.
		Client.NetMessageDispather.removeEventListener(41995);
		Client.NetMessageDispather.removeEventListener(42296);
		Client.NetMessageDispather.removeEventListener(ServerMessage.SERVER_PROP_RESP);
		Client.NetMessageDispather.removeEventListener(ServerMessage.SERVER_EQUIP_RESP);
		Client.NetMessageDispather.removeEventListener(ServerMessage.SERVER_QUERYFRAGMENTINFO_RESP);
		UnRegisterEventHandler();
		HeroInfoState.Instance.RemoveHeroInfoRespEnventHandler(GetHeroInfos);
		AcivityLogin = null;
		ActivityIcon = null;
		
		mainCity = null;
		spirit = null;
		popRecords = null;
		selfGrid = null;
		
		mLoginRewardPoint = null;
	}
	
	/// <summary>
	/// Public, and also called from Start; it registers the reply handler before the request is
	/// sent.
	/// </summary>
	public void SendLoginRewardQueryRequest()
	{
		LoginRewardState.Instance.AddEventHandler("Query", LoginRewardResponse);
		
		LoginRewardState.Instance.SendActivityLoginInfoRequest();
	}
	
	void LoginRewardResponse( object args)
	{
		QueryActivityLoginInfoResp response = args as QueryActivityLoginInfoResp;
		LoginRewardResp = response;
		// The reward marker is shown only for a successful reply that says a reward can be
		// claimed; a null reply hides it.
		if(response != null && response.getResult() == 1 && response.getCanAward() == 1){
			if(mLoginRewardPoint != null)
				mLoginRewardPoint.SetActive(true);
		}else{
			if(mLoginRewardPoint != null)
				mLoginRewardPoint.SetActive(false);
		}
		
		// The login panel is refreshed only while it is open.
		if(AcivityLogin != null && AcivityLogin.gameObject.activeInHierarchy)
			ShowLoginReward();
	}
	
	public void ShowLoginReward()
	{
		if(AcivityLogin != null)
			AcivityLogin.SetInfo(this, LoginRewardResp);
	} 
	
}
