/*
 * Drives the ranking area. SwitchRankListTo shows either the SelfRankShow summary or this
 * top-ranking list, and RefreshData rebuilds the top list from the data service's last rank
 * response. Rows are cloned from a disabled template and tracked in mTopRankList so the next
 * rebuild can destroy them. Each row is also tied to the enclosing draggable panel so it scrolls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class RankListController : MonoBehaviour
{
    public SelfRankShow mSelfRankShow;
    public GameObject mChallengeItemPrefab;
    public UIGrid mTopGrid;
    ArrayList mSelfRankList;
    // Made here too: the screen hides this list before its first activation, so Awake may not have run yet.
    ArrayList mTopRankList = new ArrayList();

    RecordsUIController HOST;

    public UIPanel mTopPanel;
    Vector4[] mSelfClicpRange = new Vector4[] { 
        new Vector4( 5, -137, 570, 510 ),
        new Vector4( 5, -278, 570, 510 ),  
        new Vector4( 5, -420, 570, 510 )};
    Vector4 mTopClicpRange = new Vector4( 5, -180, 570, 510 );
    Vector3[] mSelfLocalPosition = new Vector3[] { 
        new Vector3( -5, 137, 0 ),
        new Vector3( -5, 278, 0 ),
        new Vector3( -5, 420, 0 ) };
    Vector3 mTopLocalPosition = new Vector3( -5, 137, 0 );

    void OnDestroy()
    {
        mChallengeItemPrefab = null;
        mTopGrid = null;
        HOST = null;
        mTopPanel = null;
    }

    void Awake()
    {
        mSelfRankList = new ArrayList();
        mTopRankList = new ArrayList();

        // Keeps the template itself out of view, so only its clones form the list.
        mChallengeItemPrefab.SetActive( false );
    }

    /// <summary>
    /// Only the TOP list is rebuilt here. The self view refreshes itself through
    /// SelfRankShow.RefreshData when it is switched to.
    /// </summary>
    public void RefreshData( RecordsUIController host )
    {
        HOST = host;
        UpdateRankList( mTopGrid, mTopGrid.transform, RecordsUIController.RankType.TOP );
    }

    /// <summary>
    /// The two views never show together. SELF hides this object and refreshes the summary. Any
    /// other value hides the summary, shows this list and restores the fixed clip range and panel
    /// offset.
    /// </summary>
    public void SwitchRankListTo( RecordsUIController.RankType type )
    {
        if ( type == RecordsUIController.RankType.SELF )
        {
            gameObject.SetActive( false );
            mSelfRankShow.gameObject.SetActive( true );
            mSelfRankShow.RefreshData();
        }
        else
        {
            mSelfRankShow.gameObject.SetActive( false );
            gameObject.SetActive( true );
            mTopPanel.clipRange = mTopClicpRange;
            mTopPanel.transform.localPosition = mTopLocalPosition;
            ResetPos();
        }
    }

    /// <summary>
    /// For TOP, rows from the previous build are destroyed before new ones are made, so repeated
    /// refreshes do not stack. Any other type builds nothing, because rankList stays empty.
    /// </summary>
    private void UpdateRankList( UIGrid grid, Transform listRoot, RecordsUIController.RankType type )
    {
        if ( type == RecordsUIController.RankType.TOP )
        {
            foreach ( SingleRankItem single in mTopRankList )
            {
                single.DestroyItem();
            }
            mTopRankList.Clear();
        }

        List<object> rankList = new List<object>();
        if ( type == RecordsUIController.RankType.TOP )
        {
            if ( InfiniteBattleDataService.Instance.mRankListResp.getTopRankListCount() > 0 )
            {
                rankList = InfiniteBattleDataService.Instance.mRankListResp.getTopRankList();
            }
        }

        // Each entry must be a RankRe, or the cast in the foreach throws.
        foreach ( RankRe re in rankList )
        {
            GameObject obj = Instantiate( mChallengeItemPrefab ) as GameObject;

            obj.transform.parent = listRoot;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;

            SingleRankItem singleRankController = obj.GetComponent<SingleRankItem>();
            singleRankController.UpdateData( re );

            if ( type == RecordsUIController.RankType.TOP )
            {
                mTopRankList.Add( singleRankController );
            }
        }

        // Each row gets the scroll view found on the grid's parent, so dragging a row scrolls the
        // list.
        if ( type == RecordsUIController.RankType.TOP )
        {
            UIDraggablePanel scrollView = grid.transform.parent.GetComponent<UIDraggablePanel>();
            foreach ( SingleRankItem singleItem in mTopRankList )
            {
                singleItem.GetComponent<UIDragPanelContents>().draggablePanel = scrollView;
            }
        }
        grid.repositionNow = true;
    }


    private void ResetPos()
    {
        Transform root;
        UIPanel vp;
    }
}
