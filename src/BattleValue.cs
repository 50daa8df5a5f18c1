/*
 * Holds the battle damage and stat formulas as a scene singleton reached through Instence, which
 * Awake sets and OnDestroy clears. Start adds up the Defence of every outgoing hero found in the
 * hero config into a private total, and only enemyAttack reads it, so that formula sees zero until
 * Start has run. Most formulas cast their float result to int, which drops the fraction, and raise
 * anything at or below zero to 1. The loop-scaling methods can return 0. The equipment methods add
 * up config values for a comma-separated id list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 战斗数值，是游戏战斗中主要的数值计算类
/// 使用方式： 在使用这个类的地方定义 BattleValue mBV;
///			  然后游戏代码至少调用过一次方法   mBV = BattleValue.Instence ，这时mBV就可以使用这个类的方法了
/// </summary>
public class BattleValue : MonoBehaviour
{
    public static BattleValue Instence;
    /// <summary>
    /// Total hero defence built by Init; zero until Start runs.
    /// </summary>
    private int defense;
    void Awake()
    {
        Instence = this;
    }

    void Start()
    {
            Init();
    }

    void Init()
    {
        int i = 0;
        int len = Client.Instance().Data.OutHeroInfoList.Count;
        defense = 0;
        if (Client.Instance().Data.OutHeroInfoList != null)
        {
            for (i = 0; i < len; i++)
            {
                Dictionary<string, HeroItemData> heroDict = XMLManager._self.HeroXmlVOClass.HeroDict;
                QueryHeroInfoRe temp = Client.Instance().Data.OutHeroInfoList[i];
                // Heroes whose number has no HeroDict entry are skipped instead of throwing.
                if (heroDict.ContainsKey(temp.getHeroNo().ToString()))
                {
                    HeroItemData tempHero = heroDict[temp.getHeroNo().ToString()];
                    defense += tempHero.Defence;
                }
            }
        }
    }
    
    
    /// <summary>
    ///士兵技能公式，向下取整
    /// </summary>
    /// <param name="attack">士兵攻击数值</param>
    /// <param name="defense">敌方防御数值</param>
    /// <param name="defmul">士兵削防怪物防御系数</param>
    /// <param name="addAttack">士兵状态基础攻击力增加数值（data，key）</param>
    /// <param name="adddefense">士兵状态基础防御力增加数值（data，key）</param>
    /// <returns></returns>
    public int soldierAttack(int attack, int defense, float defmul, Dictionary<string, float> addAttack, Dictionary<string, float> adddefense)
    {
        float addAttackValue = 0;
        float addDefenseValue = 0;
        // The combo multiplier from DDPLogic scales the base attack first and is floored. For
        // example, 100 at a combo of 1.5 gives 150.
        attack = Mathf.FloorToInt(attack * DDPLogic.s_Instance.ComboAttack);
        // Buff values are summed whatever their keys. An empty dictionary leaves the bonus at 0,
        // but a null one throws on Count.
        if (addAttack.Count != 0)
        {
            foreach (string s in addAttack.Keys)
            {
                addAttackValue += addAttack[s];
            }
        }
        if (adddefense.Count != 0)
        {
            foreach (string s in adddefense.Keys)
            {
                addDefenseValue += adddefense[s];
            }
        }
        int sAttack = (int)(attack + addAttackValue);
        // Trace: 150 plus buffs of 10 gives 160. Enemy defence 50 plus 10, at defmul 0.5, removes
        // 30, leaving 130. The defense parameter hides the field, so the hero total plays no part
        // here.
        float soldierAttackValue = (int)(sAttack - (defense + addDefenseValue) * defmul);
        int re = (int)soldierAttackValue;
        // Defence can exceed attack, so a result at or below zero is raised to 1 and every hit
        // does at least 1.
        if (re <= 0)
        {
            re = 1;
        }
        return re;
    }


    /// <summary>
    ///敌方攻击公式
    /// </summary>
    /// <param name="attack"></param>
    /// <param name="defmul"></param>
    /// <param name="addAttack">敌方状态基础攻击力增加数值（data，key）</param>
    /// <param name="adddefense">敌方状态基础防御力增加数值（data，key）</param>
    /// <returns></returns>
    public int enemyAttack(int attack, float defmul, Dictionary<string, float> addAttack, Dictionary<string, float> adddefense)
    {

        float heroDef = this.defense * defmul;
        float addAttackValue = 0;
        float addDefenseValue = 0;
        if (addAttack.Count != 0)
       {
           foreach (string s in addAttack.Keys)
            {
                addAttackValue += addAttack[s];
            }
        }
        if (adddefense.Count != 0)
        {
            foreach (string s in adddefense.Keys )
            {
                addDefenseValue += adddefense[s];
            }
        }
        // Uses the hero total from Init rather than a parameter. Attack 80 against defence 100 at
        // defmul 0.5 leaves 30, and buffs of 5 make 35.
        float hurt = attack - this.defense * defmul +addAttackValue ;
        int hu = (int)hurt;
        if (hu <= 0)
        {
            hu = 1;
        }
        return hu;
	}
 
	/// <summary>
	/// 士兵技能数值公式  hurt = (attack - this.defense * value.AttackSkillDefMul) * skill_1 + skill_2;
	/// </summary>
	/// <param name="attack">英雄攻击力</param>
	/// <param name="skill_1">技能参数1</param>
	/// <param name="skill_2">技能参数2</param>
	/// <returns></returns>
	public int heroSkillAttackValue( float attack, float skill_1, float skill_2,int defense)
	{
		float hurt; 
        // The FightPro entry is read from XML config on every call to get the skill defence
        // multiplier.
        FightPro value = XMLManager._self.FightProXmlClass.GetText("FightPro");
		// Example: attack 200, defense 100, AttackSkillDefMul 0.5, skill_1 1.2 and skill_2 10 give
		// (200 - 50) * 1.2 + 10 = 190.
		hurt = (attack - defense * value.AttackSkillDefMul) * skill_1 + skill_2; 

		int re = (int)hurt;
		if ( re <= 0 )
		{
			re = 1;
		}
		return re;
		
	}

	/// <summary>
	/// 士兵技能加成值（士兵状态技能） 向下取整
	/// </summary>
	/// <param name="attack">英雄攻击力</param>
	/// <param name="skill_1">技能参数和</param>
	/// <param name="skill_2">技能参数乘</param>
	/// <returns></returns>
	public int heroSkillAddValue(float attack ,float skill_1,float skill_2)
	{
		float hurt = 0;
        FightPro value = XMLManager._self.FightProXmlClass.GetText("FightPro");
		// Example: attack 100 with skill_1 0.1 and skill_2 5 gives 15.
		hurt = attack * skill_1 + skill_2;

		int re = (int)hurt;
		if( re <= 0 )
		{
			re = 1;
		}
		return re;
	}

	/// <summary>
	/// 士兵攻击力计算【士兵攻击计算】
	/// </summary>
	/// <param name="attack">士兵攻击白值</param>
	/// <param name="guide">英雄加成攻击力数值</param>
	/// <param name="guideadd">每级成长加成数值</param>
	/// <param name="heroLevel">英雄等级</param>
	/// <param name="guideMul">加成系数</param>
	/// <returns></returns>
	public int soldierAttackInfo(int attack ,int guide,int guideadd,int heroLevel,float guideMul)
	{
		float hurt = 0f;
		// The guide bonus grows linearly with hero level. Attack 50, guide 20, guideadd 2, level
		// 10 and guideMul 0.5 give 50 + (20 + 20) * 0.5 = 70.
		hurt = attack + (guide + guideadd * heroLevel) * guideMul; // 攻击力
		
		int re = (int)hurt;
		if( re <= 0 )
		{
			re = 1;
		}
		return re;
	}

	/// <summary>
	/// 5个士兵的技能数值 计算
	/// </summary>
	/// <param name="attack">士兵攻击力白值</param>
	/// <param name="enemyDefense">怪物防御力白值</param>
	/// <param name="soldierDefMul">士兵削防系数</param>
	/// <param name="sodlier_1">士兵技能参数1</param>
	/// <param name="skillAttack">士兵技能参数2</param>
	/// <returns></returns>
	public int fiveSoldierSkillValue (int attack, int enemyDefense , float soldierDefMul,float sodlier_1,int skillAttack,Dictionary<string, float> addAttack, Dictionary<string, float> adddefense)
	{
		float hurt;
		float addAttackValue = 0;
		float addDefenseValue = 0;
		if (addAttack.Count != 0)
		{
			foreach (string s in addAttack.Keys)
			{
				addAttackValue += addAttack[s];
			}
		}
		if (adddefense.Count != 0)
		{
			foreach (string s in adddefense.Keys)
			{
				addDefenseValue += adddefense[s];
			}
		}
		// If both skill parameters are zero or negative, hurt is 0, and the clamp below turns that
		// into 1.
		if (sodlier_1 > 0 || skillAttack > 0)
		{
			// Example: attack 120, enemy defence 40 plus 10, soldierDefMul 0.4, sodlier_1 1.5 and
			// skillAttack 20 give (120 - 20) * 1.5 + 20 = 170.
			hurt = (attack- ((enemyDefense+ addDefenseValue) * soldierDefMul) ) * sodlier_1 + skillAttack ;
            float test = (attack - ((enemyDefense + addDefenseValue) * soldierDefMul)) * sodlier_1;
		}
		else
		{
			hurt = 0;
		}
		int re = (int)hurt;
		if (re <= 0)
		{
			re = 1;
		}
		return re;
	}


	/// <summary>
	/// 爆牌 怪物生命加成
    /// </summary>
    /// <param name="hp">怪物生命力起始值</param>
    /// <param name="hpMul">生命增长系数</param>
    /// <param name="count"></param>
    /// <returns></returns>
    public int LoopHp(int hp, float hpMul, int count)
    {
        // Compound growth per count: hp 1000 with hpMul 0.1 after 2 counts gives 1210, and count 0
        // returns hp unchanged. There is no minimum of 1 here.
        float temp = hp * Mathf.Pow((1 + hpMul), count);
        if ((int)temp == 0)
        {
            temp = 0;
        }
        return (int)temp;
    }



	/// <summary>
	/// 爆牌 怪物攻击加成
	/// </summary>
	/// <param name="attack">怪物初始攻击力</param>
	/// <param name="AttackMul">攻击力系数</param>
	/// <param name="count">爆牌计数</param>
	/// <returns></returns>
	public int LoopAttack(int attack, float AttackMul,int count )
	{
		// Same growth as LoopHp, applied to attack: 50 at 0.2 after 3 counts is 86.4, which is
		// returned as 86.
		float temp = attack * Mathf.Pow((1 + AttackMul), count);
		if ((int)temp == 0)
		{
			temp = 0;
		}
		return (int)temp;
	}


	/// <summary>
	/// 获取装备可增加攻击力值
	/// </summary>
	/// <param name="eqiup"></param>
	/// <returns></returns>
	public int GetEquipAddAttack(string eqiup)
	{
		int sum = 0;
		// An empty string or the literal Mix yields 0. Otherwise each comma-separated id is looked
		// up, ids with no config entry are skipped, and the attack of the rest is summed.
		if(eqiup != string.Empty && eqiup != "Mix" )
		{
			string[] equip = eqiup.Split(',');
			for (int i = 0 ; i < equip.Length; i++)
			{
				EquipItemData tem = XMLManager.Instance.EquipXmlClass.GetEquipItemData(equip[i]);
				if(tem == null) continue;
				sum += tem.attack;
			}
		}
		return sum;
	}

	/// <summary>
	/// 获取装备可增加引导数值
	/// </summary>
	/// <param name="eqiup"></param>
	/// <returns></returns>
	public int GetEquipAddGuide(string eqiup)
	{
		int sum = 0;
		// Same parsing as GetEquipAddAttack, summing the guide field.
		if (eqiup != string.Empty && eqiup != "Mix")
		{
			string[] equip = eqiup.Split(',');
			for (int i = 0; i < equip.Length; i++)
			{
				EquipItemData tem = XMLManager.Instance.EquipXmlClass.GetEquipItemData(equip[i]);
				if (tem == null) continue;
				sum += tem.guide;
			}
		}
		return sum;
	}

	/// <summary>
	/// 获取装备可增加生命值
	/// </summary>
	/// <param name="eqiup"></param>
	/// <returns></returns>
	public int GetEquipAddHealth(string eqiup)
	{
		int sum = 0;
		// Same parsing again, summing health.
		if (eqiup != string.Empty && eqiup != "Mix")
		{
			string[] equip = eqiup.Split(',');
			for (int i = 0; i < equip.Length; i++)
			{
				EquipItemData tem = XMLManager.Instance.EquipXmlClass.GetEquipItemData(equip[i]);
				if (tem == null) continue;
				sum += tem.health;
			}
		}
		return sum;
	}
    void OnDestroy()
    {
        // Later reads of Instence then see null rather than the destroyed component.
        Instence = null;
    }
}
