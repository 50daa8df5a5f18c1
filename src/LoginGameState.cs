/// <summary>
/// The login to the game server: sends the account and password (SERVER_LOGIN_REQ) and handles the
/// answer. SERVER_LOGIN_RESP with result 1 fills the role, reads the role's guide and plot records and goes to the main city; another result
/// shows its error and raises mLoginFail; SERVER_LOGINFIRST_RESP (a new account) raises
/// m_UserFirstLogin, once the role's guide and plot records are in. The credentials of the last login are kept for the automatic re-login
/// (Client.SendAutoLoginMessage), whose success refreshes the role and leaves the scene as it is.
/// </summary>
public class LoginGameState
{
    private static LoginGameState _Instance = null;

    public static LoginGameState Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new LoginGameState();
            }
            return _Instance;
        }
    }

    public event UserFirstLogin m_UserFirstLogin;
    public event LoginFail mLoginFail;

    private int mServerId;
    private string mUserName = string.Empty;
    private string mPassword = string.Empty;
    private string mSentUserName;
    private string mSentPassword;
    private bool mAutoLogin = false;

    /// <summary>
    /// The id of the server picked in the Login screen.
    /// </summary>
    public int MServerId
    {
        get { return mServerId; }
        set { mServerId = value; }
    }

    public void SendLoginMessage(string user, string pass)
    {
        mAutoLogin = false;
        Send(user, pass);
    }

    /// <summary>
    /// Logs in again with the account of the last login (the server lost the session).
    /// </summary>
    internal void SendAutoLoginMessage()
    {
        mAutoLogin = true;
        Send(mUserName, mPassword);
    }

    private void Send(string user, string pass)
    {
        mSentUserName = user;
        mSentPassword = pass;
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_LOGIN_RESP, OnLoginResp);
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_LOGINFIRST_RESP, OnLoginResp);

        LoginReq req = new LoginReq();
        req.setAccount(user);
        req.setPassword(pass);
        req.setCode("ACA");
        req.setFlag(1);
        NetUtils.Send(ServerMessage.SERVER_LOGIN_REQ, req, true);
    }

    private void OnLoginResp(int messageId, object args)
    {
        LoginResp resp = (LoginResp)args;
        bool firstLogin = messageId == ServerMessage.SERVER_LOGINFIRST_RESP;
        int result = resp.getResult();
        PromptManager.Instance.HideConnectToServer();
        if (result != 1)
        {
            if (!mAutoLogin)
            {
                InfoCollectionManager.Instance.LoginEnd(firstLogin, false);
            }
            PromptManager.Instance.Error(result);
            if (mLoginFail != null)
            {
                mLoginFail();
            }
            return;
        }

        mUserName = mSentUserName;
        mPassword = mSentPassword;

        RoleData role = new RoleData();
        role.mRoleId = resp.getRoleId();
        role.m_RoleUID = resp.getRoleUID();
        role.m_RoleName = resp.getRoleName();
        role.m_IconName = resp.getIconName();
        role.m_Level = resp.getLevel();
        role.m_CurrentExp = resp.getCurrentExp();
        role.m_MaxExp = resp.getMaxExp();
        role.m_CurHeroLevelLimit = resp.getCurHeroLevelLimit();
        role.m_Gold = resp.getGold();
        role.m_Coin = resp.getCoin();
        role.m_CaptainId = resp.getCaptainId();
        role.goldVipLeftDays = resp.getGoldVipLeftDays();
        role.silverVipLeftDays = resp.getSilverVipLeftDays();
        role.m_FirstChargeFlag = resp.getFirstChargeFlag();
        role.m_InfinitBattleCoin = resp.getInfinitBattleCoin();
        role.m_InfiniteBattleLeftTimes = resp.getInfiniteBattleLeftTimes();
        role.m_InfiniteBattleCostGolds = resp.getInfiniteBattleCostGolds();
        RoleDataService.Instance.M_RoleData = role;

        if (mAutoLogin)
        {
            return;
        }
        InfoCollectionManager.Instance.LoginEnd(firstLogin, true);
        // A new session starts with no heroes, items or team until the main city asks for them.
        Client.Instance().Data = new ClientData();
        // The role's guide and plot records come first: the next scenes ask what to show.
        UserGuide.Instance.QueryGuideInfo(delegate
        {
            PlotManager.Instance.QueryPlotInfo(delegate { EnterGame(firstLogin); });
        });
    }

    private void EnterGame(bool firstLogin)
    {
        if (firstLogin)
        {
            if (m_UserFirstLogin != null)
            {
                m_UserFirstLogin();
            }
        }
        else
        {
            MainCityPreloadManager.Instance.StartLoad(() => SwitchLevel.Instance.Switch("MainCity"));
        }
    }
}
