/*
 * Holds an event handler, a Soldier2D, three strings and two ArrayLists behind get/set properties
 * with no logic of their own. Strings start empty and lists start as new empty ArrayLists, so
 * reads before any set return empty values rather than null.
 */
using UnityEngine;
using System.Collections;

public class ParamManager : MonoBehaviour {

	private Soldier2D _animation;
	private AttackEffect.EventHandler _eventHandlerFun;
	private ArrayList _arrList = new ArrayList();
	private string _urlStr = string.Empty;
	private string _Range = string.Empty;
	private string _skillName = string.Empty;
	private ArrayList _arrayList = new ArrayList();
	
	void Awake () {
		
	}
	
	void Start () {
		
	}
	public AttackEffect.EventHandler eventHandlerFun{
		get{ return _eventHandlerFun;}
		set{ _eventHandlerFun = value;}
	}
	public ArrayList arrList{
		get{ return _arrList ; }
		set{ _arrList = value;}
	}
	
	public Soldier2D animation{
		get{return _animation;}
		set{_animation = value;}
	}
	public string urlStr{
		get{return _urlStr;}
		set{_urlStr = value;}
	}
	
	public string Range{
		get{return _Range;}
		set{_Range = value;}
	}
	public string skillName{
		get{return _skillName;}
		set{_skillName = value;}
	}
	public ArrayList arrayList{
		get{return _arrayList;}
		set{_arrayList = value;}
	}
	
	void OnDestroy(){
		
	}
}
