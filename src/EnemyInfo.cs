/// <summary>
/// Plain data record of one enemy type's settings, with public fields and no behavior: identity and
/// boss flag, combat stats such as hp, attack, combo, defence and speeds, animation frame rates, an
/// initiative skill with nine condition strings, dragon-boss placement, reward and probability
/// strings, model scale and Y offset, attack range, a tint string, and icon and description texts.
/// </summary>
public class EnemyInfo
{
	public string No;
	public string Name;
	public bool   isBoss;
	public string skill;
	public int    hp;
	public float  time;//攻击持续时间
	public int    attack;
	public int    combo;
	public int    defence;
	public float  defmul;
	public float  distancetime;
	public float  random;
	public string skillname;
	public string type;
	public string Module;
	public string level;
	public int    Fps1;
	public int    attackFps;
	public int    nomalFps;
	public int    walkFps;
	public int    speed;
	public int    hptime;
	public int    walkSpeed;
	public string InitiativeSkill;
	public string InitiativeType;
	public string InitiativeCondition_1;
	public string InitiativeCondition_2;
	public string InitiativeCondition_3;
	public string InitiativeCondition_4;
	public string InitiativeCondition_5;
	public string InitiativeCondition_6;
	public string InitiativeCondition_7;
	public string InitiativeCondition_8;
	public string InitiativeCondition_9;
	
	public string dragonBossPos;
	public int    dragonBossId;
	
	public string BountyValue;
	public string Probability;
	
	
	
	
	public float ScaleX;
	public float ScaleY;
	public float ScaleZ;
	public float OffsetY;

    public int AttackRange;
	public string RGBA;
	public string Icon;
	public string Desc;
	public string SkillDesc;
}
