/*
 * Builds seven hero cells from ItemPrefab under the UIGrid and stores them in the static itemList.
 * It fills each cell with fixed sample text and sprite names through setCell, has the grid lay
 * them out, and then calls ItemAddListener on the windowContral component of the same GameObject.
 * setCell finds cells by index in itemList, so it works only after Start has filled the list.
 */
using UnityEngine;
using System.Collections;

public class AddItem : MonoBehaviour {
	public GameObject ItemPrefab;
	public UIDraggablePanel dragablePanel;
	public UIGrid _self;
	
	/// <summary>
	/// Static, so each AddItem whose Start runs replaces the one list that every instance shares.
	/// </summary>
	public static ArrayList itemList;
	
	// Use this for initialization
	void Start () {
	
		itemList=new ArrayList();
		//Load根据进化模块来，正常来说从XML中拿到数据
		for(int i=0;i<7;i++){
			GameObject item=Instantiate(ItemPrefab,new Vector3(1f,1f,1f),Quaternion.identity) as GameObject;
			item.transform.parent=this._self.gameObject.transform;
			item.transform.localPosition=Vector3.zero;
			item.transform.localScale=new Vector3(0.6f,0.1f,1f);
			itemList.Add(item);
		}
		
		//先假装随便填充数据
		setCell(0,"head_1","天王盖","999","bingzhong",1);
		setCell(1,"head_2","地虎","569","bingzhong",2);
		setCell(2,"head_3","宝塔","599","bingzhong",3);
		setCell(3,"head_3","镇","92","bingzhong",4);
		setCell(4,"head_2","河妖","900","bingzhong",5);
		setCell(5,"head_2","miao","945","bingzhong",2);
		setCell(6,"head_1","汪","91","bingzhong",3);

		// All cells were placed at the local origin, so repositionNow is what spreads them out in
		// the grid.
		_self.repositionNow=true;
		
		windowContral w=this.gameObject.transform.GetComponent<windowContral>();
		w.ItemAddListener();
	}
	
	/// <summary>
	/// itemType is the index into itemList and must be 0 to 6 after Start. Each child is found by
	/// its name: nameLable, Attacklabel, headpic and bingzhong.
	/// </summary>
	public void setCell(int itemType,string headpic,string name,string attackNum,string army,int starhide){
		GameObject item=itemList[itemType] as GameObject;
		
		UILabel nameLab=item.transform.FindChild("nameLable").GetComponent<UILabel>();
		nameLab.text=name;
		UILabel attackLab=item.transform.FindChild("Attacklabel").GetComponent<UILabel>();
		attackLab.text=attackNum;
		UISprite headPic=item.transform.FindChild("headpic").GetComponent<UISprite>();
		headPic.spriteName=headpic;
		UISprite armyPic=item.transform.FindChild("bingzhong").GetComponent<UISprite>();
		armyPic.spriteName=army;
		heroItemData data=item.GetComponent<heroItemData>();
		
	}
}
