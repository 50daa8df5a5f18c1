using System.IO;
using UnityEngine;

/// <summary>
/// Fight verification log. TimeVerifyManager registers itself here and, while it checks, ticks
/// TimeOut once a real second; each tick is noted with the seconds counted so far. Notes go at
/// once to FightVerify.txt under the persistent data path.
/// </summary>
public class FightVerify
{
    private static FightVerify s_Instance;

    public static FightVerify Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new FightVerify();
            }
            return s_Instance;
        }
    }

    public TimeVerifyManager mTimeManager;

    private int mSeconds;

    public void TimeOut()
    {
        mSeconds++;
        ForceWriteFileWithInfo("\n TimeOut..." + mSeconds);
    }

    public void ForceWriteFileWithInfo(string info)
    {
        File.AppendAllText(Path.Combine(Application.persistentDataPath, "FightVerify.txt"), info);
    }
}
