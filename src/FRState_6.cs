/*
 * Final results screen: writes every result at its full value, sets S_WEEK, S_HISTORY and the up
 * arrows, and shows the localized touch prompt with its sprite. It has no Excute of its own, so it
 * stays until a click, which FinalRewards.OnClick turns into a return to the main city. It can be
 * entered from several states, by timer, by jump or by click, and in each case Enter rebuilds the
 * whole display rather than relying on what earlier states left.
 */
using UnityEngine;

public class FRState_6 : FSMState
{

    public UILabel L_TOUCH;
    public UISprite S_TOUCH;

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

    //--UI Elements Value--
    private string Normal_Head = TaijiTools.ColorBrown;
    private string Normal_Tile = TaijiTools.ColorEnd;
    private string Normal_Red = TaijiTools.ColorRed;

    private FinalRewards GetHost()
    {
        return HOST as FinalRewards;
    }

    public override void Enter()
    {
        base.Enter();
        CheckFrontValue();

        //-------------------
        L_TOUCH.text = LocalizationManager.Instance.GetLocText("4-51-14");
        L_TOUCH.gameObject.SetActive(true);
        S_TOUCH.gameObject.SetActive(true);
    }

    private void CheckFrontValue()
    {
        //Passive Tree
        //------------------------------------------------------
        L_WEEK.text = GetHost().RESP.getCurrRank().ToString() + "->" + GetHost().RESP.getCurrMaxRank().ToString();
        L_WEEK.gameObject.SetActive(true);
        L_HISTORY.text = GetHost().RESP.getPastRank().ToString() + "->" + GetHost().RESP.getPastMaxRank().ToString();
        L_HISTORY.gameObject.SetActive(true);

        // Coin and gold are shown unhalved here, unlike in FRState_3 and FRState_4, so a click
        // that skips FRState_5's roll still ends on the full amounts.
        long coin = GetHost().RESP.getDropInfiniteCoin();       
        long gold = GetHost().RESP.getDropGold();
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
        // A bless number with no table entry hides the icon; otherwise the icon name comes from
        // the entry.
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



        //S_WEEK & S_HISTORY
        if (GetHost().RESP.getCurrTopFlag() == 1)
        {
            S_WEEK.gameObject.SetActive(true);
        }
        else
        {
            S_WEEK.gameObject.SetActive(false);
        }

        // B_HISTORY and L_HISTORY_BUFFER are hidden whichever way the past-top flag goes.
        if (GetHost().RESP.getPastTopFlag() == 1)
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

        //UPSIGN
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
