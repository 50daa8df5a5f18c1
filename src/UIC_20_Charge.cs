/*
 * Recharge screen. On Enter it shows a connecting prompt, registers handlers for messages 42306
 * and 41032, and sends 42305. The 42306 reply fills the grid with one clone of itemClone per
 * listed item. Clicking a row runs clickHandle, which refuses item types 2 and 3 while the
 * matching VIP days remain. Otherwise clickHandle builds a '#'-joined sign string, hands payment
 * to the current platform and shows the ChargeInfo panel for that item. Exit removes both
 * handlers, so replies that come later are not handled here.
 */
using UnityEngine;
using System;

public class UIC_20_Charge : UIC
{
	private string itemId = string.Empty;
	private string itemName = string.Empty;
	private string itemPrice = string.Empty;
	private string itemDes = string.Empty;
	public UIC_0_Common UIC_Common;	
	public UIGrid gird;
	public GameObject ChagerList;
	private GameObject curGo;
	private int itemNo;
	public GameObject itemClone;

    private int[] TabsSequence = new int[4] { 11, 17, 17, 17 };

    private string[] IAPProductId = new string[] { 
        "com.dorlemex.PuzzleHeroesSaga.product_vip.250", 
        "com.dorlemex.PuzzleHeroesSaga.product_point.60",
        "com.dorlemex.PuzzleHeroesSaga.product_point.300", 
        "com.dorlemex.PuzzleHeroesSaga.product_point.980", 
        "com.dorlemex.PuzzleHeroesSaga.product_point.1980",
        "com.dorlemex.PuzzleHeroesSaga.product_point.3280",
        "com.dorlemex.PuzzleHeroesSaga.product_point.6480"
    };//IAP product id
	
	/// <summary>
	/// Only drops references to scene objects; the message listeners are removed in Exit, not here.
	/// </summary>
	void OnDestroy(){
		UIC_Common=null;	
		gird=null;
		ChagerList=null;
		curGo=null;
		itemClone=null;
	}

	public override void Enter ()
	{
		//show connect to the server
		PromptManager.Instance.ShowConnectToServer ();
		base.Enter ();
		// Both listeners are registered before the request is sent, so the reply handler is in
		// place whenever the answer arrives; Exit must remove this same pair.
		Client.NetMessageDispather.addEventListener (42306, ServerQueryItemRespInfo);
        Client.NetMessageDispather.addEventListener(41032, ServerQueryOrder);
        NetUtils.Send(42305, true);
	}

	public override void Exit ()
	{
		Client.NetMessageDispather.removeEventListener (42306, ServerQueryItemRespInfo);
		Client.NetMessageDispather.removeEventListener (41032, ServerQueryOrder);
		base.Exit ();
	}

	protected override void OnEnter ()
	{
		base.OnEnter ();
		UIC_Common.InitCommon (true, (new string[] { "4-58-23" }));
		UIC_Common.Enter ();
	}
	
	protected override void OnExit ()
	{
		base.OnExit ();
	}

    private void ServerQueryOrder(int messageId, object args)
    {
        GetOrderResp orderResp = (GetOrderResp)args;
        string dd = orderResp.getOrderInfo();
        Debug.Log("Order = " + dd);
	}
	
    void ServerQueryItemRespInfo(int messageId,object args){
		// The prompt shown in Enter is hidden on every reply, whatever its result.
		PromptManager.Instance.HideConnectToServer ();
		QueryItemResp resp=(QueryItemResp)args;
		int re=resp.getResult();
		// For a result other than 1: 10008 triggers an automatic login and returns at once, and
		// any other code is shown as an error for that code.
		if(re!=1){
			if(re== 10008){
				Client.Instance().SendAutoLoginMessage();
				return;
			}
			PromptManager.Instance.Error(re);
		}
		setInfo(resp);
	}
	
	private void setInfo(QueryItemResp resp){
		// Clears rows from an earlier reply, keeping only the child named "itemBack", so a
		// repeated reply does not stack duplicate rows.
		TaijiTools.ClearAllChildBut(gird.transform,"itemBack",GameObject.Destroy);
		for(int i=0;i<resp.getQueryItemReListCount();i++){
			QueryItemRe re=(QueryItemRe)resp.getQueryItemReList()[i];
			int no=re.getNo();
			GameObject go=Instantiate(itemClone) as GameObject;
            go.transform.parent = gird.transform;			
			go.transform.localScale=Vector3.one;
			go.transform.localPosition=Vector3.zero;
			ChargeItemCtl ctl=go.GetComponent<ChargeItemCtl>();
			// Each row reports clicks to clickHandle, which reads the row's ChargeItemCtl again
			// from the clicked object.
			ctl.ClickEvent+=clickHandle;
			// Rows are named by item number; for example, item 12 becomes "12". The grid uses
			// these names when it sorts.
			go.name=no+ "";
			ctl.setInfo(re);
			go.SetActive(true);
		}
		// The NGUI grid sorts and lays out the new rows on its next update.
		gird.sorted=true;
		gird.repositionNow=true;
	}
	
	#region http support
	
	/// <summary>
	/// Milliseconds since the Unix epoch in UTC, as a decimal string. Adding 0.5 before the cast
	/// rounds to the nearest millisecond instead of truncating.
	/// </summary>
	public string GetTime()
	{
		
		ulong IDD = 0;
		DateTime dtStart = new DateTime(1970, 1, 1);
		TimeSpan toNow = DateTime.Now.ToUniversalTime() - dtStart;
		IDD = (ulong)(toNow.TotalMilliseconds+0.5);
		
		return "" + IDD;
	}
	
	/// <summary>
	/// Builds a lowercase id shaped 8-4-4-4-12: random hex digits, except that the last group
	/// starts with the last eight digits of GetTime and ends with four more random digits.
	/// </summary>
	private string createGUID(){
		string result=string.Empty;
		string gun="0123456789abcdef";
		int i=0;int j=0;
		for(i=0;i<8;i++){
			result+=gun[UnityEngine.Random.Range(0,15)].ToString();
		}
		for(i=0;i<3;i++){
			result+="-";
			for(j=0;j<4;j++){
				result+=gun[UnityEngine.Random.Range(0,15)].ToString();
			}
		}
		result+="-";
		// Left-pads with zeros so the substring always has eight characters; for example,
		// "123456789012" gives "0000000123456789012", whose last eight are "56789012".
		string time="0000000"+GetTime().ToUpper();
		result+=time.Substring(time.Length-8,8);
		for(i=0;i<4;i++){
			result+=gun[UnityEngine.Random.Range(0,15)].ToString();
		}
		return result.ToLower();
	}
	
	void clickHandle(GameObject go){
		ChargeItemCtl ctl=go.GetComponent<ChargeItemCtl>();
		//check item if use
		RoleData roleData = RoleDataService.Instance.M_RoleData;
		// Item type 2 is refused while goldVipLeftDays is nonzero, and item type 3 while
		// silverVipLeftDays is nonzero. A localized text is shown and no payment starts.
		if((roleData.goldVipLeftDays!=0&&ctl.ItemType==2)||(roleData.silverVipLeftDays!=0&&ctl.ItemType==3))
		{
			PromptManager.Instance.ShowText(XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("4-1-17"),false,null);
			return;
		}
			
				
		//parpare to recharge
		string transID = createGUID();
		string roleID = LoginGameState.Instance.MServerId.ToString(); //choice server id for roleid	
		itemName = ctl.re.getName();
		itemId = ctl.re.getNo().ToString();
		itemDes=ctl.re.getDetail();
		// The price is cast to int before formatting, so any fractional part is dropped from the
		// strings below.
		itemPrice = ((int)ctl.re.getPrice()).ToString();
		string isDebug = GameConfig.Instance.bChargeDebug ? "true" : "false";
		string extraInfoS02 = PlayerPrefsManager.Instance.GetUserName() + "#" + PlayerPrefsManager.Instance.GetAccountID() + "#" + GameConfig.Instance.gameId + "#" + GameConfig.Instance.accessId + "#" +
				GameConfig.Instance.accessType + "#" + GameConfig.Instance.serverId + "#" + GameConfig.Instance.partnerId + "#" + itemPrice + "#" + itemName+ "#" + isDebug;
		
		// The fields are joined by '#' in this fixed order: partner, game, account, server, item
		// name, price, user name, debug flag.
		string signInfo = GameConfig.Instance.partnerId + "#" + GameConfig.Instance.gameId + "#" + PlayerPrefsManager.Instance.GetAccountID() + "#"
			+ GameConfig.Instance.serverId + "#" + itemName + "#" + itemPrice + "#" + PlayerPrefsManager.Instance.GetUserName() + "#" + isDebug;	
        // Payment goes to whatever platform PlatformFactory returns, with the two configured URLs,
        // the server id as role id, a zero and the sign string.
        PlatformFactory.Instance.GetPlatform().PlatformPay(GameConfig.Instance.strBackurl, GameConfig.Instance.strFonturl, 
            roleID, 0, signInfo);
		// The purchase panel under this screen then shows the balance the server holds.
		ChargeInfo info = GetComponentsInChildren<ChargeInfo>(true)[0];
		// Needs at least one ChargeInfo under this object, active or not; otherwise index 0 throws
		// before the panel is shown.
		info.gameObject.SetActive(true);
		info.SetInfo(ctl.re);
	}
	
	/// <summary>
	/// Wraps text in an NGUI colour tag; for example, color("Gold", "ffcc00") returns
	/// "[ffcc00]Gold[-]".
	/// </summary>
	private string color(string str,string color){
		return "[" + color + "]" + str + "[-]";
	}
	#endregion
	
}
