/// <summary>
/// Bounds of the 4-row, 7-column soldier board, as first and last row and column index.
/// </summary>
public class FightSoldierLogic
{
    public const int ROW_FIRST = 0;
    public const int ROW_END = 3;
    public const int COL_FIRST = 0;
    public const int COL_END = 6;
}
