/*
 * Tracks a soldier's timed buffs: each attack or defense bonus is stored under its own key and
 * removed by a timer coroutine. Attack buffs also switch the Ring on the parent's ModelControl on
 * and off. The public dictionary properties hand out copies, and ClearPro resets everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SoldierPro : MonoBehaviour {
	
	int _status ;//士兵状态  0：old 1：肥胖   2：增加攻击力 3:碎
	
	public Dictionary<string ,float > _DicaddAttackPra = new Dictionary<string, float>();//增加攻击的参数值
	
	Dictionary<string ,float > _addAttack = new Dictionary<string, float>();
	
	Dictionary<string ,float > _adddefense = new Dictionary<string, float>();
	
	string keys = "skill_";
	
	/// <summary>
	/// Counter appended to every key; it makes each buff key unique until ClearPro sets it back to
	/// 0.
	/// </summary>
	int id =0 ;
	
	/// <summary>
	/// 增加士兵攻击力 
	/// </summary>
	public void addAttackFun(float attack,int time , int skillNo, float addSoldierAttack)
	{
		if(_addAttack == null)
		{
			_addAttack = new Dictionary<string ,float>();
		}
		id++;
		
		// Keys take the form skillNo + 'skill_' + id, so skill 1002 on the third call gets
		// '1002skill_3'.
		if(_DicaddAttackPra.ContainsKey(skillNo +keys+ id))
		{
			_DicaddAttackPra[skillNo +keys+ id] = addSoldierAttack;
		}
		else
		{
			_DicaddAttackPra.Add(skillNo +keys+ id, addSoldierAttack);
		}
		
		_addAttack.Add(skillNo +keys+ id,attack);
		gameObject.transform.parent.GetComponent<ModelControl>().Ring.SetActive(true);
		// Unity cannot start a coroutine on an inactive object, so a buff added while inactive
		// gets no timer and stays until ClearPro.
		if(gameObject.activeSelf){
		    StartCoroutine(clearAddAttckBuf(time,skillNo +keys+ id));
		}	
	}
	
	private IEnumerator clearAddAttckBuf(int time ,string key)
	{
	   yield return new WaitForSeconds(time);
	   if (_addAttack.Count == 0)
	   {
			yield return null;
		}
		if(_addAttack.ContainsKey(key)){
		   _addAttack.Remove(key);
		}
		gameObject.transform.parent.GetComponent<ModelControl>().Ring.SetActive(false);
	}
	
	
	public void addDefenseFun(float defense,int time, int skillNo)
	{
		if(_adddefense == null)
		{
			_adddefense = new Dictionary<string ,float>();
		}
		id++;
		_adddefense.Add(skillNo +keys+ id,defense);
		StartCoroutine(clearAddDefenseBuf(5,skillNo +keys+ id));	
	}
	
	private IEnumerator clearAddDefenseBuf(int time ,string key)
	{
	   yield return new WaitForSeconds(time);
	   if (_adddefense.Count == 0)
	   {
			yield return null;
		}
		if(_adddefense.ContainsKey(key)){
		   _adddefense.Remove(key);
		}
	}
	/// <summary>
	/// 0 old 1： 胖子 2: 小于一半 碎掉
	/// </summary>
	public int status{
		
	   	get{ return _status;}
	   	
	   	set{_status = value;}
	   }

	/// <summary>
	/// Returns a new dictionary filled from the internal one, so callers cannot change the stored
	/// buffs.
	/// </summary>
	public Dictionary<string ,float>  addAttack{
		
		get{ 
		
			Dictionary<string ,float> _newAddAttack = new Dictionary<string, float>();
			foreach (KeyValuePair<string, float> item in _addAttack)
            {
                _newAddAttack.Add(item.Key, item.Value);
            }
			return _newAddAttack;}

		}
	public Dictionary<string ,float> DicaddAttackPra
	{
		get{ 
		
			Dictionary<string ,float> _newAddAttack = new Dictionary<string, float>();
			foreach (KeyValuePair<string, float> item in _DicaddAttackPra)
            {
                _newAddAttack.Add(item.Key, item.Value);
            }
			return _newAddAttack;}
	}
	
	public Dictionary<string ,float>  adddefense{
		
		get{ 
		
			Dictionary<string ,float> _newAdddefense = new Dictionary<string, float>();
			foreach (KeyValuePair<string, float> item in _adddefense)
            {
                _newAdddefense.Add(item.Key, item.Value);
            }
			return _newAdddefense;}
		}
	
	
	
	public void ClearPro()
	{
		// Stops pending buff timers first, so none of them later touches the cleared dictionaries
		// or the Ring.
		StopAllCoroutines();
		_status = 0;
		_addAttack.Clear();
		_adddefense.Clear();
		_DicaddAttackPra.Clear();
		
		id = 0 ;
	}
	
	public string GetVerifyBufInfo(){
		string info = string.Empty;
		
		foreach(string item in _addAttack.Keys)
		{
			// The first 's' in a key starts 'skill_', so the text before it is the skill number:
			// '1002skill_3' gives 4 and '1002'.
			int tc  =item.IndexOf("s");
		    string ts = item.Substring(0,tc);
			
			Debug.Log("tc is:" + tc);
			
			info = info + ts + ",";
		}
		
		info.Trim();
		if(info.Length < 2)
		{
			info = string.Empty;
		}
		foreach(string item in _adddefense.Keys)
		{
			int tc  =item.IndexOf("s");
		    string ts = item.Substring(0,tc);
			
			Debug.Log("tc is:" + tc);
			
			info = info + ts + ",";
		}
		info.Trim();
		info.TrimEnd(new char[] { ',' });
		
		return info;
	}
}
