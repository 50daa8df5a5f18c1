using System;
using UnityEngine;

/// <summary>
/// The tutorial's progress and the scene tutorials that run it. A step is a number (the STEP
/// values, and the state numbers of UserGuide.xml and CityRequireLevel's UserGuideEndStep); a step
/// is shown until it is marked done. The done steps are the role's guide record on the server
/// (QueryGuideInfoResp.rate, a comma-separated list): QueryGuideInfo reads it at the login, and each
/// step marked is sent (SetGuideInfoReq), the reply bringing the record back.
/// The scene tutorials register themselves here while their scene is loaded.
/// </summary>
public class UserGuide
{
    public enum STEP
    {
        S01_MovieScene = 1,
        S02_FirstFight = 2,
        S08_FirstUserNamed = 8,
        SSS_GuideEnd = 999,
    }

    private static UserGuide s_Instance = null;

    public static UserGuide Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new UserGuide();
            }
            return s_Instance;
        }
    }

    public UG_Maincity MAINCITY;
    public UG_SubCarbon SUBCARBON;
    public UG_Fight FIGHT;

    /// <summary>
    /// Set when the first fight is won: the dungeon map and the first hero still have their tutorial
    /// parts to show (cleared by the main city once it showed the hero).
    /// </summary>
    public bool needShowInSubCarbon;
    public bool needShowFirstHero;

    private string mRate = string.Empty;

    /// <summary>
    /// Asks the server for the role's guide record (41001 → 41008); done runs once it is in.
    /// </summary>
    public void QueryGuideInfo(Action done)
    {
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_SETUSERGUIDE_RESP, OnGuideInfo);
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_GETUSERGUIDE_RESP, delegate(int id, object args)
        {
            OnGuideInfo(id, args);
            done();
        });
        NetUtils.Send(ServerMessage.SERVER_GETUSERGUIDE_REQ);
    }

    private void OnGuideInfo(int messageId, object args)
    {
        QueryGuideInfoResp resp = (QueryGuideInfoResp)args;
        if (resp.getResult() == 1)
        {
            mRate = resp.getRate() ?? string.Empty;
        }
    }

    /// <summary>
    /// True while the step is not done, i.e. its tutorial part is still to be shown.
    /// </summary>
    public bool NeedShowOut(STEP step)
    {
        return Array.IndexOf(mRate.Split(','), ((int)step).ToString()) < 0;
    }

    /// <summary>
    /// Marks the step done and sends it to the server (41009 → 41010).
    /// </summary>
    public void MarkAndUpdateStep(STEP step)
    {
        if (NeedShowOut(step))
        {
            mRate = mRate.Length == 0 ? ((int)step).ToString() : mRate + "," + (int)step;
            SetGuideInfoReq req = new SetGuideInfoReq();
            req.setStep((int)step);
            NetUtils.Send(ServerMessage.SERVER_SETUSERGUIDE_REQ, req, false);
        }
    }

    /// <summary>
    /// The player chose to go to a function that was just unlocked: the main city (when loaded)
    /// returns to its home panel, where the function's tutorial starts.
    /// </summary>
    public void EnterUnlockFunctionProgress()
    {
        if (MAINCITY != null)
        {
            MAINCITY.SwitchUIToMainCity();
        }
    }
}
