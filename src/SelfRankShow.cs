/*
 * Fills the own-rank summary from the data service's last rank response. Slot 0 shows the reward
 * for the player's own rank, and slots 1 to 5 show those for ranks 1 to 5. No request is sent to
 * the server.
 */
using UnityEngine;

public class SelfRankShow : MonoBehaviour
{
    public RewardValuesShow[] mValuesShow;
    public UILabel mRankLabel;
    /// <summary>
    /// The text after the colon is a format specifier, which string.Format ignores for a string
    /// argument, so only rankStr is inserted.
    /// </summary>
    string mRankString = "我的排名：{0:排名数据}";

    void OnDestroy()
    {
        mValuesShow = null;
    }

    public void RefreshData()
    {
        RefreshSelfData();
        RefreshTop5Data();
    }

    private void RefreshSelfData()
    {
        string rankStr = string.Empty;
        if ( InfiniteBattleDataService.Instance.mRankListResp != null )
        {
            int rank = InfiniteBattleDataService.Instance.mRankListResp.getRank();
            TryFillValuesShowAtIndex( 0, rank );
            // Rank 0, like a missing response, shows the fixed no-rank text instead of a number.
            if ( rank == 0 )
            {
                rankStr = "无";
            }
            else
            {
                rankStr = rank.ToString();
            }
        }
        else
        {
            rankStr = "无";
        }
        TaijiTools.SetLabelText( mRankLabel, string.Format( mRankString, rankStr ));
    }

    private void RefreshTop5Data()
    {
        if ( InfiniteBattleDataService.Instance.mRankListResp != null )
        {
            TryFillValuesShowAtIndex( 1, 1 );
            TryFillValuesShowAtIndex( 2, 2 );
            TryFillValuesShowAtIndex( 3, 3 );
            TryFillValuesShowAtIndex( 4, 4 );
            TryFillValuesShowAtIndex( 5, 5 );
        }
    }

    /// <summary>
    /// A missing reward entry is replaced by a default-constructed one, so the row is still filled.
    /// Slots past the array end are skipped. Each filled row needs three value widgets, for Coin,
    /// Gold and InfiniteCoin in that order.
    /// </summary>
    private void TryFillValuesShowAtIndex( int index, int rank )
    {
        InfiniteRankRewardData rewardData = XMLManager.Instance.InfiniteRankRewardXmlClass.TryGetRewardData( rank );
        if ( rewardData == null )
        {
            rewardData = new InfiniteRankRewardData();
        }
        if ( index < mValuesShow.Length )
        {
            RewardValuesShow valuesShow = mValuesShow[index];
            if ( valuesShow != null )
            {
                valuesShow.mValues[0].SetValue( 0, rewardData.Coin );
                valuesShow.mValues[1].SetValue( 1, rewardData.Gold );
                valuesShow.mValues[2].SetValue( 2, rewardData.InfiniteCoin );
            }
        }
    }
}
