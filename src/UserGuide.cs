using System;
using UnityEngine;

/// <summary>
/// The tutorial's progress and the scene tutorials that run it. A step is a number (the STEP
/// values, and the state numbers of UserGuide.xml and CityRequireLevel's UserGuideEndStep); a step
/// is shown until it is marked done. Done steps are kept per role in PlayerPrefs as a
/// comma-separated list, the same form as the server's guide record (QueryGuideInfoResp.rate).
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

    private string Key
    {
        get { return "UserGuide" + RoleDataService.Instance.M_RoleData.m_RoleUID; }
    }

    /// <summary>
    /// True while the step is not done, i.e. its tutorial part is still to be shown.
    /// </summary>
    public bool NeedShowOut(STEP step)
    {
        return Array.IndexOf(PlayerPrefs.GetString(Key).Split(','), ((int)step).ToString()) < 0;
    }

    /// <summary>
    /// Marks the step done and stores the progress.
    /// </summary>
    public void MarkAndUpdateStep(STEP step)
    {
        if (NeedShowOut(step))
        {
            string rate = PlayerPrefs.GetString(Key);
            PlayerPrefs.SetString(Key, rate.Length == 0 ? ((int)step).ToString() : rate + "," + (int)step);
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
