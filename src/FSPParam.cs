/// <summary>
/// Fight start parameters: the fight types as FightProxy.FightType holds them.
/// </summary>
public class FSPParam
{
    public enum FightType
    {
        InfiniteFight = 2,
        DragonFight = 3
    }
}
