/// <summary>
/// Holds one infinite-mode item row as filled by InfiniteItemXmlVO.
/// </summary>
public class InfiniteItemData
{
    public string No;

    public string Name;

    public int Reverse;
    //描述
    public string Detail;
    //道具图片
    public string Icon;

    public int ShowTime;

    public float Duration;
}
