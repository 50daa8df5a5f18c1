/*
 * Fades in the rank, coin and gold labels and the rank-up arrows over about 40 ticks, then after
 * 60 ticks picks the next state from the response's top flags. Enter fills the texts and arrow
 * visibility and starts everything at alpha 0, Excute raises the alpha each tick, and Exit forces
 * full opacity.
 */
using UnityEngine;
 
public class FRState_3 : FSMState
{
    // Previous UIElements
    public UILabel L_WEEK;
    public UILabel L_HISTORY;
    public UILabel L_COIN;
    public UILabel L_GOLD;
    // Extra UIELEMENT
    public UISprite BLESSGOLD;
    public UISprite UP_WEEK;
    public UISprite UP_HISTORY;

    private int ROLECOUNT;
    private float STEP;
    private float CURNUM;
    private float FNLNUM;

    private FinalRewards GetHost()
    {
        return HOST as FinalRewards;
    }

    public override void Enter()
    {
        base.Enter();
        L_WEEK.text = GetHost().RESP.getCurrRank().ToString() + "->" + GetHost().RESP.getCurrMaxRank().ToString(); 
        L_HISTORY.text = GetHost().RESP.getPastRank().ToString() + "->" + GetHost().RESP.getPastMaxRank().ToString();

        long coin = GetHost().RESP.getDropInfiniteCoin();
        long gold = GetHost().RESP.getDropGold();
        // With the past-top flag set, coin and gold are shown halved here; FRState_5 later rolls
        // them from that half up to the full amount.
        if(GetHost().RESP.getPastTopFlag() == 1)
        {
            coin = coin / 2;
            gold = gold / 2;
        }
        L_COIN.text = coin.ToString();
        L_GOLD.text = gold.ToString();

        // The arrow is shown when the current rank is 0 while the max is not, or when the current
        // rank exceeds the max; neither branch hides it.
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

        // Alpha goes to 0 before the labels are activated, so they start the fade invisible.
        SetAlpha(0f);
        SetVisible(true);

        FCOUNT = 60;      
        ROLECOUNT = 40;
        // STEP is 1/40 = 0.025: after 40 ticks CURNUM is within 0.01 of 1 and the else branch
        // snaps it to exactly 1.
        STEP = 1f / ROLECOUNT;
        CURNUM = 0f;
        FNLNUM = 1f;
    }

    public override void Excute()
    {
        base.Excute();
        if (FNLNUM - CURNUM > 0.01f)
        {
            CURNUM += STEP;
            SetAlpha(CURNUM);
            ROLECOUNT--;
        }
        else
        {
            CURNUM = FNLNUM;
            SetAlpha(CURNUM);
        }

        FCOUNT--;
        if (FCOUNT <= 0)
        {
            // With neither top flag set, FRState_4 and FRState_5 are skipped and the panel goes
            // straight to FRState_6.
            if(GetHost().RESP.getCurrTopFlag() != 1 && GetHost().RESP.getPastTopFlag() != 1)
            {
                HOST.SwitchStateTo(typeof(FRState_6));
            }
            else
            {
                HOST.SwitchStateTo(typeof(FRState_4));
            }
        }
    }

    public override void Exit()
    {
        base.Exit();
        SetAlpha(FNLNUM);
    }

    private void SetAlpha(float a)
    {
        Color originC = new Color(170f/255f, 68f/255f, 10f/255f, a);
        Color buffe = new Color(1f, 1f, 1f, a);

        L_WEEK.color = originC;
        L_HISTORY.color = originC;
        L_COIN.color = originC;
        L_GOLD.color = originC;
        UP_WEEK.color = buffe;
        UP_HISTORY.color = buffe;
    }

    private void SetVisible(bool visible)
    {
        L_WEEK.gameObject.SetActive(visible);
        L_HISTORY.gameObject.SetActive(visible);
        L_COIN.gameObject.SetActive(visible);
        L_GOLD.gameObject.SetActive(visible);
    }
}
