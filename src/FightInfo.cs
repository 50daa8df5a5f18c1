/*
 * Holds two plain data records for fight settings. HitEffectInfo and SoldierInfo each wrap private
 * fields in get/set properties with no checks or conversions, so whatever a caller assigns is read
 * back unchanged.
 */
using UnityEngine;

/// <summary>
/// Each property reads and writes only its own backing field. Fields that are never assigned keep
/// their defaults: null for the strings and 0 for the numbers. Readers of effect, sound, name and
/// the other text values must therefore allow for null.
/// </summary>
public class HitEffectInfo
{
    string _effect;
    string _sound;
    string _name;
    string _type;
    string _Range;
    int _hitFps;
    int _attackCount;
    string _sound1;

    int _hptime;

    int _skillSpeed;

    /// <summary>
    /// RGBA is the only member here exposed as a public field with no property around it, so
    /// callers read and write it directly.
    /// </summary>
    public string RGBA;

    string _AttackRange;

    float _ScaleX;
    float _ScaleY;
    float _ScaleZ;

    string _No;

    string _BossEffect;

    /// <summary>
    /// countDown, continueTime and rateTime are floats, while hitFps, hptime and skillSpeed are
    /// ints, so a fractional value for the int ones needs an explicit cast by the caller.
    /// </summary>
    float _countDown;
    float _continueTime;
    float _rateTime;

    public string effect
    {
        get { return _effect; }
        set { _effect = value; }
    }

    public string type
    {
        get { return _type; }
        set { _type = value; }
    }

    public string sound
    {
        get { return _sound; }
        set { _sound = value; }
    }

    public string sound1
    {
        get { return _sound1; }
        set { _sound1 = value; }
    }

    public string name
    {
        get { return _name; }
        set { _name = value; }
    }

    public string Range
    {
        get { return _Range; }
        set { _Range = value; }
    }

    public int attackCount
    {
        get { return _attackCount; }
        set { _attackCount = value; }
    }

    public int hitFps
    {
        get { return _hitFps; }
        set { _hitFps = value; }
    }

    public int hptime
    {
        get { return _hptime; }
        set { _hptime = value; }
    }
    public int skillSpeed
    {
        get { return _skillSpeed; }
        set { _skillSpeed = value; }
    }
    public string AttackRange
    {
        get { return _AttackRange; }
        set { _AttackRange = value; }
    }
    public float ScaleX
    {
        get { return _ScaleX; }
        set { _ScaleX = value; }
    }
    public float ScaleY
    {
        get { return _ScaleY; }
        set { _ScaleY = value; }
    }
    public float ScaleZ
    {
        get { return _ScaleZ; }
        set { _ScaleZ = value; }
    }

    public string No
    {
        get { return _No; }
        set { _No = value; }
    }

    public string BossEffect
    {
        get { return _BossEffect; }
        set { _BossEffect = value; }
    }

    public float countDown
    {
        get { return _countDown; }
        set { _countDown = value; }
    }

    public float continueTime
    {
        get { return _continueTime; }
        set { _continueTime = value; }
    }

    public float rateTime
    {
        get { return _rateTime; }
        set { _rateTime = value; }
    }
}

/// <summary>
/// Follows the same pattern as HitEffectInfo: eight private fields, each exposed by one property
/// that stores and returns the value as given. Nothing clamps hp, mp, attack or the float
/// multipliers, so negative or oversized values pass straight through.
/// </summary>
public class SoldierInfo
{
    string _skillType;
    int _hp;
    int _mp;
    int _attack;
    int _combo;
    string _skillname;
    float _defmul;
    float _pausetime;

    public string skillType
    {
        get { return _skillType; }
        set { _skillType = value; }
    }
    public int hp
    {
        get { return _hp; }
        set { _hp = value; }
    }
    public int mp
    {
        get { return _mp; }
        set { _mp = value; }
    }
    public int attack
    {
        get { return _attack; }
        set { _attack = value; }
    }
    public int combo
    {
        get { return _combo; }
        set { _combo = value; }
    }
    public string skillname
    {
        get { return _skillname; }
        set { _skillname = value; }
    }
    public float defmul
    {
        get { return _defmul; }
        set { _defmul = value; }
    }
    public float pausetime
    {
        get { return _pausetime; }
        set { _pausetime = value; }
    }
}
