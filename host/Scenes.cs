/*
 * Turns the program's scenes into code: Setup records the launch settings and registers a builder
 * for each scene name with Player, and each builder creates that scene's objects when the scene
 * loads. Boot builds the managers the later scenes depend on. Login builds the login screen's
 * panels and hands the objects its controller needs to that controller's fields. Add, Button,
 * Label and Input are the shared helpers that Movie and the other builders also use. Setup must
 * run before Boot is loaded, since Boot reads the server list address it stores.
 */
using UnityEngine;

/// <summary>
/// The scenes, which are not here, as builders: each makes the scene's root objects with the
/// components whose Awake and Start begin its jobs, and the named objects that a controller tells
/// apart. The engine stand-in fills the rest with placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Written only by Setup and read when Boot builds GameConfig, so a Boot built before Setup
    /// would get null.
    /// </summary>
    static string serverListUrl;

    /// <summary>
    /// Sets what the Inspector would and registers the scenes and the device side; bundles: the
    /// game's bundle mode (COMMDEF.IS_ASSETBUNDLE_LOAD), else Resources mode.
    /// </summary>
    public static void Setup(string dataPath, string serverList, bool bundles = false)
    {
        // A static flag, so it holds for every scene built after this call.
        COMMDEF.IS_ASSETBUNDLE_LOAD = bundles;
        Application.persistentDataPath = dataPath;
        serverListUrl = serverList;
        PandaUtilsAndroid.Register();
        Player.AddScene("Boot", Boot);
        Player.AddScene("Login", Login);
        Player.AddScene("MainCity", MainCity.Build);
        Player.AddScene("CarbonMain", CarbonMain.Build);
        Player.AddScene("DragonFight", DragonFight.Build);
        // Registers "CarbonSub_1" to "CarbonSub_12", one builder per chapter.
        for (int chapter = 1; chapter <= 12; chapter++)
        {
            // A copy for each pass: a for loop has a single variable shared by all its lambdas, so
            // without the copy every builder would see 13, the value that ended the loop.
            int n = chapter;
            Player.AddScene("CarbonSub_" + n, () => CarbonSub.Build(n));
        }
        Player.AddScene("Movie", Movie.Build);
        Player.AddScene("FightScenes", FightScenes.Build);
    }

    /// <summary>
    /// Children get their parent at creation. Passing false keeps an object and its subtree hidden
    /// until some other code activates it.
    /// </summary>
    internal static GameObject Add(Transform parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    /// <summary>A clickable child: NGUI reaches it through its collider.</summary>
    internal static GameObject Button(Transform parent, string name)
    {
        GameObject go = Add(parent, name);
        go.AddComponent<BoxCollider>();
        return go;
    }

    internal static UILabel Label(Transform parent, string name)
    {
        return Add(parent, name).AddComponent<UILabel>();
    }

    static void Boot()
    {
        GameObject config = new GameObject("GameConfig");
        // GameConfig takes the server list address that Main passed in, a file URL pointing next
        // to the executable.
        config.AddComponent<GameConfig>().ServerUrl_CN = serverListUrl;
        config.AddComponent<XMLManager>();
        // Kept across scenes with GameConfig's object, as the movie, main city, stage and fight scenes read it.
        config.AddComponent<CarbonStarManager>();
        config.AddComponent<Bootstrap>();
        new GameObject("DownloadManager").AddComponent<DownloadManager>();
        new GameObject("SocketMgr").AddComponent<SocketMgr>();
        // The fight's preloader, kept across scenes (its Awake): the stage screens hand it the fight's assets.
        new GameObject("FightPreloadManager").AddComponent<FightPreloadManager>();

        // The alert template is built under the manager. mViewRoot stays active, while the
        // AlertView object starts inactive.
        AlertViewManager alerts = new GameObject("AlertViewManager").AddComponent<AlertViewManager>();
        alerts.mViewRoot = Add(alerts.transform, "ViewRoot");
        GameObject alert = Add(alerts.transform, "AlertView", false);
        AlertView view = alert.AddComponent<AlertView>();
        view.mTitleLabel = Label(alert.transform, "Title");
        view.mContentLabel = Label(alert.transform, "Content");
        view.mButtonGrid = Add(alert.transform, "Buttons").AddComponent<UIGrid>();
        // The grid's object is also the button parent, so UIGrid lays out both buttons as its
        // children.
        view.mButtonObj = view.mButtonGrid.gameObject;
        view.mOkButton = Button(view.mButtonObj.transform, "ButtonOk");
        view.mCancelButton = Button(view.mButtonObj.transform, "ButtonCancel");
        alerts.mAlertObj = alert;
    }

    static void Login()
    {
        new GameObject("AdManager").AddComponent<AdManager>();
        GameObject root = new GameObject("UILogin");
        UILoginController login = root.AddComponent<UILoginController>();
        Transform t = root.transform;

        GameObject account = Add(t, "AccountPanel");
        login.m_Account = Label(account.transform, "AccountName");
        // Relies on Button having already added the BoxCollider, so GetComponent does not return
        // null here.
        login.m_UserName = Button(account.transform, "UserName").GetComponent<BoxCollider>();
        GameObject control = Button(account.transform, "Control");
        login.m_Control = control.AddComponent<UISprite>();
        login.m_Control.spriteName = "xiala";
        Button(account.transform, "Button_Login");
        Button(account.transform, "Button_ToRegister");
        Button(account.transform, "Button_OneKey");
        login.m_Choose = Add(account.transform, "Choose", false);
        login.m_Grid = Add(login.m_Choose.transform, "Grid").AddComponent<UIGrid>();
        login.m_GridBg = Add(login.m_Choose.transform, "GridBg").transform;
        login.m_Else = Button(login.m_Choose.transform, "Else").transform;
        // The template row for the account list: it is placed under the grid and has its own
        // listener and close button.
        login.m_Account0 = Button(login.m_Grid.transform, "Account0");
        login.m_Account0.AddComponent<UIEventListener>();
        Label(login.m_Account0.transform, "Label");
        Button(login.m_Account0.transform, "Close_btn").AddComponent<UIEventListener>();
        // Hidden only once its label and close button exist, so the row is complete but starts
        // invisible.
        login.m_Account0.SetActive(false);

        login.m_AddAccountPanel = Add(t, "AddAccountPanel", false);
        login.m_NewAccount = Input(login.m_AddAccountPanel.transform, "Input_NewAccount");
        login.m_NewPsw = Input(login.m_AddAccountPanel.transform, "Input_NewPassword");
        Button(login.m_AddAccountPanel.transform, "QueDing_btn");
        Button(login.m_AddAccountPanel.transform, "Back_btn");

        Transform register = Add(t, "RegisterPanel", false).transform.Find("Panel/ControlClass/AnchorCenter");
        Input(register, "Input_Account");
        Input(register, "Input_Password");
        Input(register, "Input_ConfirmPsw");
        GameObject protocol = Button(register, "Checkbox_Protocol");
        protocol.AddComponent<UICheckbox>();
        Label(protocol.transform, "Label");
        Button(register, "Button_Protocol");
        Button(register, "Button_Register");
        Button(register, "Button_RegBack");
        Transform agreement = Add(t, "ProtocolPanel", false).transform.Find("Panel/ControlClass/AnchorCenter");
        Button(agreement, "Button_PtcBack");
        Button(agreement, "Button_PtcKnow");
        Transform remind = Add(t, "RemindPanel", false).transform;
        Button(remind, "Button_RemConfirm");
        Button(remind, "Button_RemCancle");
        Button(Add(t, "ResultPanel", false).transform, "Button_ResConfirm");

        login.m_Server = Add(t, "Server", false);
        // Both fields point at the same server panel object.
        login.mChooseServerObj = login.m_Server;
        login.m_BackPanel = Add(t, "BackPanel", false);
        Button(login.m_BackPanel.transform, "ReturnBtn");
        login.m_StartGame = Add(t, "StartGame", false);
        login.mBtnEnter = Button(login.m_StartGame.transform, "Button_StartGame");
        login.mConnecting = Add(login.m_StartGame.transform, "Connecting", false);

        GameObject character = Add(t, "CharacterPanel");
        login.mCharacterController = character.AddComponent<UICharacterController>();
        // A back reference, so the character panel can reach the login controller.
        login.mCharacterController.mLoginController = login;
        login.mCharacterController.mPanel = Add(character.transform, "Panel");
        Button(login.mCharacterController.mPanel.transform, "Button_ChooseCharacter");
    }

    /// <summary>An input with its label; the label shows what is typed.</summary>
    internal static UILabel Input(Transform parent, string name)
    {
        // The input is built as a button so it receives clicks through its collider. The helper
        // returns the child label, not the UIInput, which is why callers store labels such as
        // m_NewAccount.
        GameObject go = Button(parent, name);
        go.AddComponent<UIInput>();
        return Label(go.transform, "Label");
    }
}
