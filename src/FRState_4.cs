/*
 * Shows every result at its final value at once, reveals S_WEEK and S_HISTORY according to the
 * response's top flags, and after 30 ticks moves to FRState_5. Because CheckFrontValue rewrites
 * all values, a click can enter this state straight from FRState_1, FRState_2 or FRState_3 and it
 * still shows complete results. When neither top flag is set it does not stay, but passes on to
 * FRState_6 during Enter.
 */
using UnityEngine;
 
public class FRState_4 : FSMState
{

    public GameObject S_WEEK;          
    public GameObject S_HISTORY;        

    public UISprite B_HISTORY;    
    public UILabel L_HISTORY_BUFFER;


    //New value
    public UILabel L_WEEK;
    public UILabel L_HISTORY;
    public UILabel L_COIN;
    public UILabel L_GOLD;
    public UISprite BLESSGOLD;

    //Previously design value
    public SpriteNums SN;
    public UISprite BlessSprite;

    public UILabel MKRefCount;
    public UILabel BKRefCount;

    public UISprite UP_WEEK;
    public UISprite UP_HISTORY;


    private FinalRewards GetHost()
    {
        return HOST as FinalRewards;
    }

    public override void Enter()
    {
        base.Enter();
        CheckFrontValue();
        //-------------------
        if (GetHost().RESP.getCurrTopFlag() == 1)
        {
            S_WEEK.gameObject.SetActive(true);
        }
        else
        {
            S_WEEK.gameObject.SetActive(false);
        }
        
        // B_HISTORY and L_HISTORY_BUFFER are hidden on both branches; only S_HISTORY depends on
        // the past-top flag.
        if(GetHost().RESP.getPastTopFlag() == 1)
        {
            S_HISTORY.gameObject.SetActive(true);
            B_HISTORY.gameObject.SetActive(false);
            L_HISTORY_BUFFER.gameObject.SetActive(false);
        }
        else
        {
            S_HISTORY.gameObject.SetActive(false);
            B_HISTORY.gameObject.SetActive(false);
            L_HISTORY_BUFFER.gameObject.SetActive(false);
        }
        
        // 30 ticks is about 0.6 s at the host's 0.02 s period.
        FCOUNT = 30;

        // Must stay the last step of Enter: the nested switch exits this state and enters
        // FRState_6 before Enter returns, so anything placed after it would act on a state that is
        // no longer current.
        HandleJumpCase();
    }

    

    public override void Excute()
    {
        base.Excute();
        FCOUNT--;
        if (FCOUNT <= 0)
        {
            HOST.SwitchStateTo(typeof(FRState_5));
        }
    }

    public override void Exit()
    {
        base.Exit();
    }

    private void HandleJumpCase()
    {
        // Same condition as FRState_3's exit test, so the click path ends in FRState_6 in the same
        // cases as the timed path.
        if(GetHost().RESP.getCurrTopFlag() != 1 && GetHost().RESP.getPastTopFlag() != 1)
        {
            GetHost().SwitchStateTo(typeof(FRState_6));
        }
    }

    private void CheckFrontValue()
    {
        //Passive Tree
        //------------------------------------------------------
        L_WEEK.text = GetHost().RESP.getCurrRank().ToString() + "->" + GetHost().RESP.getCurrMaxRank().ToString();
        L_WEEK.gameObject.SetActive(true);
        L_HISTORY.text = GetHost().RESP.getPastRank().ToString() + "->" + GetHost().RESP.getPastMaxRank().ToString();
        L_HISTORY.gameObject.SetActive(true);

        long coin = GetHost().RESP.getDropInfiniteCoin();
        long gold = GetHost().RESP.getDropGold();
        // Halving under the past-top flag matches FRState_3 and is the starting point that
        // FRState_5 rolls up from.
        if (GetHost().RESP.getPastTopFlag() == 1)
        {
            coin = coin / 2;
            gold = gold / 2;
        }
        L_COIN.text = coin.ToString();
        L_COIN.gameObject.SetActive(true);
        L_GOLD.text = gold.ToString();
        L_GOLD.gameObject.SetActive(true);


        //Previously design
        //------------------------------------------------------
        //SCORE
        SN.SetNum(GetHost().RESP.getInfiniteScore(), true);
        SN.gameObject.SetActive(true);
        MKRefCount.text = GetHost().MonsterKillRefCount.ToString();
        MKRefCount.gameObject.SetActive(true);
        BKRefCount.text = GetHost().BossKillRefCount.ToString();
        BKRefCount.gameObject.SetActive(true);
        //------------------------------------------------------
        MesteryBlessData mbd = null;
        XMLManager.Instance.MesteryBlessClass.MyDict.TryGetValue(Client.Instance().Data.InfiniteBattleUI.MysteryBlessNo.ToString(), out mbd);
        if (mbd == null)
        {
            BlessSprite.gameObject.SetActive(false);
        }
        else
        {
            BlessSprite.spriteName = mbd.Icon;
            BlessSprite.MakePixelPerfect();
            BlessSprite.gameObject.SetActive(true);
        }

        // Same up-arrow rule as FRState_3: shown if the current rank is 0 and the max is not, or
        // if the current rank is greater than the max.
        if (GetHost().RESP.getCurrRank() == 0 && GetHost().RESP.getCurrMaxRank() != 0)
        {
            UP_WEEK.gameObject.SetActive(true);
        }
        else if (GetHost().RESP.getCurrRank() > GetHost().RESP.getCurrMaxRank())
        {
            UP_WEEK.gameObject.SetActive(true);
        }
        if (GetHost().RESP.getPastRank() == 0 && GetHost().RESP.getPastMaxRank() != 0)
        {
            UP_HISTORY.gameObject.SetActive(true);
        }
        else if (GetHost().RESP.getPastRank() > GetHost().RESP.getPastMaxRank())
        {
            UP_HISTORY.gameObject.SetActive(true);
        }
    }
}
