/*
 * Plays a soldier's attack animation and then a staged skill effect whose targeting depends on
 * type: a whole row (3, 6), a column (7), one enemy (10, 14), up to three random enemies (11) or a
 * range pattern around one enemy (12). init chooses the target and the start and end points,
 * stores them with the skill data in an ArrayList on the soldier's ParamManager, and plays
 * "attack". The completion handler pools the soldier and calls Path2, which spawns the
 * second-stage effect and either tweens it into onMoveAim3 or onMoveAim6 or applies damage at
 * once. Those callbacks deal damage or buffs and spawn third-stage effects, which Path3Effect may
 * follow with a fourth stage; spawned effects go back to ObjectPool after delays from the skill
 * data.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class effect3 : MonoBehaviour {
	public static effect3 s_Instance;
	private GameObject _soldierPar;
	private SoldierEffectHpManager soldierEffectHpManager;
	private Vector3 startPoint;
	private Vector3 endPoint;
	private List<string> listStr = new List<string>();
	private List<GameObject> listModel = new List<GameObject>();
	private GameObject PathModel_0;   
	void Awake(){
		s_Instance = this;
	}

	/// <summary>
	/// Returns early, pooling the soldier and calling UpdateSkill, whenever the chosen branch finds
	/// no target, since later code reads the target's row and column.
	/// </summary>
	public void init(GameObject sodlierModel,FiveEvenSkillData fiveSkillData,int attack,int type,int heroID){

		ArrayList arrList = new ArrayList();

		int type2 = type;
		EnemyItemModel colEnemy = null;
		Vector3 startpoint = Vector3.zero;
		Vector3 endpoint = Vector3.zero;
		List<string> listStr =null;
	
		if (type == 3 || type == 6) {
			colEnemy = getOneRow ();
			if (colEnemy == null || colEnemy.m_Model == null) {
				SoldierEffectManager.s_Instance.UpdateSkill ();
				ClearModel (sodlierModel);
				return;
			}
			// Type 3 and 6 target all seven cells of the row found by getOneRow; for row 2 the
			// line runs from cell "2_0" to "2_6".
			listStr = getAttakPoint (colEnemy._row, colEnemy._col);
			startpoint = EnemyItemManager.m_Instence._attackSceneView.getEnemyItemPoint (listStr [0]);
			endpoint = EnemyItemManager.m_Instence._attackSceneView.getEnemyItemPoint (listStr [listStr.Count - 1]);
		}else if(type == 7){
			colEnemy = EnemyItemManager.m_Instence.randomAimPoint ();
			if (colEnemy == null) {
				SoldierEffectManager.s_Instance.UpdateSkill ();
				ClearModel (sodlierModel);
				return;
			}
			listStr = getAttackColPoint (colEnemy._row, colEnemy._col);
			// Type 7 runs vertically through the chosen enemy's x, from y 0 to the manager's y,
			// one unit nearer on z than the enemy.
			startpoint = new Vector3 (colEnemy.m_Model.transform.position.x, Vector3.zero.y, colEnemy.m_Model.transform.position.z - 1f);
			endpoint = new Vector3 (colEnemy.m_Model.transform.position.x, EnemyItemManager.m_Instence.gameObject.transform.position.y, colEnemy.m_Model.transform.position.z - 1f);
		}else if (type == 10||type == 14) {
			colEnemy = EnemyItemManager.m_Instence.randomAimPoint ();
			if (colEnemy == null) {
				SoldierEffectManager.s_Instance.UpdateSkill ();
				ClearModel (sodlierModel);
				return;
			}
			startpoint = sodlierModel.transform.position + new Vector3 (0, 0, -1f);
			endpoint = colEnemy.m_Model.transform.position + new Vector3 (0, 0, -1f);
			// With start equal to end, the type 14 tween covers no distance.
			if (type == 14) {
				startpoint = endpoint;
			}
		}else if(type == 11){
			colEnemy = EnemyItemManager.m_Instence.randomAimPoint ();
			if (colEnemy == null) {
				SoldierEffectManager.s_Instance.UpdateSkill ();
				ClearModel (sodlierModel);
				return;
			}
			// The type 11 branch of Path2 reads only the start point and aims each projectile at
			// its own enemy, so endpoint is not used there.
			listStr = getRandomPoint(3);
			startpoint = sodlierModel.transform.position + new Vector3(0,0,-1f);
			endpoint = Vector3.one;
		}else if (type == 12) {
			colEnemy = EnemyItemManager.m_Instence.randomAimPoint ();
			if (colEnemy == null) {
				SoldierEffectManager.s_Instance.UpdateSkill ();
				ClearModel (sodlierModel);
				return;
			}
			// Range holds comma-separated "row_col" offsets; see getAttackPoint.
			string[] rangeArr = fiveSkillData.Range.Split (',');
			listStr = getAttackPoint (colEnemy._row, colEnemy._col, rangeArr);
			startpoint = sodlierModel.transform.position + new Vector3 (0, 0, -1f);
			endpoint = colEnemy.m_Model.transform.position + new Vector3 (0, 0, -1f);
		}

		// Layout read by index later: 0 start, 1 end, 2 soldier (replaced by the Path2 effect in
		// Path2), 3 skill data, 4 attack, 5 row, 6 col, 7 target keys, 8 type, 9 hero id.
		arrList.Add (startpoint);
		arrList.Add (endpoint);
		arrList.Add (sodlierModel);
		arrList.Add (fiveSkillData);
		arrList.Add (attack);
		arrList.Add (colEnemy._row);
		arrList.Add (colEnemy._col);
		arrList.Add (listStr);
		arrList.Add (type2);
		arrList.Add (heroID);

		if (sodlierModel.GetComponent<ParamManager>() == null) {
			sodlierModel.AddComponent<ParamManager>();
		}
		sodlierModel.GetComponent<ParamManager>().arrList = arrList;
		sodlierModel.GetComponent<ParamManager>().animation = sodlierModel.GetComponent<Soldier2D>();

		sodlierModel.GetComponent<Soldier2D>().AddEventListener(Soldier2D.SoldierComplete, AttackCompleteHandler3);
		sodlierModel.GetComponent<Soldier2D>().Play("attack");

	}


	private void AttackCompleteHandler3(object obj,ClientEventArgs ca){
		Soldier2D temp = obj as Soldier2D;
		// Unsubscribing before anything else keeps a pooled soldier from re-entering this handler
		// on its next animation.
		temp.RemoveEventListener(Soldier2D.SoldierComplete, AttackCompleteHandler3);
		GameObject m_Model = temp.gameObject;
		if (m_Model.GetComponent<ParamManager> () != null) {
			ParamManager paramC = m_Model.GetComponent<ParamManager>();
			ArrayList arrList = paramC.arrList;

			// The ArrayList is taken before the soldier is pooled.
			ClearModel(m_Model);
			SoldierEffectManager.s_Instance.UpdateSkill();
			Path2 (arrList);
		
		}
	}

	private void Path2(ArrayList arrList){
		int type2 = (int)arrList[8];

		FiveEvenSkillData fiveSkillData  = arrList[3] as FiveEvenSkillData;

		// An empty Path2 ends the skill here with no damage dealt by this class.
		if (fiveSkillData.Path2 == string.Empty) {
			return;
		}else{
			if (fiveSkillData.Sound2 != string.Empty) {
				FightSoundManager.Instance.PlaySound(fiveSkillData.Sound2, 0);
			}
			
			if (type2 == 3 || type2 == 7 || type2 == 10 || type2 == 14 || type2 == 12) {
				Vector3 startPoint = (Vector3)arrList [0];
				Vector3 endPoint = (Vector3)arrList [1];
				// Path2 offsets are scaled by the screen scale; the Path3 and Path4 offsets
				// further down are added unscaled.
				startPoint.x += (fiveSkillData.Path2X * ScreenAutoManager.Instance.GetScale ());
				startPoint.y += (fiveSkillData.Path2Y * ScreenAutoManager.Instance.GetScale ());
				GameObject Path2Models = CreateEffect.s_Instance.createEffect (int.Parse (fiveSkillData.Path2True), startPoint, fiveSkillData.Path2, DDPLogic.s_Instance.gameObject, fiveSkillData.Fps2, "skill");
				// Putting the effect in slot 2 lets onMoveAim3 find and pool it.
				arrList [2] = Path2Models;
				float time2 = Vector3.Distance (Path2Models.transform.position, endPoint) / (fiveSkillData.speed);

				// 直接出现在敌人身上
				if (type2 == 14) {
					iTween.MoveTo (Path2Models, iTween.Hash ("time", 0, "position", endPoint, "oncomplete", "onMoveAim3", "oncompletetarget", this.gameObject, "oncompleteparams", arrList, "easeType", iTween.EaseType.linear));	
				} else {
					iTween.MoveTo (Path2Models, iTween.Hash ("time", time2, "position", endPoint, "oncomplete", "onMoveAim3", "oncompletetarget", this.gameObject, "oncompleteparams", arrList, "easeType", iTween.EaseType.linear));
				}
			
			} else if (type2 == 11) {
				// Type 11 sends one projectile to each listed enemy still present, moving and
				// modelled; each carries its own ArrayList (effect, attack, skill data, one-key
				// list) so damage lands per target on arrival.
				List<string> listStr = arrList [7] as List<string>;
				
				for (int i = 0; i < listStr.Count; i++) {
					List<string> listTemp = new List<string> ();
					if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey (listStr [i])) {
						continue;
					}

					EnemyItemModel enemy = EnemyItemManager.m_Instence._enemyObj [listStr [i]];
					if (!enemy.statusMove || enemy.m_Model == null) {
						continue;
					}
					Vector3 startPoint = (Vector3)arrList [0];
					startPoint.x += (fiveSkillData.Path2X * ScreenAutoManager.Instance.GetScale ());
					startPoint.y += (fiveSkillData.Path2Y * ScreenAutoManager.Instance.GetScale ());
					GameObject Path2Models = CreateEffect.s_Instance.createEffect (int.Parse (fiveSkillData.Path2True), startPoint, fiveSkillData.Path2, DDPLogic.s_Instance.gameObject, fiveSkillData.Fps2, "skill");
					listTemp.Add (listStr [i]);
					ArrayList obj = new ArrayList ();
					obj.Add (Path2Models);
					obj.Add (arrList [4]);
					obj.Add (arrList [3]);
					obj.Add (listTemp);

					// The projectile is rotated to face the enemy before moving.
					Vector3 angles = FightEffectManager.Instance.GetAngles(Path2Models.transform.position, enemy.m_Model.transform.position);
					Path2Models.transform.localEulerAngles = angles;
					float time2 = Vector3.Distance (Path2Models.transform.position, enemy.m_Model.transform.position) / (fiveSkillData.speed);
					// The destination is the enemy's position at launch, one unit nearer on z.
					iTween.MoveTo (Path2Models, iTween.Hash ("time", time2, "position", enemy.m_Model.transform.position + new Vector3 (0, 0, -1f), "oncomplete", "onMoveAim6", "oncompletetarget", this.gameObject, "oncompleteparams", obj, "easeType", iTween.EaseType.linear));
				}
			} else if (type2 == 6) {
				// Type 6 places a short-lived effect on each live enemy in the row and applies
				// damage to the whole key list immediately instead of on arrival.
				List<string> listStr = arrList [7] as List<string>;
				for (int i = 0; i < listStr.Count; i++) {
					
					if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey (listStr [i])) {
						continue;
					}
					EnemyItemModel enemy = EnemyItemManager.m_Instence._enemyObj [listStr [i]];
					
					if (!enemy.statusMove || enemy.m_Model == null) {
						continue;
					}
					Vector3 pointTemp = enemy.m_Model.transform.position;
					pointTemp.x += (fiveSkillData.Path2X * ScreenAutoManager.Instance.GetScale ());
					pointTemp.y += (fiveSkillData.Path2Y * ScreenAutoManager.Instance.GetScale ());
					GameObject Path2Models = CreateEffect.s_Instance.createEffect (int.Parse (fiveSkillData.Path2True), pointTemp, fiveSkillData.Path2, DDPLogic.s_Instance.gameObject, fiveSkillData.Fps2, "skill");
					StartCoroutine(Path11Effect(fiveSkillData.TimeFps2,Path2Models,fiveSkillData));
				}
				int attack = (int)arrList [4];
				SoldierEffectHpManager.s_Instance.attackValue (attack, fiveSkillData, listStr, 0);
			}
		}
	}


	/// <summary>
	/// Deals the single target's damage at arrival, then optionally spawns Path3 at the arrival
	/// point, pooled after TimeFps3.
	/// </summary>
	private void onMoveAim6(ArrayList arrList){
		GameObject m_Model = arrList[0] as GameObject;
		int attack = (int)arrList [1];
		FiveEvenSkillData fivefiveSkillData = arrList[2] as FiveEvenSkillData;
		{

			// Position is read before the effect is pooled.
			Vector3 pointTemp = m_Model.transform.position;
			List<string> listStr =  arrList[3] as List<string>;
			ClearModel(m_Model);
			SoldierEffectHpManager.s_Instance.attackValue(attack,fivefiveSkillData,listStr,0);

			if (fivefiveSkillData.Path3 == string.Empty) {
				return;
			}else{
				pointTemp.x += (fivefiveSkillData.Path3X) ;
				pointTemp.y += (fivefiveSkillData.Path3Y)  ;
				GameObject Path2Models = CreateEffect.s_Instance.createEffect(int.Parse(fivefiveSkillData.Path3True),pointTemp ,fivefiveSkillData.Path3,DDPLogic.s_Instance.gameObject,fivefiveSkillData.Fps3,"skill");
				StartCoroutine(Path11Effect(fivefiveSkillData.TimeFps3,Path2Models,fivefiveSkillData));
			}
		}

	}

	private IEnumerator Path11Effect(float time,GameObject m_Model,FiveEvenSkillData fiveSkillData){
		yield return new WaitForSeconds (time);
		ClearModel (m_Model);

	}

	/// <summary>
	/// Arrival callback for types 3, 7, 10, 12 and 14; it dispatches damage or buffs by type, then
	/// lays Path3 effects on the targets.
	/// </summary>
	private void onMoveAim3(ArrayList arrList){
		int attack = (int)arrList [4];
		List<string> listStr = arrList[7] as List<string>;
		FiveEvenSkillData fiveSkillData = arrList[3] as FiveEvenSkillData;
		int type2 = (int)arrList[8];
		GameObject Path2Models = arrList[2] as GameObject;
		int row = (int)arrList[5];
		int col = (int)arrList [6];
		int heroId = (int)arrList[9];
		// The Path2 effect stays visible for TimeFps2 before pooling.
		StartCoroutine(Path2Effect(fiveSkillData.TimeFps2,Path2Models));

		if (type2 == 3 ) {
			SoldierEffectHpManager.s_Instance.attackValue(attack,fiveSkillData,listStr,0);
		}	else if (type2 == 7) {
			SoldierEffectHpManager.s_Instance.attackValue(attack,fiveSkillData,listStr,heroId);
		}else if (type2 == 10||type2 == 14) {
			// After the single-cell hit, the key list is rebuilt to just that cell so the Path3
			// loop below covers only the struck enemy.
			SoldierEffectHpManager.s_Instance.init(attack,fiveSkillData,row,col);
			if (listStr == null) {
				listStr = new List<string>();
			}
			listStr.Clear ();
			listStr.Add (row + "_" + col);

		}else if (type2 == 12) {
			// Type 12 applies BuFMul_12 to all range keys instead of calling attackValue.
			SoldierEffectHpManager.s_Instance.BuFMul_12(listStr,fiveSkillData);
		}
		if (fiveSkillData.Path3 == string.Empty) {
			return;
		}else{
			// Only enemies still present, moving and modelled receive a Path3 effect.
			for (int i = 0; i < listStr.Count; i++) {
				
				if (!EnemyItemManager.m_Instence._enemyObj.ContainsKey (listStr [i])) {
					continue;
				}
				EnemyItemModel enemy = EnemyItemManager.m_Instence._enemyObj [listStr [i]];

				if (!enemy.statusMove || enemy.m_Model == null) {
					continue;
				}
				// Height is raised by the enemy's scaled OffsetY plus a third of its sprite's y
				// scale, then z is fixed at -10.
				Vector3 pointTemp = enemy.m_Model.transform.position +  new Vector3(0,enemy.enemyItemvo.OffsetY * ScreenAutoManager.Instance.GetScale (),0);
				float otherOffsetY = enemy.getEnemyItemModel ().GetComponent<UISprite> ().transform.localScale.y / 3f;
				pointTemp.y += otherOffsetY;
				pointTemp.z = -10f;
				// The enemy and the effect position are appended to the shared ArrayList each
				// pass; Path3Effect reads entry Count - 2, which after the loop is the last enemy
				// added, while its removal work uses the enemy passed to it.
				arrList.Add (enemy);
				GameObject Path3Model = CreateEffect.s_Instance.createEffect(int.Parse(fiveSkillData.Path3True),pointTemp ,fiveSkillData.Path3,DDPLogic.s_Instance.gameObject,fiveSkillData.Fps3,fiveSkillData.FrameName3);
				arrList.Add(Path3Model.transform.position);
				// Registers a BaseBuff with the enemy and adds the effect to its buff list;
				// Path3Effect undoes both.
				getBaseBuffObj(Path3Model,enemy,type2);
				enemy.AddlistBuf(Path3Model);
				StartCoroutine(Path3Effect(fiveSkillData.TimeFps3,Path3Model,arrList,enemy));
			}
		}
	}



	private IEnumerator Path2Effect(float time,GameObject Path2Model){
		yield return new WaitForSeconds (time);
		ClearModel (Path2Model);
	}

	/// <summary>
	/// After TimeFps3, if the effect is still active and the enemy still has a model, the buff is
	/// unregistered, the effect pooled, and Path4 spawned at its last position if configured;
	/// otherwise nothing here pools it.
	/// </summary>
	private IEnumerator Path3Effect(float time,GameObject m_Model,ArrayList arrlist,EnemyItemModel enemy1){
		yield return new WaitForSeconds (time);
		EnemyItemModel enemy = arrlist[arrlist.Count - 2] as EnemyItemModel;
		if (enemy == null) {
			Debug.LogError(" enemy == null ");
		}
		FiveEvenSkillData fiveSkillData  = arrlist[3] as FiveEvenSkillData;
		if (m_Model != null && m_Model.activeSelf && enemy1.m_Model != null) {
			Vector3 point =  m_Model.transform.position;

				enemy1.RemoveBaseBuff(m_Model.GetComponent<BaseBuff>());
				enemy1.removeListBuf(m_Model);
				ClearModel(m_Model);
				if(fiveSkillData.Path4 != string.Empty){
					point.x += fiveSkillData.Path4X;
					point.y += fiveSkillData.Path4Y;
					GameObject Path4Model = CreateEffect.s_Instance.createEffect(int.Parse(fiveSkillData.Path4True),point, fiveSkillData.Path4,DDPLogic.s_Instance.gameObject,fiveSkillData.Fps4,"skill");
					StartCoroutine(Path4Effect(fiveSkillData.TimeFps4,Path4Model,fiveSkillData));
				}

		}
	}

	private IEnumerator Path4Effect(float time,GameObject m_Model,FiveEvenSkillData fiveSkillData){
		yield return new WaitForSeconds (time);
		ClearModel (m_Model);

	}
	/// <summary>
	/// Scans rows 3 down to 0, columns 0 to 6, returning the first occupied cell; with enemies at
	/// "1_4" and "3_2" it returns "3_2", and null when the grid is empty.
	/// </summary>
	private EnemyItemModel getOneRow(){
		EnemyItemModel temp = null;
		for(int row = 3;row>=0;row--){
			for (int col = 0; col < 7; col++) {
				string item3_num = row + "_" + col;
				if (EnemyItemManager.m_Instence._enemyObj.ContainsKey (item3_num)) {
					return EnemyItemManager.m_Instence._enemyObj[item3_num];
				}
			}
		}
		return temp;
	}

	/// <summary>
	/// Builds the seven keys of the given row; the column argument is not used.
	/// </summary>
	private List<string> getAttakPoint(int row,int col){
		List<string> listStr = new List<string> ();
		for(int i = 0;i<7;i++){
			listStr.Add(row + "_" +i);
		}
		return listStr;
	}

	/// <summary>
	/// Builds the four keys of the given column, rows 0 to 3.
	/// </summary>
	private List<string> getAttackColPoint(int row,int col){
		List<string> listStr = new List<string>();
		for (int i = 0;i<4;i++) {
			listStr.Add(i + "_" + col);
		}
		return listStr;
	}

	/// <summary>
	/// Returns every key when there are max or fewer enemies; otherwise draws max keys without
	/// replacement, so 5 enemies and max 3 give 3 distinct keys.
	/// </summary>
	private List<string> getRandomPoint(int max){
		List<string> listStr =  new List<string>();
		List<string> listStr1 = new List<string> ();
		if (EnemyItemManager.m_Instence._enemyObj.Count <= max) {
			foreach(string temp in EnemyItemManager.m_Instence._enemyObj.Keys){
				listStr.Add(temp);
			}
			
		} else {
			foreach(string temp in EnemyItemManager.m_Instence._enemyObj.Keys){
				listStr1.Add(temp);
			}
			for (int i = 0; i < max; i++) {
				int rand = UnityEngine.Random.Range(0, listStr1.Count);
				string randStr = listStr1[rand];
				listStr1.Remove(randStr);	
				if (!listStr.Contains(randStr)) {
					listStr.Add(randStr);	
				}
			}
		}
		
		return listStr;
	}

	/// <summary>
	/// For each listed enemy that is not moving, spawns a Path3 effect on it and listens for the
	/// "son" child's Animation_Complete event.
	/// </summary>
	private void onMoveAim(List<string> listStr,FiveEvenSkillData fiveSkillData){

		for(int i = 0;i < listStr.Count;i++){
			
			if(!EnemyItemManager.m_Instence._enemyObj.ContainsKey(listStr[i])){
				continue;
			}
			EnemyItemModel enemy = EnemyItemManager.m_Instence._enemyObj[listStr[i]];
			
			if( !enemy.statusMove ){
				GameObject temp = listModel[i];

				temp = CreateEffect.s_Instance.createEffect(int.Parse(fiveSkillData.Path3True),enemy.m_Model.transform.position,fiveSkillData.Path3,DDPLogic.s_Instance.gameObject,fiveSkillData.Fps3,"skill");

				GameObject son =temp.transform.FindChild ("son").gameObject;

				son.GetComponent<Soldier2D>().AddEventListener ("Animation_Complete", PathModel_0Handler);
			}
			
			
		}
	}

	/// <summary>
	/// Pools PathModel_0 only when the event comes from its own Soldier2D, and does nothing while
	/// PathModel_0 is null.
	/// </summary>
	private void PathModel_0Handler(object obj,ClientEventArgs ca){
	
		if(PathModel_0 == null){
			return;
		}
		Soldier2D temp = obj as Soldier2D;
		if (PathModel_0.GetComponent<Soldier2D>() == temp) {
			temp.RemoveEventListener ("Animation_Complete", PathModel_0Handler);
			ClearModel (PathModel_0);
			
		}
	}


	/// <summary>
	/// Starts with the target cell and adds one key per offset; at "2_3" with offsets "0_1" and
	/// "1_0" it yields "2_3", "2_4", "3_3". Results outside the grid are kept as plain keys.
	/// </summary>
	private List<string> getAttackPoint(int row,int col,string[] listStr){
		List<string> listpoint = new List<string>();

		int row_num = 0;
		int col_num = 0;
		listpoint.Add (row + "_" + col);
		for (int i = 0; i < listStr.Length; i++) {
			string[] point_0 = listStr[i].Split('_');

			row_num = row + int.Parse(point_0[0]);
			col_num = col + int.Parse(point_0[1]);
			listpoint.Add (row_num + "_" + col_num);	
		}

		return listpoint;
	}

	/// <summary>
	/// Reuses or adds a BaseBuff on the effect; type 12 sets its state to 3 before the enemy
	/// registers it.
	/// </summary>
	private void getBaseBuffObj(GameObject Path3Model,EnemyItemModel enemy,int type){
		BaseBuff baseBuff = Path3Model.GetComponent<BaseBuff> ();
		if (baseBuff == null) {
			baseBuff = Path3Model.AddComponent<BaseBuff>();
		}
		
		baseBuff = Path3Model.GetComponent<BaseBuff>();
		if (type == 12) {
			baseBuff.state = 3;
		}
		enemy.AddBaseBuff(baseBuff);
	}

	/// <summary>
	/// A null model is ignored, so callers may pass effects that were never created.
	/// </summary>
	private void ClearModel(GameObject m_Model){
		if (m_Model == null) {
			return;
		}
		ObjectPool.Instance.AddPool (m_Model);
	}

	/// <summary>
	/// Clears the static instance and the held references when the component is destroyed.
	/// </summary>
	void OnDestroy(){
		s_Instance = null;
		_soldierPar = null;
		soldierEffectHpManager = null;
		listModel.Clear();
		listModel = null;
		PathModel_0 = null;
		listStr.Clear ();
		listStr = null;
	}
}
