/*
 * Per-soldier bag of attack parameters exposed through plain get/set properties, with no logic of
 * its own. modelItem and enemyItem are typed object, so readers must cast them.
 */
using UnityEngine;
using System.Collections.Generic;
public class SoldierParmManager : MonoBehaviour {
	
	object _modelItem;
	object _enemyItem;	 
	GameObject _model;
	Vector3 _attackPoint;//攻击点  艺术字点
	
	#region  有用
	bool	_AttackEnemy;//是否只攻击一个敌人
	int _skillType;	//士兵类型
	string _mVerifyId;
	#endregion
	int _speed;
 
	
	List<string> _listPoint = new List<string>();//路径点
	
	void Start () {
	}
	
	public object modelItem 
	{
		get { return _modelItem; }
        set { _modelItem = value; }
	}
	public object enemyItem 
	{
		get { return _enemyItem; }
        set { _enemyItem = value; }
	}
	/// <summary>
	/// The setter keeps the caller's list itself rather than copying it, so later changes through
	/// either reference are shared.
	/// </summary>
	public List<string> listPoint 
	{
		get { return _listPoint; }
        set { _listPoint = value; }
	}
	public GameObject model 
	{
		get { return _model; }
        set { _model = value; }
	}
	public Vector3 attackPoint 
	{
		get { return _attackPoint; }
        set { _attackPoint = value; }
	}
	
	
	public bool AttackEnemy 
	{
		get { return _AttackEnemy; }
        set { _AttackEnemy = value; }
	}
	public int skillType 
	{
		get { return _skillType; }
		set { _skillType = value;}
	}
	public int speed 
	{
		get { return _speed; }
		set { _speed = value;}
	}
	
	public string mVerifyId
	{
	    get { return _mVerifyId; }
	    set { _mVerifyId = value; }
	}
}
