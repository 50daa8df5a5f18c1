/// <summary>
/// TaijiTools under its other name: the same static helpers (the fight and guide code uses this name).
/// </summary>
public class BramedexTools : TaijiTools
{
}
