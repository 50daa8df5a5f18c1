/*
 * Rolls the score (on the SpriteNums display) and the monster and boss kill counts up from 0 to
 * their final values. Enter reads the targets and picks a per-tick step for each, Excute advances
 * all three every tick and moves to FRState_3 after 60 ticks, and Exit writes the final values so
 * leaving early never stops on a half-rolled number.
 */
using UnityEngine;

public class FRState_2 : FSMState
{
    public SpriteNums SN;
    public UISprite BlessSprite;

    public UILabel MKRefCount;
    public UILabel BKRefCount;

    /// <summary>
    /// When set, OnGUI draws buttons that jump straight to any of the seven results states.
    /// </summary>
    public bool showDebugZone = false;

    /// <summary>
    /// Index 0 is the score, 1 the monster kills and 2 the boss kills, in STEP, CURNUM and FNLNUM
    /// alike.
    /// </summary>
    public int[] STEP = new int[3];
    private int[] CURNUM = new int[3];
    private int[] FNLNUM = new int[3];

    private FinalRewards GetHost()
    {
        return HOST as FinalRewards;
    }

    public override void Enter()
    {
        base.Enter();

        //Score
        //-----------------------------------------
        MesteryBlessData mbd = null;
        // The bless table is keyed by the bless number as a string; a number with no entry hides
        // the icon.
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
        FCOUNT = 60;
        FNLNUM[0] = GetHost().RESP.getInfiniteScore();
        CURNUM[0] = 0;
        // The step is the range divided by 10, 20 or 30 from AdjustRollTime, so a score of 2500
        // gives 2500 / 30 = 83 and reaches the target on the 31st tick, inside FCOUNT's 60. With
        // integer division a total under 10 gives a step of 0, and the value then stays at 0 until
        // Exit writes it.
        STEP[0] = (FNLNUM[0] - CURNUM[0]) / GetHost().AdjustRollTime(FNLNUM[0] - CURNUM[0]);

        SN.SetNum(CURNUM[0], true);
        SN.gameObject.SetActive(true);

        //KilledMonster
        //-----------------------------------------
        FNLNUM[1] = GetHost().MonsterKillRefCount;
        CURNUM[1] = 0;
        STEP[1] = (FNLNUM[1] - CURNUM[1]) / GetHost().AdjustRollTime(FNLNUM[1] - CURNUM[1]);

        MKRefCount.text = CURNUM[1].ToString();
        MKRefCount.gameObject.SetActive(true);

        //KilledBoss
        //-----------------------------------------
        FNLNUM[2] = GetHost().BossKillRefCount;
        CURNUM[2] = 0;
        STEP[2] = (FNLNUM[2] - CURNUM[2]) / GetHost().AdjustRollTime(FNLNUM[2] - CURNUM[2]);

        BKRefCount.text = CURNUM[2].ToString();
        BKRefCount.gameObject.SetActive(true);
    }

    public override void Excute()
    {
        base.Excute();


        // On the last step the sum passes the target (from 2490 with step 83 it would be 2573), so
        // the exact final value is shown instead.
        if (CURNUM[0] + STEP[0] < FNLNUM[0])
        {
            CURNUM[0] += STEP[0];
            SN.SetNum(CURNUM[0], true);
        }
        else
        {
            CURNUM[0] = FNLNUM[0];
            SN.SetNum(CURNUM[0], true);
        }

        if (CURNUM[1] + STEP[1] < FNLNUM[1])
        {
            CURNUM[1] += STEP[1];
            MKRefCount.text = CURNUM[1].ToString();
        }
        else
        {
            CURNUM[1] = FNLNUM[1];
            MKRefCount.text = CURNUM[1].ToString();
        }

        if (CURNUM[2] + STEP[2] < FNLNUM[2])
        {
            CURNUM[2] += STEP[2];
            BKRefCount.text = CURNUM[2].ToString();
        }
        else
        {
            CURNUM[2] = FNLNUM[2];
            BKRefCount.text = CURNUM[2].ToString();
        }

        FCOUNT--;
        if (FCOUNT <= 0)
        {
            HOST.SwitchStateTo(typeof(FRState_3));
        }
    }

    public override void Exit()
    {
        // Runs on every exit, including a click that jumps to FRState_4.
        SN.SetNum(FNLNUM[0], true);
        MKRefCount.text = FNLNUM[1].ToString();
        BKRefCount.text = FNLNUM[2].ToString();
        base.Exit();
    }

    private void OnGUI()
    {
        if(!showDebugZone)
        {
            return;
        }

        if(GUILayout.Button("===============0="))
        {
            HOST.SwitchStateTo(typeof(FRState_0));
        }
        if (GUILayout.Button("===============1="))
        {
            HOST.SwitchStateTo(typeof(FRState_1));
        }
        if (GUILayout.Button("===============2="))
        {
            HOST.SwitchStateTo(typeof(FRState_2));
        }
        if (GUILayout.Button("===============3="))
        {
            HOST.SwitchStateTo(typeof(FRState_3));
        }
        if (GUILayout.Button("===============4="))
        {
            HOST.SwitchStateTo(typeof(FRState_4));
        }
        if (GUILayout.Button("===============5="))
        {
            HOST.SwitchStateTo(typeof(FRState_5));
        }
        if (GUILayout.Button("===============6="))
        {
            HOST.SwitchStateTo(typeof(FRState_6));
        }

    }
}
