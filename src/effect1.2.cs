/*
 * Carries out the effect1 skill types for SoldierEffectManager. The soldier walks to a random
 * enemy, then the skill's Path2 effect is spawned at the target and damage is started through
 * SoldierEffectHpManager. The soldier is pooled, and the queue advanced with UpdateSkill, either
 * straight away (types 1, 8, 9) or after its attack animation ends (type 2).
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;


public class effect1 : MonoBehaviour {
	
	 public static effect1 s_Instance;
	
	public effect1() {
			
		}
	void Awake()
    {
        s_Instance = this;
    }
	
	public void init(GameObject sodlierModel,FiveEvenSkillData fiveSkillData,int attack,int type)
	{
		int _type = type;
		
		ArrayList arrList = new ArrayList();
		EnemyItemModel item = EnemyItemManager.m_Instence.randomAimPoint() as EnemyItemModel; 
		
		// With no target the soldier is pooled and the queue moves on, so one missing enemy does
		// not stall later skills.
		if(item == null || item.m_Model == null)
		{
			ClearModel(sodlierModel);
			SoldierEffectManager.s_Instance.UpdateSkill();
			return ;
		}
		Vector3 ap = item.m_Model.transform.position +new Vector3(0,0,-10);
		
		arrList.Add(ap);
		arrList.Add(sodlierModel);
		arrList.Add(fiveSkillData);
		arrList.Add(attack);
		arrList.Add(item._row);
		arrList.Add(item._col);
		arrList.Add(type);
		sodlierModel.GetComponent<Soldier2D>().Play("walk");
		
		// Travel time is distance over speed; 300 units at speed 150 take 2 seconds. The list
		// order packed here must match the reads in onMoveAim1.
		float time  = Vector3.Distance(sodlierModel.transform.position,  ap ) / fiveSkillData.speed;
		
		iTween.MoveTo(sodlierModel,iTween.Hash("time",time,"position" ,ap, "oncomplete","onMoveAim1","oncompletetarget",gameObject,"oncompleteparams",arrList,"easeType", iTween.EaseType.linear));
	}
	
	
	
	private  void onMoveAim1( ArrayList  arrList)
	{
		int _type = (int)arrList[6];
		Vector3 ap = (Vector3)arrList[0];
		GameObject sodlierModel = (GameObject)arrList[1];
		FiveEvenSkillData fiveSkillData = (FiveEvenSkillData)arrList[2];
		int attack = (int)arrList[3];
		int _row = (int)arrList[4];
		int _col = (int)arrList[5];
		
		if(_type == 1||_type == 8 || _type == 9)
		{
			ClearModel(sodlierModel);
			SoldierEffectManager.s_Instance.UpdateSkill();
			SoldierEffectHpManager.s_Instance.init(attack,fiveSkillData,_row,_col);
			// The Path2 offset is scaled for the screen; Path2X 20 at scale 1.5 shifts the effect
			// 30 to the right.
			ap.x += fiveSkillData.Path2X * ScreenAutoManager.Instance.GetScale();
		    ap.y += fiveSkillData.Path2Y * ScreenAutoManager.Instance.GetScale();
			GameObject particle =  CreateEffect.s_Instance.createEffect(int.Parse(fiveSkillData.Path2True),ap ,fiveSkillData.Path2,DDPLogic.s_Instance.gameObject,fiveSkillData.Fps2,"skill");
			particle.transform.localScale = new Vector3(fiveSkillData.Path2Scale,fiveSkillData.Path2Scale,1);
			// The spawned effect is pooled after TimeFps2 seconds.
			StartCoroutine(effectTime(fiveSkillData.TimeFps2,particle));
			return ;
		}
		else if(_type == 2 )
		{
			// For type 2 the soldier stays to play 'attack' and is only pooled in
			// AttackCompleteHandler2. Other types not handled here do nothing.
			sodlierModel.AddComponent<ParamManager>().arrList = arrList;
			
			
			sodlierModel.GetComponent<Soldier2D>().Play("attack");
			
			sodlierModel.GetComponent<Soldier2D>().AddEventListener(Soldier2D.SoldierComplete,new EventHandler<ClientEventArgs>(AttackCompleteHandler2));				 
			
			SoldierEffectHpManager.s_Instance.init(attack,fiveSkillData,_row,_col);
			ap.x += fiveSkillData.Path2X * ScreenAutoManager.Instance.GetScale();
		    ap.y += fiveSkillData.Path2Y * ScreenAutoManager.Instance.GetScale();
			GameObject particle =  CreateEffect.s_Instance.createEffect(int.Parse(fiveSkillData.Path2True),ap ,fiveSkillData.Path2,DDPLogic.s_Instance.gameObject,fiveSkillData.Fps2,"skill");
			particle.transform.localScale = new Vector3(fiveSkillData.Path2Scale,fiveSkillData.Path2Scale,1);
			StartCoroutine(effectTime(fiveSkillData.TimeFps2,particle));
		}
		
	}
	
	private void AttackCompleteHandler2(object obj,ClientEventArgs ca)
	{
		Soldier2D soldier2d = obj as Soldier2D;
		// Unsubscribes before pooling, so the reused soldier starts without this handler.
		soldier2d.RemoveEventListener(Soldier2D.SoldierComplete,new EventHandler<ClientEventArgs>(AttackCompleteHandler2));
		
		GameObject sodlierModel = soldier2d.gameObject;
		ClearModel(sodlierModel);
		SoldierEffectManager.s_Instance.UpdateSkill();
	}
	
	private IEnumerator effectTime(float  time, GameObject m_Model)
	{
		yield return new WaitForSeconds(time);
		
		ClearModel(m_Model);
	}
	
	private void ClearModel(GameObject m_Model)
	{
		// A null model is skipped, for example one already gone when effectTime's delay ends.
		if(m_Model == null)
		{
			return ;
		}
		ObjectPool.Instance.AddPool(m_Model);
	}
	void OnDestroy()
    {
        s_Instance = null;
    }
}
