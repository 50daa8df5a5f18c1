/*
 * Applies skill damage and debuffs to enemies found by string key in EnemyItemManager's enemy
 * dictionary. Entry points take a skill record and a list of keys, either given directly or built
 * from a grid cell plus relative offsets. They route by skill Type to one delayed hit, repeated
 * hits over time, or per-group arrow hits. Each hit runs in a coroutine after a delay and
 * re-checks that the key is still present and the enemy is alive with a model. Enemies removed
 * during the wait are therefore skipped. Attack values come from getSoldierAttack, which raises
 * the skill's base attack to the best matching soldier's attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SoldierEffectHpManager : MonoBehaviour {
	
	/// <summary>
	/// Set by each Awake and cleared in OnDestroy; the most recently awakened component wins.
	/// </summary>
	public static SoldierEffectHpManager   s_Instance;
	private int _attack;
	private float _ContinueTime;
	private string _Range;
	string[] listStr;
	
	private int _row;
	private int _col;
	private float _HurtHpMul;
	private List<string> listKey = new List<string>();
	private int _RanNum;
	void Awake(){
		s_Instance = this;
	}
	
	/// <summary>
	/// Damage on this path uses fiveSkillData._attack inside the hit coroutines, not the attack
	/// argument.
	/// </summary>
	public void init(int attack,FiveEvenSkillData fiveSkillData,int row,int col){
		int attackValue = attack;
		float ContinueTime = fiveSkillData.ContinueTime;
		string Range = fiveSkillData.Range;
		string[] listStr = Range.Split(new char[]{','});
		List<string> getPoint = getAttackPoint(row,col,listStr);
		float hurtHpMul = fiveSkillData.HurtHpMul;
		// Type 8 or 14 gives ticks over time; any other Type gives one delayed hit per enemy.
		if(fiveSkillData.Type == 8 || fiveSkillData.Type == 14){
			TimeHurtHp(getPoint,fiveSkillData);
		}else{
			HurtHpMul(getPoint,fiveSkillData);
		}
	}
	/// <summary>
	/// 随机加载一些怪.
	/// </summary>
	public void RandomInit(int attack,FiveEvenSkillData fiveSkillData){
		listKey.Clear();
		_attack = attack;
		_ContinueTime = fiveSkillData.ContinueTime;
		_RanNum = fiveSkillData.RanNum;
		// Keys are copied only when the enemy count does not exceed RanNum: RanNum 5 with 3
		// enemies copies all 3, while with 6 enemies listKey stays empty.
		if(EnemyItemManager.m_Instence._enemyObj.Count > _RanNum){
		}else{
			string _key;
			foreach(var item in EnemyItemManager.m_Instence._enemyObj.Keys){
				_key = item;
				listKey.Add(_key);
			}	
		}
		_HurtHpMul = fiveSkillData.HurtHpMul;
	}
	//技能类型是 设计8类型
	public void attackValue(int attack,FiveEvenSkillData fiveSkillData,List<string> listStr,int heroID = 0){
		int attackValue = attack;
		float ContinueTime = fiveSkillData.ContinueTime;
		float hurtHpMul = fiveSkillData.HurtHpMul;
		List<string> _listStr = listStr;
		// Types 4 and 11 tick over time; 3, 6, 7, 10, 12 and 13 hit once, and only 7 passes
		// heroID; any other Type does nothing.
		switch(fiveSkillData.Type){
		case 4:
			TimeHurtHp(_listStr,fiveSkillData);
			break;
		case 3:
			HurtHpMul(_listStr,fiveSkillData);
			break;
		case 6:
			HurtHpMul(_listStr,fiveSkillData);
			break;
		case 7:
			HurtHpMul(_listStr,fiveSkillData,heroID);
			break;
		case 10:
			HurtHpMul(_listStr,fiveSkillData);
			break;
		case 11:
			TimeHurtHp(_listStr,fiveSkillData);
			break;
		case 12:
			HurtHpMul(_listStr,fiveSkillData);
			break;
		case 13:
			HurtHpMul(_listStr,fiveSkillData);
			break;
		}
	}
	//技能类型是 设计9类型
	public void attackValues(int attack,FiveEvenSkillData fiveSkillData,List<List<string>> listStr){
		List<List<string>> getPoint = listStr;
		_attack = attack;
		_ContinueTime = fiveSkillData.ContinueTime;
		_HurtHpMul = fiveSkillData.HurtHpMul;
		HurtHpMuls(getPoint,fiveSkillData);
	}
	
	/// <summary>
	/// 持续伤害 并且减速.
	/// </summary>
	private void TimeHurtHp(List<string> listKey,FiveEvenSkillData fiveSkillData){
		//持续时间
		float _time = fiveSkillData.ContinueTime;
		// The coroutine belongs to this component, so destroying or deactivating it stops the
		// remaining ticks.
		StartCoroutine(timeHurtChangeHp(_time,fiveSkillData,listKey));
	}
	private IEnumerator timeHurtChangeHp(float time,FiveEvenSkillData fiveSkillData,List<string> listKey){
		// Every tick waits HpFps first; ContinueTime 2.5 with HpFps 1 ticks at 1, 2 and 3 seconds,
		// as time goes 1.5, 0.5, -0.5.
		while(time > 0){
			yield return new WaitForSeconds(fiveSkillData.HpFps);
			time = time - fiveSkillData.HpFps;
			// The sound plays once per tick even when no listed enemy is hit.
			SoundLimitLogic._self.SoundPlay(fiveSkillData.Sound4,fiveSkillData.soundID);
			for(int i=0; i< listKey.Count; i++){
				if(EnemyItemManager.m_Instence._enemyObj.ContainsKey(listKey[i])){
					EnemyItemModel enemy = EnemyItemManager.m_Instence._enemyObj[listKey[i]];
					if(enemy.statusMove && enemy.m_Model != null){
						// The first '#' segment of No is parsed as a soldier type; int.Parse
						// throws if it is not an integer.
						string[] attackStr = fiveSkillData.No.Split(new char[]{'#'});
						int _attackValue = getSoldierAttack(int.Parse(attackStr[0]),fiveSkillData._attack);
						//关于持续伤害的判断 
						int value = BattleValue.Instence.fiveSoldierSkillValue(_attackValue,enemy.enemyItemvo.defense,fiveSkillData.DefMul,fiveSkillData.TimeHurtHpMul,fiveSkillData.TimeHurtHp,enemy.enemyPro.addAttack,enemy.enemyPro.adddefense);
						// A zero result is skipped here, while arrow and normal-attack hits raise
						// any result of 0 or less to 1.
						if(value != 0){
							EnemyItemManager.m_Instence.NpcChange(enemy,value);
						}
					}
				}
			}
		}
		yield return null;
	}
	/// <summary>
	/// 设置BUFF 5方形.
	/// </summary>
	public void BuFMul_12(List<string> listKey,FiveEvenSkillData fiveSkillData){
		float time = 0.1f;
		for(int i=0; i < listKey.Count; i++){
			if(EnemyItemManager.m_Instence._enemyObj.ContainsKey(listKey[i])){
				EnemyItemModel enemy = EnemyItemManager.m_Instence._enemyObj[listKey[i]];
				if(enemy.statusMove && enemy.m_Model != null){
					setBuf_1(enemy,fiveSkillData);
				}
			}
		}
	}
	
	
	
	#region 看技能
	/// <summary>
	/// 看技能计算
	/// </summary>
	private void HurtHpMul(List<string> listKey,FiveEvenSkillData fiveSkillData,int heroID = 0){
		for(int i =0; i < listKey.Count; i++){
			if(EnemyItemManager.m_Instence._enemyObj.ContainsKey(listKey[i])){
				EnemyItemModel m_Model = EnemyItemManager.m_Instence._enemyObj[listKey[i]];
				//判断是否死亡
				if(m_Model.statusMove && m_Model.m_Model != null){
					//设置BUFF
					setBuf_1(m_Model,fiveSkillData,heroID);
					// The debuff lands at once; damage follows after HpFps seconds in a separate
					// coroutine per enemy.
					StartCoroutine(hurtChangeHp(fiveSkillData.HpFps,m_Model,fiveSkillData));
				}
			}
		}
	}
	
	private IEnumerator hurtChangeHp(float time,EnemyItemModel m_Model,FiveEvenSkillData fiveSkillData){
		yield return new WaitForSeconds(time);
		SoundLimitLogic._self.SoundPlay(fiveSkillData.Sound4,fiveSkillData.soundID);
		string[] attackStr = fiveSkillData.No.Split(new char[]{'#'});
		int _attackValue = getSoldierAttack(int.Parse(attackStr[0]),fiveSkillData._attack);
		// Rechecked after the wait because the enemy may have died in the meantime.
		if(m_Model.statusMove && m_Model.m_Model != null){	
			int value = BattleValue.Instence.fiveSoldierSkillValue(_attackValue,m_Model.enemyItemvo.defense,fiveSkillData.DefMul,fiveSkillData.HurtHpMul,fiveSkillData.StartHurtHp,m_Model.enemyPro.addAttack,m_Model.enemyPro.adddefense);
			if(value != 0){
				EnemyItemManager.m_Instence.NpcChange(m_Model,value);
			}
		}
		
	}
	#endregion
	private void HurtHpMuls(List<List<string>> listKey,FiveEvenSkillData fiveSkillData){
		List<string> _lists;
		for(int k =0; k < listKey.Count;k++){
			_lists = listKey[k];
			for(int i =0; i < _lists.Count; i++){
				if(EnemyItemManager.m_Instence._enemyObj.ContainsKey(_lists[i])){
					EnemyItemModel m_Model = EnemyItemManager.m_Instence._enemyObj[_lists[i]];
					//判断是否死亡
					if(m_Model.statusMove && m_Model.m_Model != null){
						// Passes the index within the group, so the first key of every group takes
						// the full hit.
						StartCoroutine(ArrowChangeHp(fiveSkillData.HpFps,m_Model,fiveSkillData,i));
					}
				}
			}
		}
	}
	private IEnumerator ArrowChangeHp(float time,EnemyItemModel m_Model,FiveEvenSkillData fiveSkillData,int point){
		yield return new WaitForSeconds(time);
		SoundLimitLogic._self.SoundPlay(fiveSkillData.Sound4,fiveSkillData.soundID);
		string[] attackStr = fiveSkillData.No.Split(new char[]{'#'});
		int _attackValue = getSoldierAttack(int.Parse(attackStr[0]),fiveSkillData._attack);
		if(m_Model.statusMove && m_Model.m_Model != null){
			int value = 0;
			// Index 0 takes full damage; others are scaled by LittleHurt and truncated, so 15 with
			// LittleHurt 0.5 gives 7. Results of 0 or less become 1.
			if(point == 0){
				value = BattleValue.Instence.fiveSoldierSkillValue(_attackValue,m_Model.enemyItemvo.defense,fiveSkillData.DefMul,fiveSkillData.HurtHpMul,fiveSkillData.StartHurtHp,m_Model.enemyPro.addAttack,m_Model.enemyPro.adddefense);
				if(value <= 0)
				{
					value = 1;
				}
				EnemyItemManager.m_Instence.NpcChange(m_Model,value);
			}else{
				value = (int)(BattleValue.Instence.fiveSoldierSkillValue(_attackValue,m_Model.enemyItemvo.defense,fiveSkillData.DefMul,fiveSkillData.HurtHpMul,fiveSkillData.StartHurtHp,m_Model.enemyPro.addAttack,m_Model.enemyPro.adddefense) * fiveSkillData.LittleHurt);
				if(value <= 0)
				{
					value = 1;
				}
				EnemyItemManager.m_Instence.NpcChange(m_Model,value);
			}
		}
		
	}
	
	/// <summary>
	/// 士兵进行普通攻击
	/// </summary>
	public void HurtSoloderHpMuls(string mVeirfyId,string _verifyBufInfo,List<string> listKey,int attack,float defmul,Dictionary<string,float> addAttack,Dictionary<string,float> adddefense,float PauseTime = 0){
		float time = 0.1f;
		for(int i=0; i < listKey.Count; i++){
			if(EnemyItemManager.m_Instence._enemyObj.ContainsKey(listKey[i])){
				EnemyItemModel m_Model = EnemyItemManager.m_Instence._enemyObj[listKey[i]];
				if(m_Model.statusMove && m_Model.m_Model != null){
					StartCoroutine(EnenmyHp(mVeirfyId,_verifyBufInfo,time,m_Model,attack,defmul,addAttack,adddefense,PauseTime));
				}
			}
		}
	}
	private IEnumerator EnenmyHp(string mVeirfyId,string _verifyBufInfo,float time,EnemyItemModel m_Model,int attack,float defmul,Dictionary<string,float> addAttack,Dictionary<string,float> adddefense, float PauseTime = 0){
		yield return new WaitForSeconds(time);
		if(m_Model.statusMove && m_Model.m_Model != null){
			// Attack bonuses come from the caller, defense bonuses from the enemy's own record.
			int value = BattleValue.Instence.soldierAttack(attack,m_Model.enemyItemvo.defense,defmul,addAttack,m_Model.enemyPro.adddefense);
			if(value <= 0)
			{
				value = 1;
			}
			EnemyItemManager.m_Instence.NpcChange(m_Model,value);
		}
	}
	
	
	#region set&get
	/// <summary>
	/// 计算伤害点
	/// </summary>
	private List<string> getAttackPoint(int row,int col,string[] listStr){
		// Returns the origin key first, then one key per "dr_dc" offset: row 2, col 3 with offsets
		// "0_1" and "-1_0" gives 2_3, 2_4, 1_3.
		List<string> listStrs= new List<string>();
		int r = 0;
		int c = 0;
		listStrs.Add(row +"_"+col);
		for(int i = 0; i < listStr.Length;i++){
			string[] ls = listStr[i].Split(new char[]{'_'});
			r = row + int.Parse(ls[0]);
			c = col + int.Parse(ls[1]);
			listStrs.Add(r+"_"+c);
		}
		
		return listStrs;
	}
	#endregion
	
	#region buf
	/// <summary>
	/// Types 8, 9 and 12 get buf_1, types 3 and 10 get buf_2, and type 7 gets buf_7; other types,
	/// including 6 and 13, get no debuff.
	/// </summary>
	private void setBuf_1(EnemyItemModel m_Model,FiveEvenSkillData fiveSkillData,int heroID = 0){
		switch(fiveSkillData.Type){
		case 8:
			buf_1(m_Model,fiveSkillData);//颤抖
			break;
		case 3:
			buf_2(m_Model,fiveSkillData);//减防御
			break;
		case 9:
			buf_1(m_Model,fiveSkillData);//颤抖
			break;
		case 10:
			buf_2(m_Model,fiveSkillData);//减防御
			break;
		case  12:
			buf_1(m_Model,fiveSkillData);//颤抖
			break;
		case 7:
			buf_7(m_Model,fiveSkillData,heroID);
			break;
		}
	}
	
	private void setBuf(int type,int attack){
		if(type == 0){
			return;
		}
		switch(type){
		case 7://添加血
			
			break;
		}
	}
	//无法攻击几帧
	private void buf_1(EnemyItemModel m_Model,FiveEvenSkillData fiveSkillData){
		if(m_Model.statusMove == false || m_Model.m_Model == null || !m_Model.m_Model.activeSelf){
			return;
		}
		// TimeFps3 is truncated to int before being passed.
		m_Model.unAttack((int)fiveSkillData.TimeFps3);
	}
	
	private void buf_2(EnemyItemModel m_Model,FiveEvenSkillData fiveSkillData){
		if(m_Model.statusMove == false || m_Model.m_Model == null || !m_Model.m_Model.activeSelf){
			return;
		}
		// Defense is cut by a DelDefense share of the base: defense 100 with DelDefense 0.2 gives
		// -20. It is passed with ContinueTime truncated to int and the skill No.
		float _values = m_Model.enemyItemvo.defense * fiveSkillData.DelDefense * -1;
		m_Model.enemyPro.addDefenseFun(_values,(int)fiveSkillData.ContinueTime,fiveSkillData.No);
	}
	
	private void buf_7(EnemyItemModel m_Model,FiveEvenSkillData fiveSkillData,int heroID){
		if(m_Model.statusMove == false || m_Model.m_Model == null || !m_Model.m_Model.activeSelf){
			return;
		}
		string[] attackStr = fiveSkillData.No.Split(new char[]{'#'});
		int _attackValue = getSoldierAttack(int.Parse(attackStr[0]),fiveSkillData._attack);
		// This damage is computed but not dealt to the enemy; a SuckMul share of it becomes an HP
		// change for hero heroID. A value of 50 with SuckMul 0.3 gives 15, while 3 gives 0.9,
		// which truncates to 0, so nothing happens.
		int value = BattleValue.Instence.fiveSoldierSkillValue(_attackValue,m_Model.enemyItemvo.defense,fiveSkillData.DefMul,fiveSkillData.HurtHpMul,fiveSkillData.StartHurtHp,m_Model.enemyPro.addAttack,m_Model.enemyPro.adddefense);
		float _sucMul = value * fiveSkillData.SuckMul;
		QueryHeroInfoRe _heroInfo = getHeroLevel(int.Parse(attackStr[0]));
		int _no = _heroInfo != null ? _heroInfo.getHeroNo() : 0;
		if((int)_sucMul > 0){
			FightGameState.Instance.PushUseSkill(0,fiveSkillData.No,string.Empty,(int)_sucMul,0);
			FightDataService.Instance.ChangeHPByHeroNo(heroID,(int)_sucMul);
		}
	}
	#endregion
	#region 技能BUG 弓箭手测试
	/// <summary>
	/// 查找英雄 等级最高的英雄
	/// </summary>
	public QueryHeroInfoRe getHeroLevel(int value){
		// Returns the first hero whose soldier number equals value, or null; levels are not
		// compared.
		int num = Client.Instance().Data.OutHeroInfoList.Count;
		for(int i =0 ; i < num;i++){
			QueryHeroInfoRe _QueryHeroInfoRe = Client.Instance().Data.OutHeroInfoList[i];
			if(value == _QueryHeroInfoRe.getSoldierNo()){
				return _QueryHeroInfoRe;
			}
		}
		return null;
	}
	/// <summary>
	/// 根据 编号 查找 英雄 最高攻击力.
	/// </summary>
	/// <returns>
	/// The soldier attack.
	/// </returns>
	public int getSoldierAttack(int type,int attackValue){
		// Starts from the given attack and raises it to the highest attack among soldiers of that
		// type across every group: base 30 with matches 25 and 40 gives 40.
		int _attackValue = attackValue;
		foreach(List<SoldierItemModel> splv in DDPLogic.s_Instance.objArray){
			for(int j = 0;j < splv.Count;j++){
				SoldierItemModel oa = (SoldierItemModel)splv[j];
				if(type ==  oa.GetsoldierItemInfoVo._type)
				{
					if(oa.GetsoldierItemInfoVo.attack > _attackValue){
						_attackValue = oa.GetsoldierItemInfoVo.attack;
					}
				}
			}
		}
		return _attackValue;
	}
	#endregion
	void OnDestroy(){
		s_Instance = null;
	}
}
