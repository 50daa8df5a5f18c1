/*
 * One reward entry: a list of DropItemInfoRe items preceded by its int count, followed by the
 * longs dropCoin and dropExp. The names match the fields of the same names in SendFightEndResp.
 */
using System.Collections.Generic;

/// <summary>
/// This is both a MessageBody with its own setSequnce and the element type that SweepResp names for
/// rewardList, so its list nests inside another list.
/// </summary>
public class SweepRewardRe : MessageBody
{
    private int dropItemListCount;
    private List<object> dropItemReList;
    private long dropCoin;
    private long dropExp;
    public SweepRewardRe()
    {
    }
    public override void setSequnce(ProtocolSequence ps)
    {
        ps.add("dropItemListCount", 0);
        ps.addObjectArray("dropItemReList", "DropItemInfoRe", "dropItemListCount");
        ps.add("dropCoin", 0);
        ps.add("dropExp", 0);
    }
    public int getDropItemListCount()
    {
        return this.dropItemListCount;
    }

    public void setDropItemListCount(int dropItemListCount)
    {
        this.dropItemListCount = dropItemListCount;
    }
    public List<object> getDropItemReList()
    {
        return this.dropItemReList;
    }

    public void setDropItemReList(List<object> list)
    {
        this.dropItemReList = list;
    }
    public long getDropCoin()
    {
        return this.dropCoin;
    }

    public void setDropCoin(long dropCoin)
    {
        this.dropCoin = dropCoin;
    }
    public long getDropExp()
    {
        return this.dropExp;
    }

    public void setDropExp(long dropExp)
    {
        this.dropExp = dropExp;
    }
}
