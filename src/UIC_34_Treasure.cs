/*
 * Drives a treasure-draw panel with a gold side and a diamond side, each offering a single draw
 * and a ten-draw purchase. On entry it asks the server (42295) for lottery info, and
 * QueryLotteryInfo fills the shared static prices, lottery numbers and free-draw states and sets
 * up the cost displays. A buy click checks the balance, unhooks all four buy buttons and sends
 * 42293. OnServerLotteryHandler then rehooks them, shows the results and queries again so the
 * panel reflects the new state. Check and back buttons slide each side's two boxes 500 units up or
 * down with iTween, and reset puts them back on exit.
 */
using UnityEngine;
using System;

public class UIC_34_Treasure : UIC {
	
	public UIC_0_Common UIC_Common;
	public GameObject GoldBox;
	public GameObject GoldBox1;
	public GameObject DiamondBox;
	public GameObject DiamondBox1;
	
	public UIImageButton GoldCheckButton;
	public UIImageButton DiamondCheckButton;
	
	public GameObject GoldBackButton;
	public GameObject DiamondBackButton;
	
	public UIImageButton One_GoldBuyButton;
	public UIImageButton Ten_GoldBuyButton;
	public UIImageButton One_DiamondBuyButton;
	public UIImageButton Ten_DiamondBuyButton;
	public UISprite DiamondDescIcon;
	
	public TreasureResultController treasureResultController;
	
	public UILabel GoldTenPriceLabel;
	public UILabel DiamondTenPriceLabel;
	
	public UILabel GoldTenDescLabel;
	public UILabel DiamondTenDescLabel;
	
	public UIButton PlayButton;
	
	public AudioClip m_SliderClip;
	
	/// <summary>
	/// Lottery numbers from the latest query, sent back as the lottery type in each draw request;
	/// OnDestroy resets them and the prices below to 0.
	/// </summary>
	public static int goldLotteryNo = 0;
	public static int diamondLotteryNo = 0;
	
	/// <summary>
	/// Prices come from the button with times 1 or 10 for each currency; the ten-draw labels and
	/// the checks made before sending a draw both use them.
	/// </summary>
	public static int goldOncePrice = 0;
	public static int goldTenPrice = 0;
	public static int diamondOncePrice = 0;
	public static int diamondTenPrice = 0;
	
	/// <summary>
	/// Free state of the single draw: 1 means a free draw can be taken now, 0 means it cannot, and
	/// 2 is the value before any query reply has been handled. It is sent as the IsFree field of
	/// single-draw requests, and when it is 1 the balance check is skipped.
	/// </summary>
	public static byte isGoldFree = 2;
	public static byte isDiamondFree = 2;
	
	/// <summary>
	/// Results of judgeMoneyIsEnough, kept static so any caller of that public method sees them;
	/// reBack sets all four back to true.
	/// </summary>
	public static bool isGoldOnceEnough = true;
	public static bool isGoldTenEnough = true;
	public static bool isDiamondOnceEnough = true;
	public static bool isDiamondTenEnough = true;
	
	/// <summary>
	/// Remembers which currency the pending draw used, so the result controller is told gold (true)
	/// or diamond (false) when the response arrives.
	/// </summary>
	private bool isGoldExtract;
	
	/// <summary>
	/// Registers the button handlers once for the object's lifetime. The 42294 draw-response
	/// listener stays until OnDestroy, while the 42296 query listener is added in OnEnter and
	/// removed in OnExit.
	/// </summary>
	void Start () {
		UIEventListener.Get (GoldCheckButton.gameObject).onClick = GoldCheckHandler;
		UIEventListener.Get (DiamondCheckButton.gameObject).onClick = DiamondCheckHandler;
		
		UIEventListener.Get (GoldBackButton.gameObject).onClick = GoldBackHandler;
		UIEventListener.Get (DiamondBackButton.gameObject).onClick = DiamondBackHandler;
		
		// PlayButton reacts to a double click, not a single one.
		UIEventListener.Get (PlayButton.gameObject).onDoubleClick = PlayHandler;
		
		this.addBuyButtonListeners ();
		
		Client.NetMessageDispather.addEventListener(42294, new EventDispatchers.EventHandler (OnServerLotteryHandler));
    }
	
	protected override void OnEnter ()
	{
		base.OnEnter ();
		
		UIC_Common.ShowLongLinCoinWithTitle("04-30-3");
		UIC_Common.Enter();
		
		// The listener is added before the query is sent so that the reply reaches
		// QueryLotteryInfo.
		Client.NetMessageDispather.addEventListener (42296, new EventDispatchers.EventHandler (this.QueryLotteryInfo));
		NetUtils.Send(42295, true);
		
		if (UserGuide.Instance.MAINCITY != null) {
			UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInGambleBox();
		}
	}
	
	/// <summary>
	/// Handles the lottery-info reply by scanning every lottery's buttons. The cost type picks the
	/// currency (2 gold, 3 diamond) and times picks single (1) or ten (10). For gold single draws,
	/// no free times left gives state 0. Free times left with no cooldown gives 1. Otherwise the
	/// state is 0 and a countdown is shown. Example: leftFreeTimes 2 and leftFreeCDTime 45000 ms
	/// give seconds 45, isGoldFree 0 and both gold boxes counting down from 45.
	/// </summary>
	private void QueryLotteryInfo(int id, object args)
	{
		// Clears stale not-enough flags before the ten-draw labels below recompute theirs.
		this.reBack ();
		
		QueryLotteryInfoResp data = args as QueryLotteryInfoResp;
		for(int i=0; i<data.getLotteryInfoListSize(); i++) {
			QueryLotteryInfoRe lotteryInfo = data.getLotteryInfoList()[i] as QueryLotteryInfoRe;
			int leftFreeTimes = 0;
			long leftFreeCDTime = 0L;
			for(int j=0;j<lotteryInfo.getButtonListSize();j++) {
				QueryLotteryButtonInfoRe buttonInfo = lotteryInfo.getButtonList()[j] as QueryLotteryButtonInfoRe;
				if(buttonInfo.getCostType() == 2) {
					goldLotteryNo = lotteryInfo.getLotteryNo();
					if(buttonInfo.getTimes() == 1) {
						goldOncePrice = buttonInfo.getCost();
						leftFreeTimes = buttonInfo.getLeftFreeTimes();
						leftFreeCDTime = buttonInfo.getLeftFreeCDTime();
						int totalFreeTimes = buttonInfo.getTotalFreeTimes();
						// The cooldown arrives in milliseconds; integer division drops the
						// remainder, so 1999 ms becomes 1 second.
						int seconds = (int)leftFreeCDTime/1000;
						if(leftFreeTimes == 0) {
							isGoldFree = 0;
							GoldBox.GetComponent<TreasureCostShow>().init(false, true, 0, 0, totalFreeTimes);
							GoldBox1.GetComponent<TreasureCostShow>().init(false, true, 0, 0, totalFreeTimes);
						} else if(leftFreeCDTime == 0L) {
							isGoldFree = 1;
							GoldBox.GetComponent<TreasureCostShow>().init(true, true, 0, leftFreeTimes, totalFreeTimes);
							GoldBox1.GetComponent<TreasureCostShow>().init(true, true, 0, leftFreeTimes, totalFreeTimes);
						} else {
							isGoldFree = 0;
							GoldBox.GetComponent<TreasureCostShow>().init(true, true, seconds, leftFreeTimes, totalFreeTimes);
							GoldBox1.GetComponent<TreasureCostShow>().init(true, true, seconds, leftFreeTimes, totalFreeTimes);
						}
					} else if(buttonInfo.getTimes() == 10) {
						goldTenPrice = buttonInfo.getCost();
					}
				} else if(buttonInfo.getCostType() == 3) {
					diamondLotteryNo = lotteryInfo.getLotteryNo();
					if(buttonInfo.getTimes() == 1) {
						diamondOncePrice = buttonInfo.getCost();
						leftFreeTimes = buttonInfo.getLeftFreeTimes();
						leftFreeCDTime = buttonInfo.getLeftFreeCDTime();
						int seconds = (int)leftFreeCDTime/1000;
						// Diamond single draws ignore the cooldown when free times remain: any
						// positive leftFreeTimes makes the draw free.
						if(leftFreeTimes == 0) {
							isDiamondFree = 0;
							DiamondBox.GetComponent<TreasureCostShow>().init(false, false, seconds, 0 , 0);
							DiamondBox1.GetComponent<TreasureCostShow>().init(false, false, seconds, 0 , 0);
						} else {
							isDiamondFree = 1;
							DiamondBox.GetComponent<TreasureCostShow>().init(true, false, 0, 0 , 0);
							DiamondBox1.GetComponent<TreasureCostShow>().init(true, false, 0, 0 , 0);
						}
					} else if(buttonInfo.getTimes() == 10) {
						diamondTenPrice = buttonInfo.getCost();
					}
				}
			}
			
		}
		// Any value other than 0 or 1 leaves the icon as it was.
		if (RoleDataService.Instance.M_RoleData.m_isFirst288Lottery == 0) {
			DiamondDescIcon.spriteName = "zuanshishouchou";
		} else if (RoleDataService.Instance.M_RoleData.m_isFirst288Lottery == 1) {
			DiamondDescIcon.spriteName = "zuanshishilianchou";
		}
		
		// Only the ten-draw labels are written here; single-draw prices get no label in this
		// method and are checked only when clicked.
		setLabelAndColor(GoldTenPriceLabel, goldTenPrice, true, false);
		setLabelAndColor(DiamondTenPriceLabel, diamondTenPrice, false, false);
		
		GoldTenDescLabel.text = LocalizationManager.Instance.GetLocText("54-1-5");
		DiamondTenDescLabel.text = LocalizationManager.Instance.GetLocText("54-1-6");
	}
	
	public static void setLabelAndColor(UILabel label, int price, bool goldOrDiamond, bool oneOrTen) {
		judgeMoneyIsEnough(price, goldOrDiamond, oneOrTen);
		label.text = price.ToString();	
	}
	
	/// <summary>
	/// goldOrDiamond picks the balance (true: m_Coin, false: m_Gold) and oneOrTen picks the single
	/// (true) or ten (false) flag. The flag is false only when the price exceeds the balance, so an
	/// equal balance counts as enough. Example: price 300 with m_Coin 250 and oneOrTen false sets
	/// isGoldTenEnough to false.
	/// </summary>
	public static void judgeMoneyIsEnough(int price, bool goldOrDiamond, bool oneOrTen) {
		if(goldOrDiamond) {
			long coin = RoleDataService.Instance.M_RoleData.m_Coin;
			if(price > coin) {
				if(oneOrTen) 
					isGoldOnceEnough = false;
				else 
					isGoldTenEnough = false;
			} else {
				if(oneOrTen) 
					isGoldOnceEnough = true;
				else 
					isGoldTenEnough = true;
			}
		} else {
			int diamond = RoleDataService.Instance.M_RoleData.m_Gold;
			if(price > diamond) {
				if(oneOrTen) 
					isDiamondOnceEnough = false;
				else 
					isDiamondTenEnough = false;
			} else  {
				if(oneOrTen) 
					isDiamondOnceEnough = true;
				else 
					isDiamondTenEnough = true;
			}
		}
	}

	/// <summary>
	/// Shows an alert whose OK opens the coin top-up panel for gold draws or the gold top-up panel
	/// for diamond draws; cancel runs CancelDelegate.
	/// </summary>
	public void MoneyNotEnoughHandler(bool goldOrDiamond) {
		string strmsg = string.Empty;
		
		if(goldOrDiamond) {
			strmsg = LocalizationManager.Instance.GetLocText("54-1-7");
			AlertViewManager.Instance.ShowAlertView(LocalizationManager.Instance.GetLocText("4-26-1"), strmsg, true, new OnClickOkDelegate (this.OKDelegate_Gold),true, new OnClickCancelDelegate(this.CancelDelegate),-1f);
			
		} else {
			strmsg = LocalizationManager.Instance.GetLocText("54-1-8");
			bool pay = true;
			if (pay) {
				AlertViewManager.Instance.ShowAlertView(LocalizationManager.Instance.GetLocText("4-26-1"), strmsg, true, new OnClickOkDelegate (this.OKDelegate_Diamond),true, new OnClickCancelDelegate(this.CancelDelegate),-1f);
			} else {
				AlertViewManager.Instance.ShowAlertView(LocalizationManager.Instance.GetLocText("4-26-1"), strmsg, false, null , true, new OnClickCancelDelegate(this.CancelDelegate),-1f);
			}
			
		}
	}
	
	private void OKDelegate_Gold() {
		UIC_Common.CallAddCoinPanel();
	}
	
	private void OKDelegate_Diamond() {
		UIC_Common.CallAddGoldPanel();
	}
	
	/// <summary>
	/// Hides the result view if it is still showing when the alert is cancelled.
	/// </summary>
	private void CancelDelegate() {
		if(treasureResultController.gameObject.activeInHierarchy)
			treasureResultController.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Resets the shared statics to their initial values so a later instance does not start from
	/// this one's prices or free states. The buy buttons are unhooked before the references are
	/// cleared because removeBuyButtonListeners reads them.
	/// </summary>
	void OnDestroy () {
		Client.NetMessageDispather.removeEventListener (42294);
		goldLotteryNo = 0;
		diamondLotteryNo = 0;
		goldOncePrice = 0;
		goldTenPrice = 0;
		diamondOncePrice = 0;
		diamondTenPrice = 0;
		isGoldFree = 2;
		isDiamondFree = 2;
		treasureResultController.gameObject.SetActive (false);
		removeBuyButtonListeners ();
		
		UIC_Common = null;
		DiamondDescIcon = null;
		GoldBox = null;
		GoldBox1 = null;
		DiamondBox = null;
		DiamondBox1 = null;
		
		GoldCheckButton = null;
		DiamondCheckButton = null;
		
		GoldBackButton = null;
		DiamondBackButton = null;
		
		One_GoldBuyButton = null;
		Ten_GoldBuyButton = null;
		One_DiamondBuyButton = null;
		Ten_DiamondBuyButton = null;
		
		treasureResultController = null;
		
		GoldTenPriceLabel = null;
		DiamondTenPriceLabel = null;
		
		GoldTenDescLabel = null;
		DiamondTenDescLabel = null;
		
		PlayButton = null;
		m_SliderClip = null;
	}
	
	/// <summary>
	/// Slides the front gold box up to y 500 and brings the second box from below to y 0, both over
	/// 0.5 s. Only the second tween calls MoveComplete, so the guide check runs once after the
	/// slide.
	/// </summary>
	private void GoldCheckHandler(GameObject go) {
		if (m_SliderClip != null) {
			NGUITools.PlaySound (m_SliderClip, PlayerPrefsManager.Instance.GetSoundVoume (), 1f);
		}
		iTween.MoveTo (GoldBox, iTween.Hash ("time", 0.5f, 
		                                     "easeType", iTween.EaseType.linear, "islocal", true, "position", new Vector3 (GoldBox.transform.localPosition.x, 500f, 0f)
		                                     ));
		iTween.MoveTo (GoldBox1, iTween.Hash ("time", 0.5f, 
		                                      "easeType", iTween.EaseType.linear, "islocal", true, "position", new Vector3 (GoldBox1.transform.localPosition.x, 0f, 0f)
		                                      , "oncompletetarget", this.gameObject, "oncomplete", "MoveComplete"
		                                      ));
	}
	
	private void DiamondCheckHandler(GameObject go) {
		if (m_SliderClip != null) {
			NGUITools.PlaySound (m_SliderClip, PlayerPrefsManager.Instance.GetSoundVoume (), 1f);
		}
		iTween.MoveTo (DiamondBox, iTween.Hash ("time", 0.5f, 
		                                        "easeType", iTween.EaseType.linear, "islocal", true, "position", new Vector3 (DiamondBox.transform.localPosition.x, 500f, 0f)
		                                        ));
		iTween.MoveTo (DiamondBox1, iTween.Hash ("time", 0.5f, 
		                                         "easeType", iTween.EaseType.linear, "islocal", true, "position", new Vector3 (DiamondBox1.transform.localPosition.x, 0f, 0f)
		                                         , "oncompletetarget", this.gameObject, "oncomplete", "MoveComplete"
		                                         ));
	}
	
	private void MoveComplete() {
		if (UserGuide.Instance.MAINCITY != null) {
			UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInGambleBox();
		}
	}
	
	/// <summary>
	/// Reverses the check slide: the front box returns to y 0 and the second box drops to y -500.
	/// </summary>
	private void GoldBackHandler(GameObject go) {
		if (m_SliderClip != null) {
			NGUITools.PlaySound (m_SliderClip, PlayerPrefsManager.Instance.GetSoundVoume (), 1f);
		}
		iTween.MoveTo (GoldBox, iTween.Hash ("time", 0.5f, 
		                                     "easeType", iTween.EaseType.linear, "islocal", true, "position", new Vector3 (GoldBox.transform.localPosition.x, 0f, 0f)
		                                     ));
		iTween.MoveTo (GoldBox1, iTween.Hash ("time", 0.5f, 
		                                      "easeType", iTween.EaseType.linear, "islocal", true, "position", new Vector3 (GoldBox1.transform.localPosition.x, -500f, 0f)
		                                      ));
	}
	
	private void DiamondBackHandler(GameObject go) {
		if (m_SliderClip != null) {
			NGUITools.PlaySound (m_SliderClip, PlayerPrefsManager.Instance.GetSoundVoume (), 1f);
		}
		iTween.MoveTo (DiamondBox, iTween.Hash ("time", 0.5f, 
		                                        "easeType", iTween.EaseType.linear, "islocal", true, "position", new Vector3 (DiamondBox.transform.localPosition.x, 0f, 0f)
		                                        ));
		iTween.MoveTo (DiamondBox1, iTween.Hash ("time", 0.5f, 
		                                         "easeType", iTween.EaseType.linear, "islocal", true, "position", new Vector3 (DiamondBox1.transform.localPosition.x, -500f, 0f)
		                                         ));
	}
	
	/// <summary>
	/// A free single draw (isGoldFree 1) skips the balance check; otherwise the balance is checked
	/// again at click time, since it may have changed since the query. The buttons are unhooked
	/// before sending, so further clicks cannot send more draws until OnServerLotteryHandler
	/// rehooks them.
	/// </summary>
	private void One_GoldBuyHandler(GameObject go) {
		if(isGoldFree != 1) {
			judgeMoneyIsEnough(goldOncePrice, true, true);
			if(!isGoldOnceEnough) {
				MoneyNotEnoughHandler(true);
				return;
			}
		}
		
		this.removeBuyButtonListeners ();
		isGoldExtract = true;
		LotteryReq data = new LotteryReq ();
		data.setLotteryType (goldLotteryNo);
		data.setTimes (1);
		data.setIsFree (isGoldFree);
		NetUtils.Send(42293, data, true);
	}
	
	/// <summary>
	/// Ten draws are never free here, so the balance is always checked and IsFree is sent as 0.
	/// </summary>
	private void Ten_GoldBuyHandler(GameObject go) {
		judgeMoneyIsEnough(goldTenPrice, true, false);
		if(!isGoldTenEnough) {
			MoneyNotEnoughHandler(true);
			return;
		}
		this.removeBuyButtonListeners ();
		isGoldExtract = true;
		LotteryReq data = new LotteryReq ();
		data.setLotteryType (goldLotteryNo);
		data.setTimes (10);
		data.setIsFree (0);
		NetUtils.Send(42293, data, true);
	}
	
	/// <summary>
	/// Mirrors the gold single draw using diamond prices, the m_Gold balance and isDiamondFree.
	/// </summary>
	private void One_DiamondBuyHandler(GameObject go) {
		if(isDiamondFree != 1) {
			judgeMoneyIsEnough(diamondOncePrice, false, true);
			if(!isDiamondOnceEnough) {
				MoneyNotEnoughHandler(false);
				return;
			}
		}
		
		this.removeBuyButtonListeners ();
		isGoldExtract = false;
		LotteryReq data = new LotteryReq ();
		data.setLotteryType (diamondLotteryNo);
		data.setTimes (1);
		data.setIsFree (isDiamondFree);
		Debug.LogError("diamondLotteryNo: " + diamondLotteryNo + "  isDiamondFree: " + isDiamondFree);
		NetUtils.Send(42293, data, true);
	}
	
	private void Ten_DiamondBuyHandler(GameObject go) {
		judgeMoneyIsEnough(diamondTenPrice, false, false);
		if(!isDiamondTenEnough) {
			MoneyNotEnoughHandler(false);
			return;
		}
		this.removeBuyButtonListeners ();
		isGoldExtract = false;
		LotteryReq data = new LotteryReq ();
		data.setLotteryType (diamondLotteryNo);
		data.setTimes (10);
		data.setIsFree (0);
		NetUtils.Send(42293, data, true);
		
	}
	
	/// <summary>
	/// Rehooks the buy buttons whatever the result. On success (1) the results are shown and the
	/// info is queried again so prices and free states update. 10008 triggers an automatic login,
	/// and any other code shows an error prompt and exits the panel.
	/// </summary>
	private void OnServerLotteryHandler(int id, object args) {
		this.addBuyButtonListeners ();
		
		LotteryResp data = args as LotteryResp;
		int result = data.getResult ();
		if (result == 1) {
			treasureResultController.init(data, isGoldExtract);
			NetUtils.Send(42295, true);
			
		} else if (result == 10008) {
			Client.Instance ().SendAutoLoginMessage ();
		} else {
			PromptManager.Instance.Error (result);
			this.OnExit ();
		}
	}
	
	/// <summary>
	/// Uses assignment rather than +=, so a repeated call replaces each handler instead of stacking
	/// a second one.
	/// </summary>
	private void addBuyButtonListeners() {
		UIEventListener.Get (One_GoldBuyButton.gameObject).onClick = this.One_GoldBuyHandler;
		UIEventListener.Get (Ten_GoldBuyButton.gameObject).onClick = this.Ten_GoldBuyHandler;
		UIEventListener.Get (One_DiamondBuyButton.gameObject).onClick = this.One_DiamondBuyHandler;
		UIEventListener.Get (Ten_DiamondBuyButton.gameObject).onClick = this.Ten_DiamondBuyHandler;
	}
	
	/// <summary>
	/// Called before each draw request and on destroy; while the buttons are unhooked, buy clicks
	/// do nothing.
	/// </summary>
	private void removeBuyButtonListeners() {
		UIEventListener.Get (One_GoldBuyButton.gameObject).onClick -= this.One_GoldBuyHandler;
		UIEventListener.Get (Ten_GoldBuyButton.gameObject).onClick -= this.Ten_GoldBuyHandler;
		UIEventListener.Get (One_DiamondBuyButton.gameObject).onClick -= this.One_DiamondBuyHandler;
		UIEventListener.Get (Ten_DiamondBuyButton.gameObject).onClick -= this.Ten_DiamondBuyHandler;
	}
	
	/// <summary>
	/// Stops listening for query replies and hides the results before restoring the box layout.
	/// </summary>
	protected override void OnExit ()
	{
		base.OnExit ();
		Client.NetMessageDispather.removeEventListener (42296);
		
		treasureResultController.gameObject.SetActive (false);
		
		reset ();		
	}
	
	/// <summary>
	/// Restores the starting layout: gold boxes at x -150, diamond boxes at x 150, front boxes at y
	/// 0 and second boxes at y -500, which matches the targets of the back handlers.
	/// </summary>
	private void reset() {
		GoldBox.transform.localPosition = new Vector3(-150f, 0, 0);
		GoldBox1.transform.localPosition = new Vector3(-150f, -500f, 0);
		DiamondBox.transform.localPosition = new Vector3(150f, 0, 0);
		DiamondBox1.transform.localPosition = new Vector3(150f, -500f, 0);
		reBack ();
	}
	
	/// <summary>
	/// Marks every balance as enough until the next check recomputes it.
	/// </summary>
	private void reBack() {
		isGoldOnceEnough = true;
		isGoldTenEnough = true;
		isDiamondOnceEnough = true;
		isDiamondTenEnough = true;
	}
	
	/// <summary>
	/// Swaps the sprite on the play button's Background child and resizes it to that sprite's
	/// native size.
	/// </summary>
	private void PlayHandler(GameObject go) {
		UISprite ui = this.PlayButton.transform.FindChild("Background").GetComponent<UISprite>();
		ui.spriteName = "xiaochou";
		ui.MakePixelPerfect();
	}
	
	private void Update() {
	}
}
