/*
 * Extends the shared combat stats with enemy-only data: defense, skill timing, enemy category,
 * combo, animation frame counts, movement values, an Initiative skill with nine condition strings,
 * a tint string, an attack range, a vertical offset and scale. The constructor fills the base
 * stats and eight of these fields. All other fields keep their defaults until assigned through the
 * properties. The class only stores values and does no validation or parsing.
 */
using UnityEngine;

/// <summary>
/// 水晶战斗类公用属性
/// </summary>
public class EnemyItemInfoVo : BaseItemInfoVo {
	

	#region 敌人属性
	/// <summary>
	/// 敌人序号
	/// </summary>
	private string _No;

	/// <summary>
	/// 防御
	/// </summary>
	private int _defense=0;
	
	/// <summary>
	/// 技能释放时间
	/// </summary>
	private float _skillTime=0;
	
	
	/// <summary>
	/// 敌人类型 1 小怪 2boss
	/// </summary>
	private int _enemyType=0;

	/// <summary>
	/// 重复的次数 隔了几行几列
	/// </summary>
	private int _combo=0;
	
	/// <summary>
	/// 敌人技能所对防御高的同形号
	/// </summary>
	private float _defmul=0;
	/// <summary>
	/// Like _random and _skillname, filled only by the constructor or by its property.
	/// </summary>
	private float _distancetime=0;
	private float _random=0;
	private string _skillname = string.Empty;


	
	//-----------------动作环节名称----------------
	
	
	
	/**
	 * 攻击动画执行总时间 帧数
	 * **/
	private int _attackFps;
	
	
	/**
	 * 攻击时间执行中的 时间 帧数
	 * **/
	private int _Fps1;
	
	
	
	/**
	 * idle动画执行总时间 帧数
	 * **/
	private int _nomalFps;
	
	
	/**
	 * 行动动画执行总时间 帧数
	 * **/
	private int _walkFps;
	
	/**
	 * 敌人行动扣血速度 
	 * **/
	private int _speed;
	
	/**
	 * 小怪移动速度 单位循环
	 * **/
	private int _walkSpeed;

	/**
	 * 敌人技能 
	 */
	private string _InitiativeSkill;
	
	/**
	 * 敌人触发类型 
	 */
	private string _InitiativeType;
	
	/**
	 * 回合前置条件 1触发|回合 
	 */
	private string _InitiativeCondition_1;
	
	/**
	 * 血量前置条件 1触发|血量值 
	 */
	private string _InitiativeCondition_2;
	
	/**
	 * 敌人自身血量前置条件 1触发|血量值 
	 */
	private string _InitiativeCondition_3;
	
	/**
	 * 队友阵亡数量前置条件 1触发|队友死亡数量值 
	 */
	private string _InitiativeCondition_4;
	
	/**
	 * 存活敌人数量 0无条件|1触发|存活数量值 
	 */
	private string _InitiativeCondition_5;
	
	/**
	 * 回合技类型 1每回合|2第一回合|3回合后|4满足回合条件持续|5只充能一次|5语音触发小怪使用(第一个战斗小怪使用)
	 */
	private string _InitiativeCondition_6;
	
	/**
	 * 敌人阵营 0与前置条件无关|1己方|2敌方 
	 */
	private string _InitiativeCondition_7;
	
	/**
	 * 该技能释放上限次数 
	 */
	private string _InitiativeCondition_8;
	
	/**
	 * 血量类型 0任意|1血量|2百分比 
	 */
	private string _InitiativeCondition_9;
	/// <summary>
	/// Zero until assigned through valueLoop.
	/// </summary>
	private int _valueLoop;
	
	/// <summary>
	/// RGBA and AttackRange are public fields rather than properties, so RGBA stays null and
	/// AttackRange 0 until someone sets them.
	/// </summary>
	public string RGBA;
	public int AttackRange;
	/// <summary>
	/// The scale values default to 0, not 1, and the offset defaults to 0, so code that applies
	/// them must be sure they were assigned.
	/// </summary>
	private int _OffsetY;
	private float _ScaleX;
	private float _ScaleY;
	private float _ScaleZ;
	
	#endregion
	/// <summary>
	/// The first five arguments go to the base constructor, where hp also becomes maxHp. The
	/// remaining eight fill enemy fields. Frame counts, speeds, the Initiative strings, No,
	/// valueLoop, offset and scale stay at 0 or null.
	/// </summary>
	public EnemyItemInfoVo(int type,string skill,int attack,int hp,int mp,
	                       int defense,float skillTime,int enemyType,int combo,
	                       float defmul,float distancetime,float random,string skillname) : base(type,skill,attack,hp,mp)
	{
		_combo=combo;
		_defense=defense;
		_skillTime=skillTime;
		_skillname=skillname;
		_defmul=defmul;
		_enemyType=enemyType;
		_random=random;
		_distancetime=distancetime;
	}

	/// <summary>
	/// The setter accepts any int, not just the 1 and 2 listed on the field.
	/// </summary>
	public int enemyType{
		get
		{
			return _enemyType;
		}
		set
		{
			_enemyType = value;
		}
	}
	
	public float skillTime {
		get
		{
			return _skillTime;
		}
		set {
			_skillTime = value;
		}
	}
	
	public int defense {
		get
		{
			return _defense;
		}
		set {
			_defense = value;
		}
	}

	public int combo {
		get
		{
			return _combo;
		}
		set {
			_combo = value;
		}
	}

	public float defmul {
		get
		{
			return _defmul;
		}
		set {
			_defmul = value;
		}
	}
	
	public float distancetime {
		get
		{
			return _distancetime;
		}
		set {
			_distancetime = value;
		}
	}

	public float random {
		get
		{
			return _random;
		}
		set {
			_random = value;
		}
	}

	/// <summary>
	/// Starts as string.Empty, but the constructor overwrites it with whatever is passed, including
	/// null.
	/// </summary>
	public string skillname {
		get
		{
			return _skillname;
		}
		set {
			_skillname = value;
		}
	}
	#region set get

	/// <summary>
	/// The frame properties below are plain storage; this class never checks them against each
	/// other.
	/// </summary>
	public int attackFps {
		get
		{
			return _attackFps;
		}
		set {
			_attackFps = value;
		}
	}
	
	
	
	public int Fps1 {
		get
		{
			return _Fps1;
		}
		set {
			_Fps1 = value;
		}
	}
	
	
	
	public int nomalFps {
		get
		{
			return _nomalFps;
		}
		set {
			_nomalFps = value;
		}
	}
	
	
	
	
	
	
	public int walkFps {
		get
		{
			return _walkFps;
		}
		set {
			_walkFps = value;
		}
	}
	
	

	
	public int speed {
		get
		{
			return _speed;
		}
		set {
			_speed = value;
		}
	}
	
	public int walkSpeed {
		get
		{
			return _walkSpeed;
		}
		set {
			_walkSpeed = value;
		}
	}
	public string InitiativeSkill {
		get
		{
			return _InitiativeSkill;
		}
		set {
			_InitiativeSkill = value;
		}
	}
	
	public string InitiativeType {
		get
		{
			return _InitiativeType;
		}
		set {
			_InitiativeType = value;
		}
	}
	
	/// <summary>
	/// The condition strings are kept as raw text. The trigger|value layout noted on each field is
	/// applied only by the code that reads them.
	/// </summary>
	public string InitiativeCondition_1 {
		get
		{
			return _InitiativeCondition_1;
		}
		set {
			_InitiativeCondition_1 = value;
		}
	}
	public string InitiativeCondition_2 {
		get
		{
			return _InitiativeCondition_2;
		}
		set {
			_InitiativeCondition_2 = value;
		}
	}
	public string InitiativeCondition_3 {
		get
		{
			return _InitiativeCondition_3;
		}
		set {
			_InitiativeCondition_3 = value;
		}
	}
	public string InitiativeCondition_4 {
		get
		{
			return _InitiativeCondition_4;
		}
		set {
			_InitiativeCondition_4 = value;
		}
	}
	public string InitiativeCondition_5 {
		get
		{
			return _InitiativeCondition_5;
		}
		set {
			_InitiativeCondition_5 = value;
		}
	}
	public string InitiativeCondition_6 {
		get
		{
			return _InitiativeCondition_6;
		}
		set {
			_InitiativeCondition_6 = value;
		}
	}
	public string InitiativeCondition_7 {
		get
		{
			return _InitiativeCondition_7;
		}
		set {
			_InitiativeCondition_7 = value;
		}
	}
	public string InitiativeCondition_8 {
		get
		{
			return _InitiativeCondition_8;
		}
		set {
			_InitiativeCondition_8 = value;
		}
	}
	public string InitiativeCondition_9 {
		get
		{
			return _InitiativeCondition_9;
		}
		set {
			_InitiativeCondition_9 = value;
		}
	}
	/// <summary>
	/// Null until assigned; the constructor does not set it.
	/// </summary>
	public string No {
		get
		{
			return _No;
		}
		set {
			_No = value;
		}
	}

	public int valueLoop {
		get
		{
			return _valueLoop;
		}
		set {
			_valueLoop = value;
		}
	}
	public int OffsetY
	{
		get{
			return _OffsetY;
		}
		set{
			_OffsetY=value;
		}
	}
	
	public float ScaleX
	{
		get{
			return _ScaleX;
		}
		set{
			_ScaleX=value;
		}
	}
	public float ScaleY
	{
		get{
			return _ScaleY;
		}
		set{
			_ScaleY=value;
		}
	}
	
	public float ScaleZ
	{
		get{
			return _ScaleZ;
		}
		set{
			_ScaleZ=value;
		}
	}
	#endregion
}
