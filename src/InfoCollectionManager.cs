using UnityEngine;

/// <summary>
/// Analytics of the login through PandaUtils' data collection (when GameConfig.DataCollectionActive):
/// LoginBegin notes when the login request goes out; LoginEnd, on the server's answer, starts the
/// collection for the logged-in account and role and reports the login, a first login with the
/// seconds it took.
/// </summary>
public class InfoCollectionManager
{
    private static InfoCollectionManager _Instance = null;

    public static InfoCollectionManager Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new InfoCollectionManager();
            }
            return _Instance;
        }
    }

    private float mLoginBeginTime;

    public void LoginBegin()
    {
        mLoginBeginTime = Time.realtimeSinceStartup;
    }

    public void LoginEnd(bool firstLogin, bool success)
    {
        GameConfig config = GameConfig.Instance;
        if (!config.DataCollectionActive)
        {
            return;
        }
        if (success)
        {
            PandaUtils.Instance.DataCollectingInit(int.Parse(config.gameId), LoginGameState.Instance.MServerId, config.GAME_SERVER_IP,
                PlayerPrefsManager.Instance.GetUserName(), RoleDataService.Instance.M_RoleData.m_RoleName, config.channelId,
                config.DataCollection_Url, Screen.width + "*" + Screen.height);
            PandaUtils.Instance.StartDataCollecting();
        }
        if (firstLogin)
        {
            PandaUtils.Instance.FirstLoginDataCollecting(success, (int)(Time.realtimeSinceStartup - mLoginBeginTime));
        }
        else
        {
            PandaUtils.Instance.LoginAgainDataCollecting(success);
        }
    }
}
