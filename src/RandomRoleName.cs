/// <summary>
/// One RandomName row: its Type ("surname", "man", "woman") and the comma-separated names to pick from.
/// </summary>
public class RandomRoleName
{
    public string type;

    public string text;
}
