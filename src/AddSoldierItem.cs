/*
 * Builds two hidden sets of hero cells under one UIGrid from the same sample list: one set for
 * picking the main hero and one for picking the added hero. fullSoldierItem(0 or 1) shows one set,
 * hides the other and attaches itemClick to the visible cells. A click toggles the cell's checkbox
 * and keeps at most one cell per set checked. It then passes the cell's heroItemData, or null when
 * unchecked, to the SoldierUIControl on the same GameObject. Start must run before
 * fullSoldierItem, because the lists are created there.
 */
using UnityEngine;
using System.Collections;

public class AddSoldierItem : MonoBehaviour {
	public GameObject ItemPrefab;
	public UIDraggablePanel dragablePanel;
	public UIGrid _self;

	private int chooseType;			//0：mainHero  1：addHero
	private ArrayList itemList;
	private ArrayList soldierMainArr;
	private ArrayList soldierEatArr;
	private ArrayList soldierArr;
	
	private ArrayList mainHeroList;
	private ArrayList addHeroList;

	private SoldierUIControl soldierUIControl;

	// Use this for initialization
	void Start () {
	
		mainHeroList=new ArrayList();
		addHeroList=new ArrayList();
		
		/**假装有两个数组用于进化模块主材和辅材的选择  数组一模一样**/
		soldierArr=new ArrayList();
		soldierArr.Add(fullArr("role1","天王盖","gongjian"));
		soldierArr.Add(fullArr("role2","地虎","baojian"));
		soldierArr.Add(fullArr("role2","宝塔","baojian"));
		soldierArr.Add(fullArr("role1","镇","baojian"));
		soldierArr.Add(fullArr("role2","河妖","gongjian"));
		soldierArr.Add(fullArr("role1","miao","baojian"));
		soldierArr.Add(fullArr("role1","汪","gongjian"));


		// Both fields refer to one ArrayList, so the two sets show the same heroes. Each set still
		// gets its own cell instances from setCell.
		soldierEatArr=soldierArr;
		soldierMainArr=soldierArr;

		soldierUIControl=this.gameObject.GetComponent<SoldierUIControl>();
		
		setCellRender();
	}
	
	/// <summary>
	/// Packs one hero as [head sprite, name, soldier type]. setCellRender reads these back by
	/// position 0, 1 and 2.
	/// </summary>
	private ArrayList fullArr(string head,string name,string soldierType){
		ArrayList list=new ArrayList();
		list.Add(head);
		list.Add(name);
		list.Add(soldierType);
		return list;
	}
	
	private void setCellRender(){
		//初始化主材英雄
		for(int i=0;i<soldierMainArr.Count;i++){
			setCell(mainHeroList,i,
			        (soldierMainArr[i] as ArrayList)[0] as string,
			        (soldierMainArr[i] as ArrayList)[1] as string,
			        (soldierMainArr[i] as ArrayList)[2] as string);
		}
		//初始化辅助材料英雄
		for(int j=0;j<soldierEatArr.Count;j++){
			setCell(addHeroList,j,
			        (soldierEatArr[j] as ArrayList)[0] as string,
			        (soldierEatArr[j] as ArrayList)[1] as string,
			        (soldierEatArr[j] as ArrayList)[2] as string);
		}
	}
	
	private void setCell(ArrayList heroList,int index,string head,string name,string soldier){
		GameObject hero=Instantiate(ItemPrefab,new Vector3(1f,1f,1f),Quaternion.identity) as GameObject;
		hero.transform.parent=this._self.gameObject.transform;
		hero.transform.localPosition=Vector3.zero;
		// Cells start hidden. Only updateSoldierItem makes a set visible.
		hero.SetActive(false);
		heroList.Add(hero);
		
		UISprite headPic=hero.gameObject.transform.FindChild("headBox").GetComponent<UISprite>();
		headPic.spriteName=head;
		
		UILabel nameLab=hero.gameObject.transform.FindChild("nameLab").GetComponent<UILabel>();
		nameLab.text=name;
		
		UILabel soldierLab=hero.gameObject.transform.FindChild("soldierLab").GetComponent<UILabel>();
		soldierLab.text=soldier;
		//check
		UICheckbox checkBox=hero.gameObject.transform.FindChild("checkBox").GetComponent<UICheckbox>();
		checkBox.isChecked=false;
		
		heroItemData item=hero.GetComponent<heroItemData>();
		// The head and soldier sprite names stored here are what SoldierUIControl reads back when
		// this cell is picked.
		item.SetHead(head);
		item.SetSoldier(soldier);
	}
	
	public void fullSoldierItem(int type){
		this.chooseType=type;
		updateSoldierItem();
	}
	
	private void updateSoldierItem(){
		//初始化Item类型
		if(this.chooseType==0){
			for(int i=0;i<mainHeroList.Count;i++){
				GameObject item=mainHeroList[i] as GameObject;
				item.SetActive(true);
				// Removing before adding keeps exactly one itemClick subscription, even though
				// this runs every time the set is shown.
				UIEventListener.Get(item).onClick-=itemClick;
				UIEventListener.Get(item).onClick+=itemClick;
			}
			for(int j=0;j<addHeroList.Count;j++){
				GameObject item=addHeroList[j] as GameObject;
				item.SetActive(false);
			}
		}else{
			for(int i=0;i<mainHeroList.Count;i++){
				GameObject item=mainHeroList[i] as GameObject;
				item.SetActive(false);
			}
			
			for(int j=0;j<addHeroList.Count;j++){
				GameObject item=addHeroList[j] as GameObject;
				item.SetActive(true);
				UIEventListener.Get(item).onClick-=itemClick;
				UIEventListener.Get(item).onClick+=itemClick;
			}
		}
		// Hidden cells are left out of the layout, so the grid is repositioned after each switch.
		_self.repositionNow=true;
	}
	
	/// <summary>
	/// Clears every checkbox in heroList except the one on go.
	/// </summary>
	private void uncheckOthers(ArrayList heroList,GameObject go){
		for(int i=0;i<heroList.Count;i++){
			GameObject other=heroList[i] as GameObject;
			if(other!=go){
				other.transform.FindChild("checkBox").GetComponent<UICheckbox>().isChecked=false;
			}
		}
	}
	
	/// <summary>
	/// A cell already checked is unchecked and its slot is cleared with null. An unchecked cell
	/// becomes the only checked one in its set and fills the slot chosen by chooseType.
	/// </summary>
	private void itemClick(GameObject go){
		UICheckbox checkbox=go.transform.FindChild("checkBox").GetComponent<UICheckbox>();
		heroItemData itemData=go.GetComponent<heroItemData>();
		// A click toggles this cell's checkbox and sets or clears the selection. Checking a hero
		// unchecks the other cells of its set.
		if(chooseType==0){
			if(checkbox.isChecked){
				checkbox.isChecked=false;
				soldierUIControl.setMainHeroData(null);
				Debug.Log("主英雄废弃！！！！！！");
			}else{
				uncheckOthers(mainHeroList,go);
				checkbox.isChecked=true;
				soldierUIControl.setMainHeroData(itemData);
				Debug.Log("选择主英雄！！！！！！！");
			}
			
		}else{
			if(checkbox.isChecked){
				checkbox.isChecked=false;
				soldierUIControl.setAddHeroData(null);
			}else{
				uncheckOthers(addHeroList,go);
				checkbox.isChecked=true;
				soldierUIControl.setAddHeroData(itemData);
			}
		}
	}
}
