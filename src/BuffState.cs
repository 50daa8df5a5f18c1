/// <summary>
/// The state of a BaseBuff (BaseBuff.state) that the hero-skill and boss-skill buffs set by name.
/// The other states are plain numbers set by their own buffs (3 frozen, 4 rebirth, 6 life draw,
/// 7 louse, 10 paralysis, 12 dark spring, 13 dark shield, 14 dark mirror, 15 hot gas), so each
/// name takes a number none of them uses. Sheep (2) blocks matching a soldier and is also the
/// state of the sheep a hero skill turns an enemy into; Stone (11) stops a soldier moving.
/// </summary>
public enum BuffState
{
    BossBuff_Hurt = 0,
    BossBuff_Dec = 1,
    BossBuff_Sheep = 2,
    BossBuff_DelAttack = 5,
    BossBuff_IceMaze = 8,
    BossBuff_Ban = 9,
    BossBuff_Stone = 11
}
