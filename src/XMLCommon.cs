/// <summary>
/// Codes shared by the config tables and the server's item lists.
/// </summary>
public class XMLCommon
{
    /// <summary>
    /// Item kinds as the drop lists number them (TreasureIcon uses the same codes).
    /// </summary>
    public enum ItemType
    {
        HeroPatch = 2,
        Equipment = 5,
    }
}
