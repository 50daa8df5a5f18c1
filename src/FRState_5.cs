/*
 * When the past-top flag is set, rolls coin and gold from half their dropped amounts up to the
 * full amounts and moves to FRState_6 after 50 ticks; otherwise Enter passes straight to
 * FRState_6.
 */
using UnityEngine;
  
public class FRState_5 : FSMState
{
    public UILabel L_COIN;
    public UILabel L_GOLD;

    private int ROLECOUNT;
    private long STEP1;
    private long CURNUM1;
    private long FNLNUM1;
    private long STEP2;
    private long CURNUM2;
    private long FNLNUM2;

    private FinalRewards GetHost()
    {
        return HOST as FinalRewards;
    }

    public override void Enter()
    {
        base.Enter();
        if(GetHost().RESP.getPastTopFlag() == 1)
        {   
            FCOUNT = 50;     
            ROLECOUNT = 45;

            FNLNUM1 = GetHost().RESP.getDropInfiniteCoin();
            CURNUM1 = FNLNUM1/2;
            // Coin 1000 starts at 500, and the range of 500 gives a divisor of 20 from
            // AdjustRollTime, so the step is 25 and the full 1000 is reached on the 20th tick. Odd
            // amounts start at the rounded-down half, so 1001 starts at 500.
            STEP1 = (FNLNUM1 - CURNUM1) / GetHost().AdjustRollTime(FNLNUM1 - CURNUM1);

            FNLNUM2 = GetHost().RESP.getDropGold();
            CURNUM2 = FNLNUM2/2;
            STEP2 = (FNLNUM2 - CURNUM2) / GetHost().AdjustRollTime(FNLNUM2 - CURNUM2);
            L_COIN.text = CURNUM1.ToString();
            L_GOLD.text = CURNUM2.ToString();
        }
        else
        {
            HOST.SwitchStateTo(typeof(FRState_6));
        }
    }

    public override void Excute()
    {
        base.Excute();
        if (CURNUM1 + STEP1 < FNLNUM1)
        {
            CURNUM1 += STEP1;
            L_COIN.text = CURNUM1.ToString();
        }
        else
        {
            CURNUM1 = FNLNUM1;
            L_COIN.text = CURNUM1.ToString();
        }

        if (CURNUM2 + STEP2 < FNLNUM2)
        {
            CURNUM2 += STEP2;
            L_GOLD.text = CURNUM2.ToString();
        }
        else
        {
            CURNUM2 = FNLNUM2;
            L_GOLD.text = CURNUM2.ToString();
        }

        FCOUNT--;
        if (FCOUNT <= 0)
        {
            HOST.SwitchStateTo(typeof(FRState_6));
        }
    }

    public override void Exit()
    {
        base.Exit();
    }
}
