/// <summary>
/// Holds the rewards for one rank band. IsMatch is inclusive at both ends, so RankMin 4 and RankMax
/// 10 match ranks 4 through 10.
/// </summary>
public class InfiniteRankRewardData
{
    public string No;
    public string Name;
    public int RankMin;
    public int RankMax;
    public int Gold;
    public int Coin;
    public int InfiniteCoin;

    public bool IsMatch(int key)
    {
        bool ret = false;

        if (key >= this.RankMin && key <= this.RankMax)
        {
            ret = true;
        }
        return ret;
    }
}
