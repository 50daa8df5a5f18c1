/// <summary>
/// One mystery-bless row, including its effect type and random range, filled by MesteryBlessXmlVO.
/// </summary>
public class MesteryBlessData
{
    public string No;

    public string Name;

    public int Reverse;

    public string Icon;

    public BlessEffectType Type;

    public int RandomMin;

    public int RandomMax;

    public int ShowTime;

    public float Duration;
}
