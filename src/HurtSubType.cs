/// <summary>
/// What a hero-skill hit is, stored in BaseEffectParam.reverse (and compared with
/// EffectParam3.subType): TimeHurt, the immediate hit of a timed skill (subType 0, which
/// FightEffectManager relays as Event_3_0), Hurt, a damage tick, SoldierHp, a heal tick, and
/// WaterElf, the first heal of skill 2.
/// </summary>
public enum HurtSubType
{
    TimeHurt = 0,
    Hurt,
    SoldierHp,
    WaterElf
}
