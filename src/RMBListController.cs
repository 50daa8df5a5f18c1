/*
 * Rebuilds the item shop list. RefreshData stores the host and creates one RMBItem per entry of
 * the data service's current item response under the grid. Show activates the panel with a fixed
 * clip range and offset. The prefab is a disabled template that is cloned once per entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class RMBListController : MonoBehaviour
{
    public GameObject mChallengeItemPrefab;
    public UIGrid mSelfGrid;

    public UIPanel mSelfPanel;

    RecordsUIController HOST;
    Vector4 mSelfClicpRange = new Vector4( 2.5f, -137, 570, 420 );
    Vector3 mSelfLocalPosition = new Vector3( -2.5f, 137, 0 );

    ArrayList mSelfRankList = new ArrayList();

    void OnDestroy()
    {
        mChallengeItemPrefab = null;
        mSelfGrid = null;
        mSelfPanel = null;
        HOST = null;
    }

    /// <summary>
    /// Disabling the template keeps it hidden. Clones are made inactive, and each RMBItem activates
    /// itself at the end of UpdateData.
    /// </summary>
    void Awake()
    {
        mSelfRankList = new ArrayList();

        mChallengeItemPrefab.SetActive( false );
    }

    public void RefreshData( RecordsUIController host )
    {
        HOST = host;
        UpdateRankList( mSelfGrid, mSelfGrid.transform );
    }



    public void Show()
    {
        gameObject.SetActive( true );

        mSelfPanel.clipRange = mSelfClicpRange;
        mSelfPanel.transform.localPosition = mSelfLocalPosition;
        
    }

    private void UpdateRankList( UIGrid grid, Transform listRoot )
    {
        // Old rows are handed to TaijiTools.ClearAllChildBut with the name XXOO and Destroy. The
        // tracking list is then emptied so it holds only the new rows.
        TaijiTools.ClearAllChildBut( listRoot, "XXOO", Destroy );
        mSelfRankList.Clear();

        List<object> ItemList = new List<object>();
        if ( InfiniteBattleDataService.Instance.mRMBListResp.getInfiniteItemListCount() > 0 )
        {
            ItemList = InfiniteBattleDataService.Instance.mRMBListResp.getInfiniteItemList();
        }

        // With a count of zero ItemList stays empty and no rows are built. Each entry is cast to
        // InfiniteItemInfoRe, and the rows are named Item_0, Item_1 and so on.
        for ( int i = 0; i < ItemList.Count; i++ )
        {
            InfiniteItemInfoRe itemInfo = (InfiniteItemInfoRe)ItemList[i];
            GameObject obj = Instantiate( mChallengeItemPrefab ) as GameObject;

            obj.transform.parent = listRoot;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            obj.name = new System.Text.StringBuilder().Append( "Item_" ).Append( i ).ToString();

            RMBItem singleRankController = obj.GetComponent<RMBItem>();
            singleRankController.UpdateData( itemInfo );

            mSelfRankList.Add( singleRankController );
        }
        // Asks the NGUI grid to lay out the new children on its next update.
        grid.repositionNow = true;
    }
}
