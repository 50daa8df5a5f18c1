/*
 * Plain data holder for a mix formula: a number, a name, a cost and two integer lists.
 */
using System.Collections.Generic;

public class EquipMixFormulaData
{
    public string No;
    public string Name;
    public int mCost;
    public List<int> mEquipNos;
    public List<int> mRequireNums;
}
