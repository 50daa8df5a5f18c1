/*
 * Shows one purchasable item row. UpdateData takes a server item record, looks up the configured
 * icon and description by item number, and fills in the price, count dot and cost-type sprite
 * before activating the row. A click on the child named ButtonHaoyou sends a buy request for the
 * stored record's number, so UpdateData must run before any click.
 */
using UnityEngine;

public class RMBItem : UIController {

    public UILabel mPrice;
    public UISprite mCostType;
    public UISprite mIcon;
    public UILabel mDesc;
    public NoticeDot NDot;
    public GameObject mActivity9;

    public bool mHasInited = false;

    private InfiniteItemInfoRe IIIR;

    /// <summary>
    /// Lets outside code toggle the activity marker. Once mActivity9 has been cleared, as
    /// UpdateData does for item number 1, this does nothing.
    /// </summary>
    public void OnActivity9Update( bool v )
    {
        if ( mActivity9 != null )
        {
            if ( v )
            {
                mActivity9.SetActive( true );
            }
            else
            {
                mActivity9.SetActive( false );
            }
        }
    }

    void OnDestroy()
    {
        mPrice = null;
        mCostType.atlas = null;
        mCostType = null;
        mIcon.atlas = null;
        mIcon = null;
        mDesc = null;
        NDot = null;
        mActivity9 = null;
    }

    /// <summary>
    /// The marker first follows the global DataServiceUpdate.mActivity9 flag, and InitUI runs only
    /// on the first call. When no configuration entry matches the item number, the icon and
    /// description keep what the previous call set, while the count, price and cost sprite are
    /// still updated.
    /// </summary>
    public void UpdateData( InfiniteItemInfoRe rankRe )
    {
        if ( mActivity9 != null )
        {
            if ( DataServiceUpdate.mActivity9 )
            {
                mActivity9.SetActive( true );
            }
            else
            {
                mActivity9.SetActive( false );
            }
        }
        if ( !mHasInited )
        {
            InitUI();
        }
        IIIR = rankRe;
        InfiniteItemData InfiniteItemData = null;
        XMLManager.Instance.InfiniteItemClass.MyDict.TryGetValue( IIIR.getNo().ToString(), out InfiniteItemData );
        if ( InfiniteItemData != null )
        {
            mIcon.spriteName = InfiniteItemData.Icon;
            mIcon.MakePixelPerfect();
        }
        NDot.SetDot( IIIR.getNum() );
        if ( InfiniteItemData != null )
        {
            mDesc.text = "[452916]" + string.Format( LocalizationManager.Instance.GetLocText( InfiniteItemData.Detail ), InfiniteItemData.Reverse.ToString() );
        }

        mPrice.text = IIIR.getPrice().ToString();
        if ( InfiniteItemData != null && InfiniteItemData.No.Equals( "1" ) )
        {
            // Dropping the reference leaves the marker as it is now, and later OnActivity9Update
            // and UpdateData calls skip it.
            mActivity9 = null;
        }
        // Cost type 1 picks the jinbi2 sprite, and every other value falls to baoshi2.
        if ( IIIR.getCostType() == 1 )
        {
            mCostType.spriteName = "jinbi2";
            mCostType.MakePixelPerfect();
        }
        else
        {
            mCostType.spriteName = "baoshi2";
            mCostType.MakePixelPerfect();
        }
        Show();
    }

    public void DestroyItem()
    {
        Destroy( gameObject );
    }

    private void Show()
    {
        gameObject.SetActive( true );
    }

    private void InitUI()
    {
        InitEvent();

        mHasInited = true;
    }

    protected override void ClickEvent( GameObject sender )
    {
        base.ClickEvent( sender );
        if ( sender.name.Equals( "ButtonHaoyou" ) )
        {
            InfiniteBattleManager.Instance.RequireBuyRMBItem( IIIR.getNo() );
        }
    }
}
