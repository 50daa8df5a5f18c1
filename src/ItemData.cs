/// <summary>
/// Plain record of an item's number, name and icon, filled by ItemXmlVO.
/// </summary>
public class ItemData
{
    public string no;

    public string name;

    public string icon;
}
