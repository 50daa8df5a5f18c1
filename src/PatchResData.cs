/// <summary>
/// Plain record of one hero patch row, filled by PatchResConfigXmlVO.
/// </summary>
public class PatchResData
{
    public string No;

    public string HeroNo;

    public string Name;

    public string Icon;

    public string Des;

    public int Sale;

    public string Drop;
}
