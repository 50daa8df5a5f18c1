/// <summary>
/// Fight kinds as numbered by the server (FightProxy.FightType): 1 a single stage, 2 the endless
/// waves, 3 the dragon trial with its lasting team. ORDINARY_FIGHT and DRAGON_FIGHT are the kinds
/// of the stage info panel instead (NewShowCarbonInfo: 1 stage, 2 dragon floor).
/// </summary>
public enum FightType
{
    SIGLE_FIGHT = 1,
    WAVES_FIGHT = 2,
    INFINIT_FIGHT = 3,
    ORDINARY_FIGHT = 1,
    DRAGON_FIGHT = 2,
}
