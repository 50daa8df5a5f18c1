/*
 * Second results state: writes the localized captions for kills, score, ranks, coin and gold into
 * seven labels, each prefixed with TaijiTools.ColorBrown, shows them, then waits a fixed number of
 * ticks before moving to FRState_2.
 */
using UnityEngine;

public class FRState_1 : FSMState
{

    public UILabel L_MONSTERKILL;
    public UILabel L_BOSSKILL;
    public UILabel L_SCORE;

    public UILabel L_WEEK;
    public UILabel L_HISTORY;
    public UILabel L_COIN;
    public UILabel L_GOLD;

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

        L_MONSTERKILL.text = Normal_Head + LocalizationManager.Instance.GetLocText("4-51-7");
        L_MONSTERKILL.gameObject.SetActive(true);
        L_BOSSKILL.text = Normal_Head + LocalizationManager.Instance.GetLocText("4-51-8");
        L_BOSSKILL.gameObject.SetActive(true);
        L_SCORE.text = Normal_Head + LocalizationManager.Instance.GetLocText("4-51-9");
        L_SCORE.gameObject.SetActive(true);

        L_WEEK.text = Normal_Head + LocalizationManager.Instance.GetLocText("4-51-10");
        L_WEEK.gameObject.SetActive(true);
        L_HISTORY.text = Normal_Head + LocalizationManager.Instance.GetLocText("4-51-11");
        L_HISTORY.gameObject.SetActive(true);
        L_COIN.text = Normal_Head + LocalizationManager.Instance.GetLocText("4-51-12");
        L_COIN.gameObject.SetActive(true);
        L_GOLD.text = Normal_Head + LocalizationManager.Instance.GetLocText("4-51-13");
        L_GOLD.gameObject.SetActive(true);

        // 50 ticks at the 0.02 s period that FinalRewards passes to InitFSM is about one second; a
        // click leaves earlier, since FinalRewards.OnClick sends this state to FRState_4.
        FCOUNT = 50;
    }

    public override void Excute()
    {
        base.Excute();
        // FCOUNT counts host ticks rather than frames, and once it reaches zero the switch hands
        // further ticks to the next state.
        FCOUNT--;
        if (FCOUNT <= 0)
        {
            HOST.SwitchStateTo(typeof(FRState_2));
        }
    }

    public override void Exit()
    {
        base.Exit();
    }
}
