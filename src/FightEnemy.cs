/// <summary>
/// Enemy-side rules of the board: the tiles, as "rowOffset_colOffset" from an enemy bubble, that
/// the player may tap to aim at it (only its own tile).
/// </summary>
public class FightEnemy
{
    public static string[] mAllowClickTile = new string[] { "0_0" };
}
