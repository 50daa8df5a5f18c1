/// <summary>
/// One monster row as filled by MonsterXmlVO, with its numeric fields parsed.
/// </summary>
public class MonsterData
{
    public string No;

    public string Name;

    public string IconNo;

    public int Level;

    public int Exp;

    public int CanUse;

    public int Sale;

    public int Quality;

    public string Des;
}
