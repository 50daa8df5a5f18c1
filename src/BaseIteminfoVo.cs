/*
 * Holds the combat stats that soldiers and enemies share: a type code, a skill id string, attack,
 * current hp, max hp and mp. Each value is a public field with a matching get/set property, and
 * the property reads and writes that field directly. The soldier and enemy info classes extend
 * this class.
 */
using UnityEngine;

/// <summary>
/// 水晶战斗类公用属性
/// </summary>
public class BaseItemInfoVo
{


    /// <summary>
    /// 小兵类型1 敌人2
    /// </summary>
    public int _type = 0;

    /// <summary>
    /// 技能ID
    /// </summary>
    public string _skill = "0";

    /// <summary>
    /// 攻击
    /// </summary>
    public int _attack = 0;

    /// <summary>
    /// 生命
    /// </summary>
    public int _hp = 0;

    /// <summary>
    /// 最大生命
    /// </summary>
    public int _maxHp;

    /// <summary>
    /// 魔法
    /// </summary>
    public int _mp = 0;

    /// <summary>
    /// Copies hp into both _hp and _maxHp, so a new unit starts at full health. Later writes to hp
    /// leave maxHp unchanged.
    /// </summary>
    public BaseItemInfoVo(int type, string skill, int attack, int hp, int mp)
    {
        _type = type;
        _skill = skill;
        _attack = attack;
        _hp = hp;
        _maxHp = hp;
        _mp = mp;
    }

    public int type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }
    public string skill
    {
        get
        {
            return _skill;
        }
        set
        {
            _skill = value;
        }
    }
    public int attack
    {
        get
        {
            return _attack;
        }
        set
        {
            _attack = value;
        }
    }
    /// <summary>
    /// Stores any value as given, without clamping to 0..maxHp, so damage or healing code must keep
    /// it in range itself.
    /// </summary>
    public int hp
    {
        get
        {
            return _hp;
        }
        set
        {
            _hp = value;
        }
    }
    public int maxHp
    {
        get
        {
            return _maxHp;
        }
        set
        {
            _maxHp = value;
        }
    }
    public int mp
    {
        get
        {
            return _mp;
        }
        set
        {
            _mp = value;
        }
    }
}
