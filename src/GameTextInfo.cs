/// <summary>
/// One Text table string: its Name key and the Text shown.
/// </summary>
public class GameTextInfo
{
    public string name;

    public string text;
}
