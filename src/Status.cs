/// <summary>
/// Version facts shown to the player. ResVersion is the version of the config tables, the first
/// row of the "Versions" table.
/// </summary>
public class Status
{
    private static Status _Instance = null;

    public static Status Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new Status();
            }
            return _Instance;
        }
    }

    public string ResVersion
    {
        get { return XMLManager.Instance.VersionXmlClass.GetVersion(); }
    }
}
