/*
 * Shapes for a mix formula: a numbered, named recipe and its list of typed items.
 */
using System.Collections.Generic;

public class MixFormulaData
{
    public string No;

    public string Name;

    public List<MixFormulaItemData> ItemList;
}

public class MixFormulaItemData
{
    public int Type;

    public string Value;

    public int LimitLevel;
}
