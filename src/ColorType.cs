/// <summary>
/// Colour of a board soldier (SoldierItemModel._ballColor). Empty (0) marks a cell with no
/// colour, which the board skips; the other colours are the soldier types.
/// </summary>
public enum ColorType
{
    Empty = 0
}
