/*
 * Keeps one drawn line per tile key, reusing pooled WheelCancelLine objects, and toggles the Back
 * overlay together with highlights on pieces of one ball colour. Lines go back to the pool on
 * removal but are destroyed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class WheelLogic : MonoBehaviour {

	public static WheelLogic Instance = null;
	public GameObject Back;

	//拖动划线
	public GameObject WheelLine;
	//当前存在的线
	Dictionary<string, GameObject> LineList;

	Transform parent;

	void Awake(){
		Instance = this;
		parent = Back.transform.parent;
		LineList = new Dictionary<string, GameObject> ();
	}
	//添加划线
	public void AddLine(string tile,Vector3 v1,Vector3 v2){
		// A tile that already has a line is ignored, so repeated calls never stack lines on one
		// tile.
		if (LineList.ContainsKey (tile)) {
	    	return;
		}
		GameObject line = null;

		if (ObjectPool.Instance.InPool("WheelCancelLine")) {
			line = ObjectPool.Instance.GetPool("WheelCancelLine");
		}else {
			line = Instantiate(WheelLine) as GameObject;
			line.name = "WheelCancelLine";
			line.SetActive(true);
		}


		line.transform.parent = parent;
		line.transform.position = v1;
		Vector3 angles = FightEffectManager.Instance.GetAngles (v1,v2);
		line.transform.localEulerAngles = angles + new Vector3 (0,0,90);

		float dis = Vector2.Distance(new Vector2 (v1.x, v1.y),  new Vector2 (v2.x, v2.y));
		
		// Length follows the x-y distance and ignores z, so v1 (0,0) and v2 (3,4) give a scale of
		// (5, 6, 1).
		line.transform.localScale = new Vector3 (dis, 6, 1);
		LineList.Add (tile, line);
	}

	//删除划线
	public void RemoveLine(string tile){
		GameObject line = null;
		if (LineList.ContainsKey (tile)) {
			line = LineList [tile];

		}
		if (line != null) {
			ObjectPool.Instance.AddPool(line);	
			LineList.Remove(tile);

		}


	}

	//销毁所有的线
	public void DestroyAllLine(){
		// Every line goes back to the pool before the keys are cleared, so later AddLine calls can
		// reuse them.
		if (LineList.Count > 0) {
			foreach(string w in LineList.Keys){
				ObjectPool.Instance.AddPool(LineList[w]);
			}
			LineList.Clear();
		}
	}

	public void ShowSoldierZ(int ballColor){
		// Back's active state guards both methods, so highlighting runs once per show and
		// reverting once per cancel.
		if (!Back.activeSelf) {
			Back.SetActive (true);

			for (int i = 0; i < DDPLogic.s_Instance.objArray.Count; i++) {
				for (int j = 0; j < DDPLogic.s_Instance.objArray [i].Count; j++) {
					SoldierItemModel m =DDPLogic.s_Instance.objArray [i] [j];
					
					// Skips inactive, unmovable, colourless or unchecked pieces, and
					// CancelShowSoldierZ reverts every piece this same filter lets through,
					// whatever its colour.
					if (!m.soldierStatus || !m.soldierIsCanMove || m.ballColor == 0 || !m.checkIs)
						continue;
					if(m.ballColor == ballColor){
						m.SetHightLight();
					}

				}
			}
		}
	}

	public void CancelShowSoldierZ(){
		if(Back.activeSelf){
			Back.SetActive(false);

			for (int i = 0; i<DDPLogic.s_Instance.objArray.Count; i++) {
				for(int j=0;j<DDPLogic.s_Instance.objArray[i].Count;j++){
					
					SoldierItemModel m =DDPLogic.s_Instance.objArray[i][j];
					
					if( !m.soldierStatus || !m.soldierIsCanMove || m.ballColor == 0 || !m.checkIs)
						continue;
					m.RevertHightLight();
				}
			}
		}
	}

	void OnDestroy(){
		Back = null;
		WheelLine = null;
		if (LineList != null) {
			foreach(string w in LineList.Keys){
				Destroy(LineList[w]);
			}
			LineList.Clear();
			LineList = null;
		}
		parent = null;
		Instance = null;
	}
}
