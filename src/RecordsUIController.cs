/*
 * Runs the infinite battle records screen, which has three tabs: item shop, own rank and top
 * ranks. Enabling the screen requests both lists from InfiniteBattleManager and resets it to the
 * own-rank tab. The data service then answers through ServerRankListResp and ServerRMBListResp,
 * delegates added in Awake and removed in OnDestroy. Clicks arrive in NotifyOnClick, which raises
 * an input block for a moment and then either switches tabs with RotateTo or starts a battle after
 * checking remaining attempts and gold. The end-time label can cycle between the remaining time
 * and an activity notice on a four-second timer.
 */
using UnityEngine;
using System.Collections.Generic;


public class RecordsUIController : UIC
{

    public UIC_0_Common mUICCommon;

    public GameObject UIROOT, RANKROOT, RMBROOT, mBlockingObj;

    /// <summary>
    /// True while the blocking overlay is up. RequireData skips new requests during this time.
    /// </summary>
    public bool mBlocked = false;

    /// <summary>
    /// The order matches TabsBg: index 0 is RMB, 1 is SELF and 2 is TOP.
    /// </summary>
    public enum Tabs
    {
        RMB,
        SELF,
        TOP,
    }

    public enum RankType
    {
        SELF,
        TOP,
    }

    public RankType mRankType;

    public RankListController RLC;
    public RMBListController RMBLC;
    public HeroFormation HeroFormationUI;

    public UILabel EndDaysLabel;

    public UISprite MysteryBlessIcon;
    public UILabel MysteryBlessDesc;
    public GameObject MysterBlessRoot;
    public UILabel MyForceCost;
    public UISprite[] TabsBg;
    /// <summary>
    /// Index 1 marks the selected tab background, and index 0 is used for every other tab.
    /// </summary>
    public string[] TabsSPN = new string[]{ "button_up","button_over" };

    public bool mHasInited = false;

    public GameObject EnterBtn, RMBBtn;
    public Tabs mCurTab = Tabs.SELF;

    public GameObject BuyTimesRoot, FreeTimesRoot;
    public UILabel LeftTimes_Buy, LeftTimes_Free, Cost_Buy;

    public ShopRootViewController mShopRootController;
    public MysteriousShopViewController mShopViewController;

    public GameObject mBar;

    public UILabel m_CoinLabel, m_LongLabel; //金币、龙鳞

    /// <summary>
    /// Seconds until the UnBlock scheduled by Block clears the overlay on its own.
    /// </summary>
    private float mBlockingTime = 1f;
    /// <summary>
    /// Rank timestamp last taken from the data service. Before the first response it is -1, so any
    /// non-negative service value counts as newer in RequireData.
    /// </summary>
    public int mLastRankTime = -1;

    public Transform mBg;

    private bool IsFront = true;

    void OnDestroy()
    {
        // Removing the handlers here pairs with Awake, so the data service stops calling into a
        // destroyed screen.
        InfiniteBattleDataService.Instance.mRankListRespDelegate -= ServerRankListResp;
        InfiniteBattleDataService.Instance.mRMBListRespDelegate -= ServerRMBListResp;
        UIROOT = null;
        RANKROOT = null;
        mUICCommon = null;
        RMBROOT = null;
        mBlockingObj = null;
        RLC = null;
        RMBLC = null;
        MysteryBlessIcon = null;
        MysteryBlessDesc = null;
        MysterBlessRoot = null;
        MyForceCost = null;
        EndDaysLabel = null;
        EnterBtn = null;
        RMBBtn = null;
        BuyTimesRoot = null;
        FreeTimesRoot = null;
        LeftTimes_Buy = null;
        LeftTimes_Free = null;
        Cost_Buy = null;
        mBar = null;
        m_CoinLabel = null;
        m_LongLabel = null;
        mBg = null;
        for ( int i = 0; i < TabsBg.Length; i++ )
        {
            TabsBg[i] = null;
        }
        if ( ActivityStr != null )
        {
            ActivityStr.Clear();
            ActivityStr = null;
        }
    }

    void Awake()
    {
        InfiniteBattleDataService.Instance.mRankListRespDelegate += ServerRankListResp;
        InfiniteBattleDataService.Instance.mRMBListRespDelegate += ServerRMBListResp;
    }

    /// <summary>
    /// With v true, the notice is added only while the list holds just the remaining-time entry, so
    /// repeated calls add no duplicate and start no second timer. With v false, the rotation stops
    /// and the label returns to entry 0.
    /// </summary>
    public void OnActivity7Update( bool v )
    {
        if ( v )
        {
            if ( ActivityStr.Count == 1 )
            {
                ActivityStr.Add( "每日累计挑战5次，可获得20000金币，通过邮件发送。" );
                k = 0;
                InvokeRepeating( "ChangeLabel", 4, 4 );
            }
        }
        else
        {
            CancelInvoke();
            if ( ActivityStr != null && ActivityStr.Count > 0 && EndDaysLabel != null )
            {
                EndDaysLabel.text = new System.Text.StringBuilder().Append( "[452916]" ).Append( ActivityStr[0] ).ToString();
            }
        }
    }

    /// <summary>
    /// Every activation requests both lists again and forces the own-rank tab, whatever tab was
    /// open before. Because mCurTab is already SELF after this, the simulated M-RankBtn click in
    /// ServerRankListResp returns early inside RotateTo.
    /// </summary>
    void OnEnable()
    {
        InfiniteBattleManager.Instance.RequireRankList();
        InfiniteBattleManager.Instance.RequireRMBList();

        // Swaps the currency bar to the second label while the screen is open. Exit and OnExit
        // swap it back.
        if ( m_CoinLabel != null && m_LongLabel != null )
        {
            m_CoinLabel.transform.parent.gameObject.SetActive( false );
            m_LongLabel.transform.parent.gameObject.SetActive( true );
        }
        //初始化界面状态
        RANKROOT.SetActive( true );
        RMBROOT.SetActive( false );
        mBar.SetActive( true );
        IsFront = true;
        mRankType = RankType.SELF;
        RLC.SwitchRankListTo( mRankType );
        mCurTab = Tabs.SELF;
        if ( mCurTab == Tabs.RMB )
        {
            EnterBtn.SetActive( true );
            RMBBtn.SetActive( false );
        }
        else
        {
            EnterBtn.SetActive( false );
            RMBBtn.SetActive( true );
        }

        // The force cost is read as text from the InfiniteBattleForceCostValue setting and placed
        // into the localized cost line.
        string AttackCostValue = XMLManager.Instance.SettingsXmlClass.SettingsDict[new System.Text.StringBuilder().Append( "" ).Append( "InfiniteBattleForceCostValue" )
            .ToString()].Value;
        MyForceCost.text = new System.Text.StringBuilder().Append( "[452916]" ).Append( 
            string.Format( LocalizationManager.Instance.GetLocText( "4-54-9" ), AttackCostValue ) ).ToString();
        MysterBlessRoot.SetActive( false );

        //new guide
        if ( UserGuide.Instance.MAINCITY != null )
        {
            UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInInfinite( );
        }

        LeftTimesCheck();
        //new guide
        if ( UserGuide.Instance != null && UserGuide.Instance.MAINCITY != null )
        {
            if ( !UserGuide.Instance.NeedShowOut( UserGuide.STEP.SSS_GuideEnd ) )
            {
                UserGuide.Instance.MAINCITY.CheckAndShowWhileEnterInfiniteUI();
            }
        }
    }

    void ServerRankListResp( RankListResp resp )
    {
        // Unity overloads equality for destroyed objects, so a response that arrives after the
        // screen was destroyed is ignored.
        if ( this != null )
        {
            FillData();
            // A throwaway object named M-RankBtn runs the same path as clicking the own-rank tab,
            // which also highlights that tab's background, and is then destroyed. UnBlock then
            // lifts the overlay that NotifyOnClick raised.
            GameObject GO = new GameObject();
            GO.name = "M-RankBtn";
            NotifyOnClick( GO );
            Object.Destroy( GO );
            UnBlock();

            mLastRankTime = InfiniteBattleDataService.Instance.mLastRankTime;

            // The rank list and remaining-time text update only when the result is 1. For any
            // other result the tab is still reset, but the label keeps its old text.
            if ( resp.getResult() == 1 )
            {
                RLC.RefreshData( this );
                string restTime = string.Empty;
                long mils = resp.getRemainTime();
                // mils / 1000 / 60 is long division, so partial minutes are dropped before the
                // float step. Example: 90,000,000 ms gives 1500 minutes and 25 hours, so hours/24
                // is about 1.04 and the days text shows 2. 5,400,000 ms gives 1.5 hours, and the
                // hours text shows 2.
                float hours = mils / 1000 / 60 / 60f;
                // Under one hour uses a fixed text with no number. Otherwise the floor plus one is
                // shown, so exactly 48 hours shows 3 days.
                if ( hours < 1 )
                {
                    restTime = LocalizationManager.Instance.GetLocText( "4-51-3" );
                }
                else if ( ( hours / 24 ) < 1 )
                {
                    restTime = string.Format( LocalizationManager.Instance.GetLocText( "4-51-2" ), ( Mathf.FloorToInt( hours ) + 1 ).ToString() );
                }
                else
                {
                    restTime = string.Format( LocalizationManager.Instance.GetLocText( "4-51-1" ), ( Mathf.FloorToInt( hours / 24 ) + 1 ).ToString() );
                }
                EndDaysLabel.text = new System.Text.StringBuilder().Append( "[452916]" ).Append( restTime ).ToString();

                // ActivityStr is rebuilt so that entry 0 is the newest remaining-time text before
                // Activity7Handle may add the notice.
                ActivityStr.Clear();
                ActivityStr.Add( restTime );
                Activity7Handle();
            }
        }
    }
    /// <summary>
    /// When the activity flag is on, adds the notice and starts the rotation: first after four
    /// seconds, then every four seconds. Otherwise stops the rotation and shows entry 0.
    /// </summary>
    void Activity7Handle()
    {
        if ( DataServiceUpdate.mActivity7 )
        {
            ActivityStr.Add( "每日累计挑战5次，可获得20000金币，通过邮件发送。" );
            k = 0;
            InvokeRepeating( "ChangeLabel", 4, 4 );
        }
        else
        {
            CancelInvoke();
            if ( ActivityStr != null )
            {
                EndDaysLabel.text = new System.Text.StringBuilder().Append( "[452916]" ).Append( ActivityStr[0] ).ToString();
            }
        }

    }
    /// <summary>
    /// Entry 0 holds the remaining time, and entry 1 holds the activity notice when there is one.
    /// </summary>
    List<string> ActivityStr = new List<string>();
    /// <summary>
    /// Rotation counter, reset to 0 each time the rotation starts.
    /// </summary>
    int k;
    /// <summary>
    /// Called by InvokeRepeating. k modulo the entry count picks the text. With two entries, k=1
    /// shows the notice and k=2 the remaining time, so the two alternate every four seconds.
    /// </summary>
    void ChangeLabel()
    {
        k++;
        int l = k % ActivityStr.Count;
        if ( EndDaysLabel.text != null )
        {
            EndDaysLabel.text = new System.Text.StringBuilder().Append( "[452916]" ).Append( ActivityStr[l] ).ToString();
        }

    }
    /// <summary>
    /// On result 1 the shop list is rebuilt. A mystery number of 0 hides the blessing area. A
    /// non-zero number with no matching configuration leaves the area as it was, which after
    /// OnEnable is hidden.
    /// </summary>
    void ServerRMBListResp( QueryInfiniteItemResp resp )
    {
        if ( this != null )
        {
            if ( resp.getResult() == 1 )
            {
                RMBLC.RefreshData( this );

                int no = resp.getMysteryNo();

                if ( no == 0 )
                {
                    MysterBlessRoot.SetActive( false );
                }
                else
                {
                    MesteryBlessData mesteryBlessItemData = null;
                    XMLManager.Instance.MesteryBlessClass.MyDict.TryGetValue( no.ToString(), out mesteryBlessItemData );
                    if ( mesteryBlessItemData != null )
                    {
                        MysteryBlessDesc.text = new System.Text.StringBuilder().Append( "[452916]" ).Append( string
                            .Format( LocalizationManager.Instance.GetLocText( mesteryBlessItemData.Name ), mesteryBlessItemData.Reverse.ToString() ) )
                            .ToString();
                        MysteryBlessIcon.spriteName = mesteryBlessItemData.Icon;
                        MysteryBlessIcon.MakePixelPerfect();
                        MysteryBlessDesc.gameObject.SetActive( true );
                        MysteryBlessIcon.gameObject.SetActive( true );

                        MysterBlessRoot.SetActive( true );
                    }
                }
            }
        }
    }


    private void FillData()
    {
        UIROOT.SetActive( true );
    }

    /// <summary>
    /// Block runs before any branch, so every click raises the overlay for mBlockingTime seconds.
    /// Names are matched with Contains, so a sender whose name includes a key takes the first
    /// branch that matches.
    /// </summary>
    public override void NotifyOnClick( GameObject sender )
    {
        base.NotifyOnClick( sender );
        Block();
        if ( sender.name.Contains( "ToRMBBtn" ) )
        {
            TryStartBattle();
        }
        else if ( sender.name.Contains( "L-RMBBtn" ) )
        {
            RotateTo( Tabs.RMB );
            // Highlights the RMB tab background and resets the other two, following the index
            // order of Tabs.
            TabsBg[0].spriteName = TabsSPN[1];
            TabsBg[1].spriteName = TabsSPN[0];
            TabsBg[2].spriteName = TabsSPN[0];
        }
        else if ( sender.name.Contains( "M-RankBtn" ) )
        {
            RotateTo( Tabs.SELF );
            // Switches RankListController to the summary view, which reads the last cached rank
            // response and sends no request.
            RequireSelfRank();
            TabsBg[0].spriteName = TabsSPN[0];
            TabsBg[1].spriteName = TabsSPN[1];
            TabsBg[2].spriteName = TabsSPN[0];
        }
        else if ( sender.name.Contains( "R-Top3Btn" ) )
        {
            RotateTo( Tabs.TOP );
            RequireTopRank();
            TabsBg[0].spriteName = TabsSPN[0];
            TabsBg[1].spriteName = TabsSPN[0];
            TabsBg[2].spriteName = TabsSPN[1];
        }
        else if ( sender.name.Contains( "BackBtn" ) )
        {
            // The back button and the background mask both close the screen and end the current
            // guide step.
            Exit();
            //new guide
            if ( UserGuide.Instance.MAINCITY != null )
            {
                UserGuide.Instance.MAINCITY.ExitCurGuide();
            }
        }
        else if ( sender.name.Contains( "BgMarsk" ) )
        {
            Exit();
            //new guide
            if ( UserGuide.Instance.MAINCITY != null )
            {
                UserGuide.Instance.MAINCITY.ExitCurGuide();
            }
        }
        else if ( sender.name.Contains( "EnterBtn" ) )
        {
            TryStartBattle();
        }
    }

    /// <summary>
    /// The checks run in order. No attempts left shows one prompt, and gold below the cost shows
    /// another. A zero cost starts at once, while a positive cost asks for confirmation first, with
    /// DoStartBattle as the OK action. Example: 3 attempts, cost 50 and gold 40 stop at the gold
    /// prompt.
    /// </summary>
    void TryStartBattle()
    {
        int lastTimeNum = RoleDataService.Instance.M_RoleData.m_InfiniteBattleLeftTimes;
        int costGolds = RoleDataService.Instance.M_RoleData.m_InfiniteBattleCostGolds;

        if ( lastTimeNum <= 0 )
        {
            PromptManager.Instance.ShowText( LocalizationManager.Instance.GetLocText( "4-63-13" ) );
        }
        else
        {
            if ( costGolds > RoleDataService.Instance.M_RoleData.m_Gold )
            {
                PromptManager.Instance.ShowText( LocalizationManager.Instance.GetLocText( "4-63-12" ) );
            }
            else
            {
                if ( costGolds == 0 )
                {
                    DoStartBattle();
                }
                else
                {
                    AlertViewManager.Instance.ShowAlertView( LocalizationManager.Instance.GetLocText( "4-26-1" ),
                        string.Format( LocalizationManager.Instance.GetLocText( "4-63-11" ), RoleDataService.Instance.M_RoleData.m_InfiniteBattleCostGolds.ToString() ),
                        isCancelable: true, onClickOk: DoStartBattle, isClickOkDisappear: true, onClickCancel: null , autoClickTime:-1);
                }
            }
        }
    }

    void DoStartBattle()
    {
        FightProxy.Instance.Send( 0, 0, 2 );
        //new guide
        if ( UserGuide.Instance.MAINCITY != null )
        {
            UserGuide.Instance.MAINCITY.ExitCurGuide();
        }
    }


    void Reset()
    {

    }

    /// <summary>
    /// CancelInvoke stops both the label rotation and any pending scheduled UnBlock. The currency
    /// bar is swapped back as in OnExit, but unlike OnExit this also deactivates the screen and
    /// UIROOT.
    /// </summary>
    public void Exit()
    {
        CancelInvoke();
        Parent.CurrUIC = null;
        if ( m_CoinLabel != null )
        {
            m_CoinLabel.transform.parent.gameObject.SetActive( true );
        }

        if ( m_LongLabel != null )
        {
            m_LongLabel.transform.parent.gameObject.SetActive( false );
        }

        if ( mShopRootController != null )
        {
            mShopRootController.gameObject.SetActive( false );
        }
        gameObject.SetActive( false );
        UIROOT.SetActive( false );
        Reset();
    }

    /// <summary>
    /// Restores the currency bar and hides the shop, but does not deactivate this screen or cancel
    /// its timers.
    /// </summary>
    protected override void OnExit()
    {
        if ( m_CoinLabel != null )
        {
            m_CoinLabel.transform.parent.gameObject.SetActive( true );
        }

        if ( m_LongLabel != null )
        {
            m_LongLabel.transform.parent.gameObject.SetActive( false );
        }

        if ( mShopRootController != null )
        {
            mShopRootController.gameObject.SetActive( false );
        }
    }


    /// <summary>
    /// Returns at once when the tab is already current, leaving the overlay up until the scheduled
    /// UnBlock or a caller's UnBlock. SELF and TOP share the same roots. The RMB tab hides the rank
    /// area and its summary, then shows the shop with mShopType 0 before calling ShowCurrentView.
    /// </summary>
    private void RotateTo( Tabs tab )
    {
        if ( mCurTab == tab )
            return;

        mCurTab = tab;
        if ( mCurTab == Tabs.RMB )
        {
            EnterBtn.SetActive( true );
            RMBBtn.SetActive( false );
        }
        else
        {
            EnterBtn.SetActive( false );
            RMBBtn.SetActive( true );
        }

        RANKROOT.SetActive( false );
        RMBROOT.SetActive( false );
        if ( mCurTab == Tabs.SELF )
        {

            RANKROOT.SetActive( true );
            RMBROOT.SetActive( false );
            mShopRootController.gameObject.SetActive( false );
            mBar.SetActive( true );
        }
        else if ( mCurTab == Tabs.TOP )
        {

            RANKROOT.SetActive( true );
            RMBROOT.SetActive( false );
            mShopRootController.gameObject.SetActive( false );
            mBar.SetActive( true );
        }
        else
        {
            RANKROOT.SetActive( false );
            RLC.mSelfRankShow.gameObject.SetActive( false );
            mShopRootController.gameObject.SetActive( true );
            mShopViewController.mShopType = 0;
            mShopRootController.ShowCurrentView();

            mBar.SetActive( false );
        }
        UnBlock();
    }

    /// <summary>
    /// Shows the overlay and schedules UnBlock after mBlockingTime seconds, so the block lifts even
    /// if no response arrives.
    /// </summary>
    private void Block()
    {
        mBlocked = true;
        mBlockingObj.SetActive( true );
        Invoke( "UnBlock", mBlockingTime );
    }

    void UnBlock()
    {
        mBlockingObj.SetActive( false );
        mBlocked = false;
    }

    /// <summary>
    /// Requests the rank list only when the service has a newer rank time than the one last stored
    /// and no block is active. The request itself raises the block.
    /// </summary>
    void RequireData()
    {
        if ( mLastRankTime < InfiniteBattleDataService.Instance.mLastRankTime && !mBlocked )
        {
            Block();
            InfiniteBattleManager.Instance.RequireRankList();
        }
    }

    private void RequireSelfRank()
    {
        mRankType = RankType.SELF;
        RLC.SwitchRankListTo( mRankType );
    }
    private void RequireTopRank()
    {
        mRankType = RankType.TOP;
        RLC.SwitchRankListTo( mRankType );
    }

    /// <summary>
    /// There are three layouts. No attempts shows the free panel with 0. Attempts with a zero or
    /// negative cost show the free panel with the count. Attempts with a positive cost show the buy
    /// panel with count and cost, and widen mBg from 215 to 295. Each branch hides the other panel
    /// only when the panel it shows exists.
    /// </summary>
    private void LeftTimesCheck()
    {
        int LeftTimesNum = RoleDataService.Instance.M_RoleData.m_InfiniteBattleLeftTimes;
        int UnitCost = RoleDataService.Instance.M_RoleData.m_InfiniteBattleCostGolds;

        mBg.localScale = new Vector3( 215, 75, 1 );

        if ( LeftTimesNum <= 0 )
        {
            if ( FreeTimesRoot != null )
            {
                if ( LeftTimes_Free != null )
                    LeftTimes_Free.text = BuildLeftTimesString( 0 );
                FreeTimesRoot.SetActive( true );

                if ( BuyTimesRoot != null )
                {
                    BuyTimesRoot.SetActive( false );
                }
            }
        }
        else
        {
            if ( UnitCost <= 0 )
            {
                if ( FreeTimesRoot != null )
                {
                    if ( LeftTimes_Free != null )
                        LeftTimes_Free.text = BuildLeftTimesString( LeftTimesNum );
                    FreeTimesRoot.SetActive( true );


                    if ( BuyTimesRoot != null )
                    {
                        BuyTimesRoot.SetActive( false );
                    }
                }
            }
            else
            {
                if ( BuyTimesRoot != null )
                {
                    if ( LeftTimes_Buy != null )
                        LeftTimes_Buy.text = BuildLeftTimesString( LeftTimesNum );
                    if ( Cost_Buy != null )
                        Cost_Buy.text = UnitCost.ToString();
                    BuyTimesRoot.SetActive( true );
                    if ( FreeTimesRoot != null )
                    {
                        FreeTimesRoot.SetActive( false );
                    }
                }
                mBg.localScale = new Vector3( 295, 75, 1 );
            }
        }
    }

    /// <summary>
    /// Wraps the number in the TaijiTools red colour tags, then places it into the localized
    /// 4-63-10 text.
    /// </summary>
    private string BuildLeftTimesString( int num )
    {
        string result = string.Empty;
        result = TaijiTools.ColorRed + num.ToString() + TaijiTools.ColorEnd;
        result = string.Format( LocalizationManager.Instance.GetLocText( "4-63-10" ), result );
        return result;
    }
}
