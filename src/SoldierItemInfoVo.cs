/*
 * Extends the shared combat stats with soldier data: combo, ball color, freeType, defmul, pause
 * time, animation frame rates, speed, SuckMul, delay, plus the public heroID and soldierDie. The
 * constructor fills the base stats and four soldier fields; the others are set through properties.
 * SoldierItemModel reads the frame rates to build animations and soldierDie to choose the starting
 * frame, and copies ballColor when the info is assigned.
 */
using UnityEngine;
/// <summary>
/// 水晶战斗类公用属性
/// </summary>
public class SoldierItemInfoVo : BaseItemInfoVo {
	
	#region 英雄属性

	/// <summary>
	/// 重复的次敌人数 隔了几行几列
	/// </summary>
	private int _combo=0;

	/// <summary>
	/// 颜色
	/// </summary>
	private int _ballColor=0;

	/// <summary>
	/// 技能名字
	/// </summary>
	private string _freeType="";
	
	/// <summary>
	/// 杀死多少对应高防御的敌人敌人
	/// </summary>
	private float _defmul;
	
	/// <summary>
	/// 停顿时间
	/// </summary>
	private float _pausetime;
	
	
	
	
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
	 * 吸血倍数
	 */
	private float _SuckMul=0.0f;

	/**
	 * 延时时间
	 */
	private float _DelayTime;
#endregion
	//武将ID
	public int heroID=0;

	//是否阵亡
	public bool soldierDie;

	/// <summary>
	/// The first five arguments go to the base constructor, where hp also sets maxHp. Ball color,
	/// frame rates, speed, SuckMul and DelayTime keep their defaults.
	/// </summary>
	public SoldierItemInfoVo(int type,string skill,int attack,int hp,int mp,
	                         int combo,string freeType,
	                         float defmul,float pausetime) : base(type,skill,attack,hp,mp)
	{
		_combo=combo;
		_freeType=freeType;
		_defmul=defmul;
		_pausetime=pausetime;
	}

	public string freeType {
		get
		{
			return _freeType;
		}
		set {
			_freeType = value;
		}
	}


	/// <summary>
	/// Not set by the constructor, so it stays 0 until assigned. SoldierItemModel copies it when
	/// the info is attached and will not highlight a soldier whose color is 0.
	/// </summary>
	public int ballColor {
		get
		{
			return _ballColor;
		}
		set {
			_ballColor = value;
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

	public float pausetime {
		get
		{
			return _pausetime;
		}
		set {
			_pausetime = value;
		}
	}
	#region set get

	public int attackFps {
		get
		{
			return _attackFps;
		}
		set {
			_attackFps = value;
		}
	}
	

	
	/// <summary>
	/// SoldierItemModel passes this as the attackFree value of the six-frame attack animation.
	/// </summary>
	public int Fps1 {
		get
		{
			return _Fps1;
		}
		set {
			_Fps1 = value;
		}
	}
	


	
	/// <summary>
	/// Used as the frame rate for the nomal, dienomal, choose and diechoose animations, and as the
	/// default rate when the animation is initialised.
	/// </summary>
	public int nomalFps {
		get
		{
			return _nomalFps;
		}
		set {
			_nomalFps = value;
		}
	}


	


	
	/// <summary>
	/// Read only for soldiers whose skill is fighter or rideSoldier, the only ones that get a walk
	/// animation.
	/// </summary>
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

	public float SuckMul {
		get
		{
			return _SuckMul;
		}
		set {
			_SuckMul= value;
		}
	}

	public float DelayTime {
		get
		{
			return _DelayTime;
		}
		set {
			_DelayTime = value;
		}
	}
	#endregion
}
