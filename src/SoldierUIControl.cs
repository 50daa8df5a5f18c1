/*
 * Shows the evolution panel's two chosen heroes and a preview of the result. Clicking the main or
 * added hero frame records the slot, asks the AddSoldierItem on the same GameObject to show the
 * matching cell set, and moves this object to x = -600. backChooseBtn moves it back to the origin.
 * AddSoldierItem then calls setMainHeroData or setAddHeroData, and each of these refreshes its
 * sprites, the compose button and the preview.
 */
using UnityEngine;

public class SoldierUIControl : MonoBehaviour {
	
	public GameObject parentUI;
	
	//主英雄显示相关
	private heroItemData mainHeroData; //主英雄相关数据
	public GameObject mainHeroKuang;
	public UISprite mainHero;
	public UISprite mainSoldier;
	
	//辅助英雄显示相关
	private heroItemData addHeroData;//辅助英雄相关数据
	public GameObject addHeroKuang;
	public UISprite addHero;
	public UISprite addSoldier;
	
	//进化后的相关显示
	public UISprite resultHero;	
	public UISprite resultSoldier;

	public UILabel goldCostLab;		//花费银两
	public UILabel soldierTypeLab;	//兵种描述
	
	public GameObject backChooseBtn;
	public GameObject closeMainBtn;
	
	public UIImageButton composeBtn;
	
	private int chooseType;
	
	// Use this for initialization
	void Start () {
	
		mainHeroData=null;
		addHeroData=null;
		
		initUI();//初始化界面选法
		
		
		// Runs after initUI, so both slots start empty and the compose button starts disabled.
		addEventListener();//添加监听交由UI来做
	}
	
	private void initUI(){
		mainHero.gameObject.SetActive(false);
		mainSoldier.gameObject.SetActive(false);

	    addHero.gameObject.SetActive(false);
	    addSoldier.gameObject.SetActive(false);

		resultHero.gameObject.SetActive(false);
		resultSoldier.gameObject.SetActive(false);

		
		goldCostLab.text="0";
		soldierTypeLab.text=string.Empty;
		
		setComposeBtn();
	}
	
	/// <summary>
	/// composeBtn is enabled only when both slots hold data. It is disabled if either slot is null.
	/// </summary>
	private void setComposeBtn(){
		if(mainHeroData==null||addHeroData==null){
			composeBtn.enabled=false;
		}else if(mainHeroData!=null&&addHeroData!=null){
			composeBtn.enabled=true;
		}
	}
	
	private void addEventListener(){
		UIEventListener.Get(mainHeroKuang).onClick+=showChooseUI;
		UIEventListener.Get(addHeroKuang).onClick+=showChooseUI;
		
	    UIEventListener.Get(backChooseBtn).onClick+=backMainUI;
	    
	    UIEventListener.Get(composeBtn.gameObject).onClick+=composeHandler;
	}
	
	/// <summary>
	/// Any sender other than mainHeroKuang counts as slot 1. The 0 or 1 value is passed on to
	/// fullSoldierItem.
	/// </summary>
	private void showChooseUI(GameObject go){
		if(go==this.mainHeroKuang){
			this.chooseType=0;
		}else{
			this.chooseType=1;
		}
		this.gameObject.transform.GetComponent<AddSoldierItem>().fullSoldierItem(chooseType);
		// Moves the whole panel sideways to the x = -600 position. backMainUI restores x = 0.
		this.gameObject.transform.position=new Vector3(-600f,0f,0f);
	}
	
	private void backMainUI(GameObject go){
		this.gameObject.transform.position=new Vector3(0f,0f,0f);
	}

	private void composeHandler(GameObject go){
	}
	
	/*************************************Getter And Setter Method*******************************************/
	/// <summary>
	/// 获得当前已经存在的主英雄
	/// </summary>
	/// <returns>The main hero.</returns>
	public heroItemData getMainHero(){
		return mainHeroData;
	}
	
	/// <summary>
	/// 获得当前已经存在的辅英雄
	/// </summary>
	/// <returns>The add hero.</returns>
	public heroItemData getAddHero(){
		return addHeroData;
	}
	
	/// <summary>
	/// Null clears the slot and hides its sprites. In both cases the button and the preview are
	/// recomputed from both slots.
	/// </summary>
	public void setMainHeroData(heroItemData data){
		mainHeroData=data;
		
		if(mainHeroData!=null){
			mainHero.spriteName=mainHeroData.GetHead();
			mainSoldier.spriteName=mainHeroData.GetSoldier();
			mainHero.gameObject.SetActive(true);
			mainSoldier.gameObject.SetActive(true);
			
			Debug.Log("主英雄数据填充！！！！！！");
		}else{
			mainHero.gameObject.SetActive(false);
			mainSoldier.gameObject.SetActive(false);
			
			Debug.Log("主英雄数据清除！！！！！！");
		}
		
		setComposeBtn();
		setResultHeroData();
	}
	
	public void setAddHeroData(heroItemData data){
		addHeroData=data;
		if(addHeroData!=null){
			addHero.spriteName=addHeroData.GetHead();
			addSoldier.spriteName=addHeroData.GetSoldier();
			addHero.gameObject.SetActive(true);
			addSoldier.gameObject.SetActive(true);
		}else{
			addHero.gameObject.SetActive(false);
			addSoldier.gameObject.SetActive(false);
		}
		
		setComposeBtn();
		setResultHeroData();
	}
	
	/// <summary>
	/// 只要前面的两个值有了，马上将结果显示出来
	/// </summary>
	private void setResultHeroData(){
		// The preview needs both slots and hides itself otherwise. It combines the main hero's
		// head with the added hero's soldier. For example, main (role1, gongjian) and added
		// (role2, baojian) give head role1 with soldier baojian.
		if(mainHeroData==null||addHeroData==null){
			resultHero.gameObject.SetActive(false);
			resultSoldier.gameObject.SetActive(false);
			return;
		}
		
		resultHero.gameObject.SetActive(true);
		resultSoldier.gameObject.SetActive(true);
		resultHero.spriteName=mainHeroData.GetHead();
		resultSoldier.spriteName=addHeroData.GetSoldier();
	}
}
