/*
 * Plays a soldier's attack animation for a type 13 skill, then fires one projectile down each of
 * the seven columns of the enemy grid. init packs the skill's points, targets and numbers into an
 * ArrayList kept on the soldier's ParamManager, subscribes to the soldier's completion event and
 * starts the "attack" clip. When the clip ends, AttackCompleteHandler2 unsubscribes, pools the
 * soldier, tells SoldierEffectManager to update and hands the ArrayList to Path2. Path2 tweens
 * each projectile to its end point and applies damage once after the skill's spaceTime delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class effect2 : MonoBehaviour {
	public static effect2 s_Instance;
	void Awake(){
		s_Instance = this;
	}

	/// <summary>
	/// Only type 13 fills the ArrayList; Path2 reads it by position, so any other type leaves it
	/// empty.
	/// </summary>
	public void init(GameObject sodlierModel,FiveEvenSkillData fiveSkillData,int attack,int type){

		int type2 = type;
		ArrayList arrList = new ArrayList();
		// Layout read back by Path2: 2 skill data, 3 attack, 4 target keys, 5 type, 6 point pairs;
		// slot 0 holds the same point list as slot 6.
		if (type == 13) {
			List<string> atkPointTemp = getAttakPoint ();
			List<Vector3> points = getLineStartAndEndPoint ();
			arrList.Add (points);
			arrList.Add (sodlierModel);
			arrList.Add (fiveSkillData);
			arrList.Add (attack);
			arrList.Add (atkPointTemp);
			arrList.Add (type2);
			arrList.Add (points);

		}

		// ParamManager is added on demand so the ArrayList travels with the soldier object until
		// the completion handler reads it.
		if (sodlierModel.GetComponent<ParamManager>() == null) {
			sodlierModel.AddComponent<ParamManager>();
		}
		sodlierModel.GetComponent<ParamManager>().arrList = arrList;

		sodlierModel.GetComponent<ParamManager>().animation = sodlierModel.GetComponent<Soldier2D>();
		sodlierModel.GetComponent<Soldier2D>().AddEventListener(Soldier2D.SoldierComplete, AttackCompleteHandler2);
		sodlierModel.GetComponent<Soldier2D>().Play("attack");
	}

	private void AttackCompleteHandler2(object obj,ClientEventArgs ca){
		Soldier2D temp = obj as Soldier2D;

		// Unsubscribing first keeps a pooled and reused soldier from running this handler again on
		// a later animation.
		temp.RemoveEventListener(Soldier2D.SoldierComplete, AttackCompleteHandler2);
		GameObject m_Model = temp.gameObject;

		if (m_Model.GetComponent<ParamManager> () != null) {

			ParamManager paramC = m_Model.GetComponent<ParamManager>();
			ArrayList arrList = paramC.arrList;
			// The ArrayList is read out before the soldier goes back to the pool.
			ClearModel(m_Model);
			SoldierEffectManager.s_Instance.UpdateSkill ();
			Path2 (arrList);
		}
	}

	private void Path2(ArrayList arrList){
		int type2 = (int)arrList[5];
		FiveEvenSkillData fiveSkillData  = arrList[2] as FiveEvenSkillData;
		if (fiveSkillData.Path2 == string.Empty) {
			return;
		}else{
			List<string> listStr =  arrList[4] as List<string>;
			List<Vector3> points = arrList[6] as List<Vector3>;
			int attack = (int)arrList [3];
			int half = points.Count / 2;
			// Points come in pairs: index i is a start and i + 1 its end, so 14 points give 7
			// projectiles.
			for (int i = 0; i < points.Count; i+=2) {
				GameObject Path2Models = CreateEffect.s_Instance.createEffect (int.Parse (fiveSkillData.Path2True), points [i], fiveSkillData.Path2, DDPLogic.s_Instance.gameObject, fiveSkillData.Fps2, "skill");

				ArrayList obj2 = new ArrayList ();
				obj2.Add (Path2Models);
				// Linear travel time is distance over speed, e.g. 6 units at speed 3 takes 2
				// seconds.
				float time2 = Vector3.Distance (Path2Models.transform.position, points [i + 1]) / (fiveSkillData.speed);
				iTween.MoveTo (Path2Models, iTween.Hash ("time", time2, "position", points [i + 1], "oncomplete", "onMoveAim13", "oncompletetarget", this.gameObject, "oncompleteparams", obj2, "easeType", iTween.EaseType.linear));

			}
			DDPLogic.s_Instance.SceneShake.PlayShake (ShakeType.ShakeMax);
			// Damage is timed by spaceTime, not by projectile arrival.
			StartCoroutine (Path13Effect (fiveSkillData.spaceTime, listStr, fiveSkillData, attack));
		}

	}

	private IEnumerator Path13Effect(float time,List<string> listStr,FiveEvenSkillData fiveSkillData,int attack){
		yield return new WaitForSeconds (time);
		SoldierEffectHpManager.s_Instance.attackValue(attack,fiveSkillData,listStr,0);
	}

	private void onMoveAim13(ArrayList arrList){
		GameObject m_Model = arrList[0] as GameObject;
		ClearModel (m_Model);
	}

	/// <summary>
	/// Keys collected here become the target list handed to attackValue.
	/// </summary>
	private List<string> getAttakPoint(){
		List<string> listStr = new List<string>();
		foreach(string temp in EnemyItemManager.m_Instence._enemyObj.Keys){
			EnemyItemModel itemModel = EnemyItemManager.m_Instence._enemyObj[temp];
			if (itemModel.statusMove || itemModel.m_Model != null || itemModel != null) {
				listStr.Add(temp);
			}
		}
		return listStr;
	}

	/// <summary>
	/// For row 0, columns 0 to 6, each column yields a vertical segment at that cell's x, from
	/// effect1's y down to EnemyItemManager's y, both at z -10.
	/// </summary>
	private List<Vector3> getLineStartAndEndPoint(){
		List<Vector3> pointArr= new List<Vector3>();
		Vector3 startPoint = effect1.s_Instance.gameObject.transform.position;
		int row = 0;
		string itemStr = string.Empty;
		for(int col = 0;col<7;col++){
			itemStr = row + "_" + col;
			Vector3 endPoint = EnemyItemManager.m_Instence._attackSceneView.getEnemyItemPoint(itemStr);
			pointArr.Add (new Vector3(endPoint.x,startPoint.y,-10f));
			pointArr.Add(new Vector3(endPoint.x,EnemyItemManager.m_Instence.gameObject.transform.position.y,-10f));
		}

		return pointArr;

	}

	/// <summary>
	/// Effects and soldiers are returned to ObjectPool rather than destroyed.
	/// </summary>
	private void ClearModel(GameObject m_Model){
		ObjectPool.Instance.AddPool (m_Model);
	}

	void OnDestroy(){
		s_Instance = null;
	}
}
