/*
 * Shows a hero that can be created from fragments and sends the upgrade request. Outside guide
 * mode, OnEnter reads the hero number, coin cost and fragment count from the hero XML and finds
 * the fragment number in the patch config. It also registers the refresh hook and the 41244 reply
 * listener; in guide mode it only draws the portrait. Refresh loads the hero's large portrait
 * prefab under dongHua, and OnExit removes it and hides the panel.
 */
using System;
using UnityEngine;

public class UIC_35_GetHero : UIC
{
	public UIC_5_Heros mUICHero;
	public MainUIController mMainUI;
	public HeroSeries heroSeries;
	
	public UILabel label;	
	public Transform dongHua;
	
	public string heroNo = string.Empty;
	
	private int mCostCoinNum;	
	private int mCreateHeroNo;
	private int mFragmentNo;		
	private int mFragmentNum;	
	
	public bool isGuide = false;
	
	protected override void OnEnter ()
	{
		if(!isGuide) {
			heroNo = heroSeries.ServerData.getHeroNo().ToString();
			Debug.Log(heroNo);
			ClientData.AddRefreshEventHandler(new ClientData.Eventhandler(Refresh));
			Client.NetMessageDispather.addEventListener(41244, new EventDispatchers.EventHandler (this.ServerUpgradeByFragmentResp));
			
			this.mCostCoinNum = int.Parse (XMLManager.Instance.HeroXmlVOClass.HeroDict[heroNo].FragmentUpdateCostCoinNum);		
			this.mCreateHeroNo = int.Parse (heroNo);
			this.mFragmentNum = XMLManager.Instance.HeroXmlVOClass.HeroDict[heroNo].FragmentNum;
			// Scans every patch entry. If several match, the last one visited wins; if none match,
			// mFragmentNo keeps its earlier value.
			foreach(string key in XMLManager.Instance.PatchResConfigXmlClass.PatchResDict.Keys){
				if(XMLManager.Instance.PatchResConfigXmlClass.PatchResDict[key].HeroNo == heroNo){
					this.mFragmentNo = int.Parse (key);
				}
			}		
			
			label.text = LocalizationManager.Instance.GetMixLocText ("04-68-1",this.mCostCoinNum);
		} 
		else {
			Refresh();
		}
	}
	
	protected override void OnExit ()
	{
		Client.NetMessageDispather.removeEventListener(41244);
		
		if(!isGuide) {
			label.text = string.Empty;
			
			ClientData.uic_35 = false;
			ClientData.RemoveRefreshEventHandler(new ClientData.Eventhandler(Refresh));
		}
		
		
		Transform Hero = dongHua.FindChild("Hero");
		if(Hero != null)
			Destroy(Hero.gameObject);
		dongHua.gameObject.SetActive(false);
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Dispatches clicks by sender name. The confirm button sends 41243 only when the coin balance
	/// covers the cost (an equal balance is enough), and it marks ClientData.uic_35 until exit. Box
	/// leaves guide mode for the main UI and runs the main-city guide check.
	/// </summary>
	public override void NotifyOnClick(GameObject sender)
	{
		if(sender.name == "BackBtn"){
			this.Parent.SwitchUICTo(mUICHero);
		}else if(sender.name == "QueRenBtn"){
			
			if(this.mCostCoinNum <= RoleDataService.Instance.M_RoleData.m_Coin){				
				UpgradeHeroByFragmentReq req = new UpgradeHeroByFragmentReq();
				req.setCostCoinNum(mCostCoinNum);
				req.setCreateHeroNo(mCreateHeroNo);
				req.setFragmentNo(mFragmentNo);
				req.setFragmentNum(mFragmentNum);					
				NetUtils.Send(41243, req, true);
				
				ClientData.uic_35 = true;
				
				PromptManager.Instance.ShowConnectToServer();
			}else{
				PromptManager.Instance.ShowText ("金币不足", false, null);
			}			
			
			
		}else if(sender.name == "Box"){
			if(this.isGuide) {
				isGuide = false;
				this.Parent.SwitchUICTo(mMainUI);
				if (UserGuide.Instance.MAINCITY != null) {
					UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInMainCity();
				}
			} else {
				this.Parent.SwitchUICTo(mUICHero);
			}
			
		}
	}
	
	/// <summary>
	/// Hides the connecting prompt shown by the confirm click; 10008 triggers an automatic login
	/// and other failures show an error prompt.
	/// </summary>
	private void ServerUpgradeByFragmentResp(int messageId, object args)
	{
		PromptManager.Instance.HideConnectToServer();
		UpgradeHeroByFragmentResp data = (UpgradeHeroByFragmentResp)args;
		int result = data.getResult();
		if (result == 1){
			Debug.LogError("upgrade hero by fragment success");
		}
		else if (result == 10008){
			Client.Instance().SendAutoLoginMessage();
				return;
		}else{
			PromptManager.Instance.Error(result);
		}
	}
	
	/// <summary>
	/// 刷新数据
	/// </summary>
	private void Refresh(){
		dongHua.FindChild ("Desc").gameObject.GetComponent<UILabel> ().text = LocalizationManager.Instance.GetLocText (heroSeries.Data.name);		
		HeroResData heroResXml = null;
		XMLManager.getInstance().HeroResXmlClass.HeroResDict.TryGetValue(heroSeries.ServerData.getHeroNo().ToString(), out heroResXml);
		UnityEngine.Object prefab =	Resources.Load("Prefab/IconRes/Hero/HugeFullIconOnly/" + heroResXml.HFIP);
		if(prefab == null) {
			Debug.LogError(prefab);
			return;
		}
		// The old portrait is detached before Destroy because Unity destroys it only at the end of
		// the frame; otherwise FindChild would still find it beside the new object named Hero.
		Transform oldHero = dongHua.FindChild("Hero");
		if(oldHero != null) {
			oldHero.parent = null;
			Destroy(oldHero.gameObject);
		}
		GameObject obj = Instantiate(prefab) as GameObject; 
		obj.transform.parent = dongHua;
		obj.name = "Hero";
		obj.transform.localPosition = new Vector3(0, -110, 0);
		obj.transform.localScale = Vector3.one;
		// Only children named Sprite get the hero's sprite name and are resized to its native
		// size.
		for(int i=0; i<obj.transform.childCount; i++) {
			GameObject child = obj.transform.GetChild(i).gameObject;
			if(child.name.Equals("Sprite")) {
				UISprite sprite = child.GetComponent<UISprite>();
				sprite.spriteName = heroResXml.HFIPSN;
				sprite.MakePixelPerfect();
			}
		}
		
		dongHua.gameObject.SetActive (true);
	}
	
	private void OnDestroy(){
		this.label = null;
		this.dongHua = null;
	}
}
