/*
 * Holds an enemy's temporary combat modifiers: a status code plus three maps of timed buffs for
 * attack, defense and stun immunity. Each add call builds a key from the skill number, "skill_"
 * and a running id, so repeated casts of one skill get separate entries. It then starts a
 * coroutine that removes that key after the given seconds. ClearPro stops all pending timers and
 * empties everything, and GetVerifyBufInfo turns the current attack and defense keys back into
 * skill numbers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//敌人的属性
public class EnemyPro : MonoBehaviour {
    
	private int _status = 0; //0 正常  1 冰冻   2 锁定 （都不受攻击影响）
	private Dictionary<string, float>_addAttack = new Dictionary<string, float>();  //当前敌人增加提升的攻击
	private Dictionary<string, float>_adddefense = new Dictionary<string, float>();  //当前敌人增加提升的防御
	private Dictionary<string, float> _NoStun = new Dictionary<string, float>();
	//记录敌人组合计数
	private string keys = "skill_";
	//判断攻击个数
	private int id;
	public GameObject Ring;
	public void  addAttackFun(float attack, int time,string skillNo)
	{
		if(_addAttack == null)
		{
			_addAttack = new Dictionary<string, float>();
		}
		id ++;
		// For skill "1002" and id 3 the key is "1002skill_3"; a time of -1 keeps the attack buff
		// until ClearPro.
		_addAttack.Add(skillNo+ keys+id, attack);
		if(time != -1){
			StartCoroutine(clearAddAttckBuf(time,skillNo+ keys+id));
		}
	}
	
	
	IEnumerator clearAddAttckBuf(int time,string key)
	{	
		yield return new WaitForSeconds(time);
		if(_addAttack.Count == 0)
			yield return null;
		if(_addAttack.ContainsKey(key))
		{
			_addAttack.Remove(key);
		}
		// Ring is hidden whenever an attack buff's timer ends, even if other attack buffs remain.
		if(Ring!=null)
		{
			Ring.SetActive(false);
		}
	}
	
	public void  addDefenseFun(float defense, int time,string skillNo)
	{
		if(_adddefense == null)
		{
			_adddefense = new Dictionary<string, float>();
		}
		id ++;
		_adddefense.Add(skillNo+ keys+id,defense);
		
		StartCoroutine(clearAddDefenseBuf(time,skillNo+ keys+id));
	}
	
	IEnumerator clearAddDefenseBuf(int time, string key)
	{	
		yield return new WaitForSeconds(time);
		
			if(_adddefense.Count == 0)
			yield return null;
		
		if(_adddefense.ContainsKey(key))
		{
			_adddefense.Remove(key);
		}
	}
	
	public void addNoStrunFun(int time, string skillNo)
	{
		if(_NoStun == null)
		{
			_NoStun = new Dictionary<string, float>();
		}
		
		id ++;
		_NoStun.Add(skillNo+keys+id,time);
		StartCoroutine(clearAddStrunBuf(time,skillNo+keys+id));
	}
	
	IEnumerator clearAddStrunBuf(int time,string key)
	{	
		yield return new WaitForSeconds(time);
		
		if(_NoStun.Count == 0)
			yield return null;
		
		if(_NoStun.ContainsKey(key))
		{
			_NoStun.Remove(key);
		}
	}

    public void ChangeModelTime(int time, EnemyItemModel enemy, string str)
    {

        StartCoroutine(ChangeModel(time,enemy,str));
    }

    /// <summary>
    /// StopAllCoroutines in ClearPro also cancels a pending model change.
    /// </summary>
    IEnumerator ChangeModel(int time, EnemyItemModel enemy,string str)
    {
        yield return new WaitForSeconds(time);
        enemy.ChangeModelFun(str, 0);
    }

	//状态改变
	public int status
	{
		get{ return _status;}
		set{ _status = value;}
	}

	/// <summary>
	/// 敌人增加提升的攻击  在AttackSceneView  修改和取值
	/// </summary>
	/// <value>The add attack.</value>
	public Dictionary<string , float> addAttack{
		// Returns a copy, so callers can change the result without touching the stored buffs;
		// adddefense below returns the live map.
		get{ 
			
			Dictionary<string ,float> dic=new Dictionary<string, float>();
			foreach(KeyValuePair<string ,float> item in _addAttack)
			{
			
			dic.Add(item.Key,item.Value);
			}
			return dic;
			}
	}

	public Dictionary<string , float> adddefense{
		get{ return _adddefense;}
	}
	
	//清理属性
	public void ClearPro()
	{
		// Stopping the timers first keeps a pending expiry from removing a buff added after the reset.
		StopAllCoroutines();
		_status = 0;
		_addAttack.Clear();
		_adddefense.Clear();
		_NoStun.Clear();
		id= 0;
	}
	//获取当前的目标身上的效果
	public string GetVerifyBufInfo(){
		
		string str=string.Empty;
		foreach(string item in _addAttack.Keys)
		{
			// Cutting at the first "s" recovers the skill number, so "1002skill_3" gives "1002".
			int index=item.IndexOf("s");
			string temp= item.Substring(0,index);
			//气+"," 效果  发送到服务器验证
			str+=temp+",";
		}
		str.Trim();
		if(str.Length<2)str=string.Empty;
		// Attack key "1002skill_1" with defense key "2001skill_2" yields "1002,2001,".
		foreach(string  item in _adddefense.Keys)
		{
			int index=item.IndexOf("s");
			string temp= item.Substring(0,index);
			str+=temp+",";
		}
		str.Trim();
		str.TrimEnd(',');		

		return str;
	}
	
}
