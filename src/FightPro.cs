/// <summary>
/// One FightPro row: the global fight multipliers (skill attack and defence, health, attack,
/// speed, defence, loop), the energy maximum and the time coin.
/// </summary>
public class FightPro
{
    public int MaxMp;

    public float AttackSkillMul;

    public float AttackSkillDefMul;

    public int HealthMul;

    public float AttackMul;

    public int SpeedMul;

    public int DefenceMul;

    public float LoopMul;

    public int timeCoin;
}
