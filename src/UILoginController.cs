/*
 * Runs a login screen: choosing or adding a saved account, registering a new one (form or
 * one-key), downloading a server list, then opening a socket and sending the login message. Start
 * builds the panel references and subscribes the handlers, and ClearUIReferences removes those
 * subscriptions again. Clicks reach ClickEvent and focus changes reach SelectEvent; both dispatch
 * on the sender's GameObject name. Saved accounts live in player prefs at 1-based slots
 * 1..GetUserCount(), next to a separate current name and password that Login and CheckConnected
 * read. After connecting, a one-second Invoke poll sends the login once the socket is up, or gives
 * up after repeated failures.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILoginController : UIController
{
    /// <summary>
    /// Child names of the panels under this controller; InitUI passes several of them to GetChild.
    /// </summary>
    private const string m_AccountPanelName = "AccountPanel";
    private const string m_LoginPanelName = "LoginPanel";
    private const string m_ProtocolPanelName = "ProtocolPanel";
    private const string m_RegisterPanelName = "RegisterPanel";
    private const string m_RemindPanelName = "RemindPanel";
    private const string m_ResultPanelName = "ResultPanel";
    private const string m_CharacterPanelName = "CharacterPanel";

    /// <summary>
    /// Set by StartGame and cleared by ResetClickState after mClickStateResetTime seconds, so
    /// repeated clicks inside that window start only one connection attempt.
    /// </summary>
    private bool mHasClickStartGame = false;
    public GameObject mChooseServerObj;

    private IPlatform m_plat;

    private bool confPswHasSelected = false; //确认密码是否已获得焦点过，这个值表示是否要在失去密码焦点的情况下出现提示语

    public GameObject mConnecting;//登录服务器是建立UI
    /// <summary>
    /// Toggled as a pair with mConnecting: the enter button hides while the connecting object
    /// shows, and the two swap back when connecting fails, when login fails, or when ShowAniPanel
    /// runs.
    /// </summary>
    public GameObject mBtnEnter;

    public UILabel mLabelVersion;

    GameObject m_AccountPanel = null;
    GameObject m_LoginPanel = null;
    GameObject m_ProtocolPanel = null;
    GameObject m_RegisterPanel = null;
    GameObject m_RemindPanel = null;
    GameObject m_ResultPanel = null;
    public UICharacterController mCharacterController = null;

    UIInput m_RegisterPanelAccount = null;
    UIInput m_RegisterPanelPsw = null;
    UIInput m_RegisterPanelConfPsw = null;
    UILabel m_RegisterPanelAccountTishi = null;
    UILabel m_RegisterPanelPswTishi = null;
    UILabel m_RegisterPanelConfPswTishi = null;
    UILabel m_ResultPanelAccount = null;
    UILabel m_ResultPanelPsw = null;
    UILabel m_ProtocolPanelPtcLabel = null;
    UICheckbox m_SaveAccountCheckBox = null;
    UICheckbox m_SavePasswordCheckBox = null;
    UICheckbox m_RegisterPanelPtcCheckBox = null;
    UILabel m_RegisterPanelPtcLabel = null;

    public UISprite mDelSprite;

    public GameObject mAnimationPanel;
    public LoginAnimationController m_LoginAnimationCtl = null;

    /// <summary>
    /// Text for the protocol panel; ShowProtocolPanel reads it right after running the protocol XML
    /// config.
    /// </summary>
    public static string m_ProtocolData;

    public GameObject m_StartGame;
    public GameObject m_Choose;
    public UILabel m_Account;
    public UILabel m_NewAccount;
    public UILabel m_NewPsw;
    public GameObject m_AddAccountPanel;
    public GameObject m_BackPanel;
    public UISprite m_Control;
    /// <summary>
    /// Holds rows cloned from m_Account0, each named "Account" plus its saved-account slot, and
    /// ClickEvent parses that suffix back into a slot number.
    /// </summary>
    public UIGrid m_Grid;
    public Transform m_GridBg;
    public GameObject m_Account0;
    public Transform m_Else;
    public BoxCollider m_UserName;
    public GameObject m_Server;

    /// <summary>
    /// Cleared before the HTTP check request starts and set once it returns; IfReceive reads it
    /// after 4 seconds to decide whether to show the waiting prompt.
    /// </summary>
    public bool m_Receive = false;

    int m_CharacterGender = 1;

    /// <summary>
    /// Seconds before ResetClickState lets StartGame run again.
    /// </summary>
    float mClickStateResetTime = 1f;

    void Start()
    {
        // InitUI must run before ReadData, because ReadData goes through ShowLoginPanel, which
        // uses m_AccountPanel assigned in InitUI.
        mAnimationPanel.SetActive(true);
        // NGUI bracket color tags: the client version in one color, "[-]" ends that color, then an
        // underscore and the resource version in a second color.
        mLabelVersion.text = "[ff0000]" + GameConfig.Instance.ClientVersion + "[-]_[ffccaa]" + Status.Instance.ResVersion;
        InitUI();
        ReadData();
        // These two subscriptions, the register handler and the platform listener are all removed
        // in ClearUIReferences; a new delegate for the same method and target compares equal, so
        // the -= there finds them.
        LoginGameState.Instance.m_UserFirstLogin += new UserFirstLogin(UserFirstLogin);
        LoginGameState.Instance.mLoginFail += new LoginFail(LoginFail);

        InteractiveManager.Instance.AddEventHandler(OnRegisterResult);

        PlatformFactory.Instance.Init();
        PlatformFactory.Instance.AddEventListener("Platform_Return_Event", OnLoginResult);
    }

    /// <summary>
    /// Maps registration results: "Scuss" shows the result panel, "CommondRegister" reports a
    /// failed form registration, and "OneKeyRegister" returns from the one-key prompt to the
    /// account panel. Any other string is ignored.
    /// </summary>
    void OnRegisterResult(string str)
    {
        if (str == "Scuss")
        {
            ShowResultPanel();
        }
        else if (str == "CommondRegister")
        {
            RegisterFail();
        }
        else if (str == "OneKeyRegister")
        {
            CancleOneKeyRegister();
        }
    }
    //Login====================================
    void OnInitResult(object sender, ClientEventArgs ca)
    {
        List<int> list = ca.data as List<int>;
        switch (list[0])
        {
            case 1:
                break;
            case 2:
                break;
        }
    }

    /// <summary>
    /// Listener added in Start for the platform return event; it switches on the first int of the
    /// List&lt;int&gt; payload, and neither listed case changes any state.
    /// </summary>
    void OnLoginResult(object sender, ClientEventArgs ca)
    {
        List<int> list = ca.data as List<int>;
        switch (list[0])
        {
            case 3:
                break;
            case 4:
                break;
        }
    }
    //Login====================================

    private void InitUI()
    {
        // Paths are relative to this controller's object; each lookup depends on the panel
        // hierarchy matching these exact names.
        m_AccountPanel = GetChild(m_AccountPanelName);
        m_ProtocolPanel = GetChild(m_ProtocolPanelName);
        m_RegisterPanel = GetChild(m_RegisterPanelName);
        m_RemindPanel = GetChild(m_RemindPanelName);
        m_ResultPanel = GetChild(m_ResultPanelName);
        m_RegisterPanelAccount = GetChild<UIInput>("RegisterPanel/Panel/ControlClass/AnchorCenter/Input_Account");
        m_RegisterPanelPsw = GetChild<UIInput>("RegisterPanel/Panel/ControlClass/AnchorCenter/Input_Password");
        m_RegisterPanelConfPsw = GetChild<UIInput>("RegisterPanel/Panel/ControlClass/AnchorCenter/Input_ConfirmPsw");
        m_RegisterPanelAccountTishi = GetChild<UILabel>("RegisterPanel/Panel/ControlClass/AnchorCenter/AccountTishi/Label_AccountTishi");
        m_RegisterPanelPswTishi = GetChild<UILabel>("RegisterPanel/Panel/ControlClass/AnchorCenter/PasswordTishi/Label_PasswordTishi");
        m_RegisterPanelConfPswTishi = GetChild<UILabel>("RegisterPanel/Panel/ControlClass/AnchorCenter/ConfirmPswTishi/Label_ConfirmPswTishi");
        m_ResultPanelAccount = GetChild<UILabel>("ResultPanel/Panel/ControlClass/AnchorCenter/Account/Label");
        m_ResultPanelPsw = GetChild<UILabel>("ResultPanel/Panel/ControlClass/AnchorCenter/Password/Label");
        m_ProtocolPanelPtcLabel = GetChild<UILabel>("ProtocolPanel/Panel/ControlClass/AnchorCenter/Panel/Label_Content");
        m_RegisterPanelPtcCheckBox = GetChild<UICheckbox>("RegisterPanel/Panel/ControlClass/AnchorCenter/Checkbox_Protocol");
        // The protocol label is the checkbox's "Label" child; PtcNormal and CommondRegister
        // recolor it.
        m_RegisterPanelPtcLabel = m_RegisterPanelPtcCheckBox.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
        InitEvent();
        // Gives the server selection control a back-reference to this controller.
        mChooseServerObj.GetComponent<ServerSelectControl>().mLoginController = this;
    }

    /// <summary>
    /// The checks are separate ifs rather than else-ifs, so every branch whose name test matches
    /// runs; for example "Account3" matches only the StartsWith("Account") branch, because names
    /// containing "Input" are excluded there.
    /// </summary>
    protected override void ClickEvent(GameObject sender)
    {
        if (sender.name.Equals("Button_StartGame"))
        {
            LoginStartGame();
        }
        if (sender.name.Equals("Button_MyAccount"))
        {
            MyAccount();
        }
        if (sender.name.Equals("ButtonZhuce"))
        {
        }
        if (sender.name.Equals(string.Empty))
        {
        }
        if (sender.name.Equals("Button_Login"))
        {
            Login();
        }
        if (sender.name.Equals("Button_Cancel"))
        {
            Cancel();
        }
        if (sender.name.Equals("Checkbox_SaveAccount"))
        {

        }
        if (sender.name.Equals("Checkbox_SavePassword"))
        {

        }
        if (sender.name.Equals("Checkbox_Protocol"))
        {
            PtcNormal();
        }
        if (sender.name.Equals("Button_ToRegister"))
        {
            ShowRegisterPanel();
        }
        if (sender.name.Equals("Button_OneKey"))
        {
            ShowRemindPanel();
        }
        if (sender.name.Equals("Button_PtcBack"))
        {
            LeaveProtocol();
        }
        if (sender.name.Equals("Button_PtcKnow"))
        {
            LeaveProtocol();
        }
        if (sender.name.Equals("Button_Protocol"))
        {
            ShowProtocolPanel();

        }
        if (sender.name.Equals("Button_RegBack"))
        {
            CancleRegister();
        }
        if (sender.name.Equals("Button_Register"))
        {
            CommondRegister();
        }
        if (sender.name.Equals("Button_RemConfirm"))
        {
            OneKeyRegister();
        }
        if (sender.name.Equals("Button_RemCancle"))
        {
            CancleOneKeyRegister();
        }
        if (sender.name.Equals("Button_ResConfirm"))
        {
            // ConfirmSuc closes the result panel and shows the current name; Login then reads the
            // same stored name and password that ShowResultPanel displayed and moves on to the
            // server list.
            ConfirmSuc();
            Login();
        }
        // The Control sprite's name is the dropdown's open or closed state: the first name means
        // closed, so a click swaps it and builds the list; otherwise it swaps back and destroys
        // the list.
        if (sender.name.Equals("Control"))
        {
            UISprite s = sender.GetComponent<UISprite>();
            if (s.spriteName == "xiala")
            {
                s.spriteName = "shouhui";
                ShowAccount();
            }
            else
            {
                s.spriteName = "xiala";
                CloseAccount();
            }
        }

        // Opens the add-account panel with placeholder texts, and turns masking off on the
        // password label so its placeholder shows as plain text.
        if (sender.name.Equals("Else"))
        {
            m_AccountPanel.SetActive(false);

            m_NewAccount.text = "请输入账号";
            m_NewPsw.text = "请输入密码";
            m_NewPsw.password = false;
            m_AddAccountPanel.SetActive(true);
        }

        // Name is checked with CheckUserName, which has no first-letter rule, and the password is
        // not checked. An existing entry with that name gets its password replaced in place;
        // otherwise it is appended, e.g. with 2 saved accounts the new one goes to slot 3 and the
        // count becomes 3.
        if (sender.name.Equals("QueDing_btn"))
        {
            string useName = m_NewAccount.text;
            string pass = m_NewPsw.text;

            if (CheckUserName(useName) == "correct")
            {
                bool isExist = false;
                int count = PlayerPrefsManager.Instance.GetUserCount();
                for (int i = 1; i <= count; i++)
                {
                    string name = PlayerPrefsManager.Instance.GetUserName(i);
                    if (name == useName)
                    {
                        isExist = true;
                        PlayerPrefsManager.Instance.SetPassword(i, pass);
                        break;
                    }
                }
                if (!isExist)
                {
                    count = count + 1;
                    PlayerPrefsManager.Instance.SetUserCount(count);
                    PlayerPrefsManager.Instance.SetUserName(count, useName);
                    PlayerPrefsManager.Instance.SetPassword(count, pass);
                }

                // The entry also becomes the current account before Login reads it.
                PlayerPrefsManager.Instance.SetUserName(useName);
                PlayerPrefsManager.Instance.SetPassword(pass);
                Login();
            }
            else
            {
                // A name that fails the check only shows a localized prompt; nothing is saved.
                string str = LocalizationManager.Instance.GetLocText("77-9-88");
                PromptManager.Instance.ShowText(str);
            }

        }

        if (sender.name.Equals("Back_btn"))
        {
            m_AddAccountPanel.SetActive(false);
            m_AccountPanel.SetActive(true);
        }

        // The prefix "Account" is 7 characters, so Remove(0, 7) leaves the slot: "Account3" gives
        // 3. That entry becomes current, its name is shown, the UserName collider is disabled so
        // the label no longer opens the add panel, and the list is closed.
        if (sender.name.StartsWith("Account") & !sender.name.Contains("Input"))
        {
            int index = int.Parse(sender.name.Remove(0, 7));

            string useName = PlayerPrefsManager.Instance.GetUserName(index);
            string psw = PlayerPrefsManager.Instance.GetPassword(index);
            PlayerPrefsManager.Instance.SetUserName(useName);
            PlayerPrefsManager.Instance.SetPassword(psw);

            m_Account.text = useName;
            m_UserName.enabled = false;
            m_Control.spriteName = "xiala";
            // Only active children are destroyed, so inactive children of the grid stay in place.
            foreach (Transform tr in m_Grid.transform)
            {
                if (tr.gameObject.activeSelf)
                {
                    GameObject.Destroy(tr.gameObject);
                }
            }
            m_Choose.SetActive(false);
            LocalizationManager.Instance.AUDIOCONFIG.PlayOnShotClipByNo("39");

        }

        if (sender.name.Equals("Close_btn"))
        {
            // The clicked button sits in a row named "Account" plus a slot, so the parent's name
            // gives the slot to delete.
            int index = int.Parse(sender.transform.parent.name.Remove(0, 7));
            int count = PlayerPrefsManager.Instance.GetUserCount();
            bool isCurrent = false;
            // Removing the current account clears the current name and password to a single space,
            // which InitAccountPanel treats as having no account.
            if (PlayerPrefsManager.Instance.GetUserName(index).Equals(PlayerPrefsManager.Instance.GetUserName()))
            {
                isCurrent = true;
                PlayerPrefsManager.Instance.SetUserName(" ");
                PlayerPrefsManager.Instance.SetPassword(" ");
            }
            // Shifts later slots down by one: with 4 accounts and slot 2 removed, 3 moves to 2 and
            // 4 moves to 3, and the count becomes 3. The old slot 4 data is left beyond the count.
            for (int i = index; i < count; i++)
            {
                string useName = PlayerPrefsManager.Instance.GetUserName(i + 1);
                string pass = PlayerPrefsManager.Instance.GetPassword(i + 1);
                PlayerPrefsManager.Instance.SetUserName(i, useName);
                PlayerPrefsManager.Instance.SetPassword(i, pass);
            }
            count--;
            PlayerPrefsManager.Instance.SetUserCount(count);

            sender.transform.parent.gameObject.SetActive(false);
            // Destroy takes effect at the end of the frame, so the removed row is still a child in
            // the loop below; its own slot equals index, so it is not renamed.
            GameObject.Destroy(sender.transform.parent.gameObject);

            // Rows after the removed slot are renamed one lower so their names keep matching the
            // shifted slots.
            foreach (Transform tr in m_Grid.transform)
            {
                int tempindex = int.Parse(tr.name.Remove(0, 7));
                if (tempindex > index)
                {
                    tr.name = "Account" + (tempindex - 1);
                }
            }
            m_Grid.Reposition();//此方法将子对象重新排列，运算比较大
            // Background height is 134 plus 60 per account after the first, and the "Else" row
            // sits just below the last row: with 3 accounts the height is 254 and the y position
            // is -178.
            m_GridBg.localScale = new Vector3(500, 134 + (count - 1) * 60, 1);
            m_Else.localPosition = new Vector3(0, -58 - (count - 1) * 60, 0);

            if (isCurrent)
            {
                // With accounts left, slot 1 becomes current. With none left, the placeholder is
                // shown, the label becomes clickable again, the Control branch is run once as if
                // clicked to toggle the list state, and the control is hidden.
                if (count != 0)
                {
                    string useName = PlayerPrefsManager.Instance.GetUserName(1);
                    string pass = PlayerPrefsManager.Instance.GetPassword(1);
                    PlayerPrefsManager.Instance.SetUserName(useName);
                    PlayerPrefsManager.Instance.SetPassword(pass);
                    m_Account.text = useName;
                    m_UserName.enabled = false;
                }
                else
                {
                    m_Account.text = LocalizationManager.Instance.GetLocText("4-16-9");
                    m_UserName.enabled = true;
                    ClickEvent(m_Control.gameObject);
                    m_Control.gameObject.SetActive(false);
                }
            }

            for (int i = 1; i <= PlayerPrefsManager.Instance.GetUserCount(); i++)
            {
                Debug.LogError(PlayerPrefsManager.Instance.GetUserName(i));
            }
        }

        if (sender.name.Equals("UserName"))
        {
            m_AccountPanel.SetActive(false);

            m_NewAccount.text = "请输入账号";
            m_NewPsw.text = "请输入密码";
            m_NewPsw.password = false;
            m_AddAccountPanel.SetActive(true);
        }
        // Leaves the server view for the account panel: closes the dropdown, resets its sprite to
        // the closed name, and reloads the current account label.
        if (sender.name.Equals("ReturnBtn"))
        {
            m_Server.SetActive(false);
            m_StartGame.SetActive(false);
            m_BackPanel.SetActive(false);
            CloseAccount();
            m_Control.spriteName = "xiala";

            m_AccountPanel.SetActive(true);
            InitAccountPanel();
        }
    }

    /// <summary>
    /// Runs on every focus change of any watched input, so the three field values are read and both
    /// password hint texts are reset each time; only the hint objects' visibility depends on which
    /// field lost focus.
    /// </summary>
    protected override void SelectEvent(GameObject sender, bool selected)
    {
        string account = m_RegisterPanelAccount.text;
        string psw = m_RegisterPanelPsw.text;
        string confPsw = m_RegisterPanelConfPsw.text;

        string acSI = LocalizationManager.Instance.GetLocText("4-67-1");
        string acLS = LocalizationManager.Instance.GetLocText("4-67-2");
        string acFLC = LocalizationManager.Instance.GetLocText("4-67-3");
        string pwSI = LocalizationManager.Instance.GetLocText("4-67-4");
        string cpsSI = LocalizationManager.Instance.GetLocText("4-67-5");

        m_RegisterPanelPswTishi.text = pwSI;
        m_RegisterPanelConfPswTishi.text = cpsSI;

        if (sender.name.Equals("Input_Account") & !selected)//未输入账号焦点离开时触发事件 
        {
            // CheckAccount picks the hint text: "correct" hides the hint, and each other result
            // shows its own localized message.
            string accountState = CheckAccount(account);

            if (accountState == "correct")
            {
                (m_RegisterPanelAccountTishi.transform.parent).gameObject.SetActive(false);
            }
            else if (accountState == "illegal")
            {
                m_RegisterPanelAccountTishi.text = acSI;
                (m_RegisterPanelAccountTishi.transform.parent).gameObject.SetActive(true);
            }
            else if (accountState == "length")
            {
                m_RegisterPanelAccountTishi.text = acLS;
                (m_RegisterPanelAccountTishi.transform.parent).gameObject.SetActive(true);
            }
            else if (accountState == "first")
            {
                m_RegisterPanelAccountTishi.text = acFLC;
                (m_RegisterPanelAccountTishi.transform.parent).gameObject.SetActive(true);
            }

        }
        if (sender.name.Equals("Input_Password") & !selected)//未输入密码焦点离开时触发事件
        {
            // Valid passwords are 6 to 20 characters, e.g. "abc" has length 3 and shows the hint.
            // A valid password is also compared with the confirmation, but a mismatch is only
            // shown once the confirm field has had focus, so a user who has not reached it yet
            // sees no warning.
            int pswLength = m_RegisterPanelPsw.text.Length;
            if (pswLength >= 6 & pswLength <= 20)
            {
                (m_RegisterPanelPswTishi.transform.parent).gameObject.SetActive(false);
                if (psw == confPsw)
                {
                    (m_RegisterPanelConfPswTishi.transform.parent).gameObject.SetActive(false);
                }
                else if (confPswHasSelected)
                {
                    (m_RegisterPanelConfPswTishi.transform.parent).gameObject.SetActive(true);
                }
            }
            else
            {
                (m_RegisterPanelPswTishi.transform.parent).gameObject.SetActive(true);
            }

        }
        // Gaining focus only records that the confirm field was visited; losing focus compares it
        // with the password and shows or hides the mismatch hint.
        if (sender.name.Equals("Input_ConfirmPsw"))//未输入确认密码焦点离开时触发事件 
        {
            if (!selected)
            {
                if (psw == confPsw)
                {
                    (m_RegisterPanelConfPswTishi.transform.parent).gameObject.SetActive(false);
                }
                else
                {
                    (m_RegisterPanelConfPswTishi.transform.parent).gameObject.SetActive(true);
                }
            }
            else
            {
                confPswHasSelected = true;
            }
        }
    }

    /// <summary>
    /// Builds one row per saved account, from slot 1 to the count; with 0 accounts no rows are made
    /// but the list is still shown.
    /// </summary>
    public void ShowAccount()
    {
        int count = PlayerPrefsManager.Instance.GetUserCount();
        for (int i = 1; i <= count; i++)
        {
            GameObject tempGameObj = Instantiate(m_Account0) as GameObject;
            // The name "Account" plus the slot is what ClickEvent parses to find the entry for a
            // row and for its close button.
            tempGameObj.name = "Account" + i;
            // Assigning parent keeps the world transform, so scale and position are reset
            // afterwards to local identity values.
            tempGameObj.transform.parent = m_Grid.transform;
            tempGameObj.transform.localScale=Vector3.one;
            tempGameObj.transform.localPosition = Vector3.zero;
            foreach (Transform tr in tempGameObj.transform)
            {
                if (tr.gameObject.name.Equals("Label"))
                {
                    tr.gameObject.GetComponent<UILabel>().text = PlayerPrefsManager.Instance.GetUserName(i);
                }
                else if (tr.gameObject.name.Equals("Close_btn"))
                {
                    // The close button and the row each forward clicks to ClickEvent, which tells
                    // them apart by name ("Close_btn" and "Account" plus a slot).
                    tr.GetComponent<UIEventListener>().onClick += ClickEvent;

                }
            }
            tempGameObj.SetActive(true);

            tempGameObj.GetComponent<UIEventListener>().onClick += ClickEvent;
        }

        // The grid lays the new rows out on its next update; background and "Else" placement use
        // the same 134 + 60 per row and -58 - 60 per row formulas as in the close branch, e.g. 2
        // accounts give a height of 194 and a y position of -118.
        m_Grid.repositionNow = true;
        m_GridBg.localScale = new Vector3(500, 134 + (count - 1) * 60, 1);
        m_Else.localPosition = new Vector3(0, -58 - (count - 1) * 60, 0);
        m_Choose.SetActive(true);
        LocalizationManager.Instance.AUDIOCONFIG.PlayOnShotClipByNo("40");
    }

    /// <summary>
    /// Closes the dropdown list. Only active grid children are destroyed, and the clip played is
    /// chosen by its configured number.
    /// </summary>
    public void CloseAccount()
    {
        foreach (Transform tr in m_Grid.transform)
        {
            if (tr.gameObject.activeSelf)
            {
                GameObject.Destroy(tr.gameObject);
            }
        }
        m_Choose.SetActive(false);
        LocalizationManager.Instance.AUDIOCONFIG.PlayOnShotClipByNo("39");
    }

    /// <summary>
    /// Restores the protocol label to its normal color once the box is checked, which undoes the
    /// red that CommondRegister sets when the protocol is not accepted.
    /// </summary>
    public void PtcNormal()
    {
        if (m_RegisterPanelPtcCheckBox.isChecked)
        {
            m_RegisterPanelPtcLabel.color = new Color(70.0f / 255.0f, 41.0f / 255.0f, 22.0f / 255.0f, 1);
        }
    }

    public void ShowRegisterPanel()
    {
        m_AccountPanel.SetActive(false);
        m_RegisterPanel.SetActive(true);
        AdManager.Instance.AdWhenCustomEvent("5");
    }

    public void ShowRemindPanel()
    {
        m_AccountPanel.SetActive(false);
        m_RemindPanel.SetActive(true);
        AdManager.Instance.AdWhenCustomEvent("5");
    }

    public void ShowProtocolPanel()
    {
        m_RegisterPanel.SetActive(false);
        XMLManager.Instance.ProtocolContentXmlClass.Config();
        m_ProtocolPanelPtcLabel.text = m_ProtocolData;
        m_ProtocolPanel.SetActive(true);
    }
    /// <summary>
    /// Runs on a successful registration. It shows the stored current name and password and appends
    /// them as a new saved entry at count + 1, without searching for an existing entry with the
    /// same name.
    /// </summary>
    public void ShowResultPanel()
    {
        if (m_RegisterPanel.activeSelf)
        {
            m_RegisterPanel.SetActive(false);
        }
        if (m_RemindPanel.activeSelf)
        {
            m_RemindPanel.SetActive(false);
        }
        m_ResultPanel.SetActive(true);

        string account = PlayerPrefsManager.Instance.GetUserName();
        m_ResultPanelAccount.text = account;

        string password = PlayerPrefsManager.Instance.GetPassword();
        m_ResultPanelPsw.text = password;
        int a = PlayerPrefsManager.Instance.GetUserCount();

        a = a + 1;

        PlayerPrefsManager.Instance.SetUserCount(a);

        PlayerPrefsManager.Instance.SetUserName(a, account);

        PlayerPrefsManager.Instance.SetPassword(a, password);
    }

    public void CancleOneKeyRegister()
    {
        m_RemindPanel.SetActive(false);
        m_AccountPanel.SetActive(true);
    }

    /// <summary>
    /// Resets the register form: clears the inputs and hides all three hints. If the protocol box
    /// is unchecked, sending "OnClick" toggles it back, so the form reopens with the box checked.
    /// </summary>
    public void CancleRegister()
    {
        m_RegisterPanelAccount.text = string.Empty;
        m_RegisterPanelConfPsw.text = string.Empty;
        m_RegisterPanelPsw.text = string.Empty;
        (m_RegisterPanelAccountTishi.transform.parent).gameObject.SetActive(false);
        (m_RegisterPanelPswTishi.transform.parent).gameObject.SetActive(false);
        (m_RegisterPanelConfPswTishi.transform.parent).gameObject.SetActive(false);

        if (!m_RegisterPanelPtcCheckBox.isChecked)
        {
            m_RegisterPanelPtcCheckBox.SendMessage("OnClick");
        }

        m_RegisterPanel.SetActive(false);
        m_AccountPanel.SetActive(true);
    }

    public void LeaveProtocol()
    {
        m_ProtocolPanel.SetActive(false);
        m_RegisterPanel.SetActive(true);
        AdManager.Instance.AdWhenCustomEvent("5");
    }

    /// <summary>
    /// All four conditions are evaluated together: the account passes CheckAccount, the password
    /// has 6 to 20 characters, and the confirmation matches. If any fails, nothing happens here,
    /// and SelectEvent shows the hints. An unchecked protocol box only turns its label red.
    /// </summary>
    public void CommondRegister()
    {
        string account = m_RegisterPanelAccount.text;
        string psw = m_RegisterPanelPsw.text;
        string confPsw = m_RegisterPanelConfPsw.text;
        int pswLength = psw.Length;

        if (CheckAccount(account) == "correct" & pswLength >= 6 & pswLength <= 20 & confPsw == psw)
        {
            if (!m_RegisterPanelPtcCheckBox.isChecked)
            {
                m_RegisterPanelPtcLabel.color = Color.red;
                return;
            }
            // Access credentials and ids come from GameConfig. The request is sent through the
            // registration utility, and its outcome arrives later as a string in OnRegisterResult.
            string id = GameConfig.Instance.accessId;
            string pwd = GameConfig.Instance.accessPwd;
            string type = GameConfig.Instance.accessType;
            string seed = GameConfig.Instance.seed;
            string gid = GameConfig.Instance.gameId;
            string cid = GameConfig.Instance.channelId;
            PandaUtils.Instance.setDebugModel(GameConfig.Instance.DebugMode);
            PandaUtils.Instance.setRegisterService(GameConfig.Instance.Register_Server_Url);
            PandaUtils.Instance.commondRegister(account, psw, id, pwd, type, seed, gid, cid);
        }

    }

    /// <summary>
    /// Same configuration as CommondRegister but without an account or password; success likewise
    /// comes back as "Scuss" through OnRegisterResult.
    /// </summary>
    void OneKeyRegister()
    {
        string id = GameConfig.Instance.accessId;
        string pwd = GameConfig.Instance.accessPwd;
        string type = GameConfig.Instance.accessType;
        string seed = GameConfig.Instance.seed;
        string gid = GameConfig.Instance.gameId;
        string cid = GameConfig.Instance.channelId;

        PandaUtils.Instance.setDebugModel(GameConfig.Instance.DebugMode);
        PandaUtils.Instance.setRegisterService(GameConfig.Instance.Register_Server_Url);
        PandaUtils.Instance.oneKeyRegister(id, pwd, type, seed, gid, cid);
    }

    public void ConfirmSuc()
    {
        m_ResultPanel.SetActive(false);
        m_Account.text = PlayerPrefsManager.Instance.GetUserName();
        m_UserName.enabled = false;
        CloseAccount();
    }

    /// <summary>
    /// Reuses the account hint to show the failure text and puts focus back on the account input.
    /// </summary>
    public void RegisterFail()
    {
        string info = LocalizationManager.Instance.GetLocText("4-67-6");
        m_RegisterPanelAccountTishi.text = info;

        (m_RegisterPanelAccountTishi.transform.parent).gameObject.SetActive(true);
        m_RegisterPanelAccount.selected = true;
    }

    public void ShowChooseServerPanel()
    {
        StartCoroutine(DoRefreshServerMapping());
    }

    /// <summary>
    /// Switches to the start-game view: shows the animation panel and the enter button and hides
    /// the connecting indicator.
    /// </summary>
    public void ShowAniPanel()
    {
        mAnimationPanel.SetActive(true);
        m_LoginAnimationCtl.enabled = true;
        m_StartGame.SetActive(true);
        mBtnEnter.SetActive(true);
        mConnecting.SetActive(false);
    }

    /// <summary>
    /// Checks run in a fixed order: any character outside letters, digits and underscore gives
    /// "illegal"; then a length outside 6 to 25 gives "length"; then a first character outside the
    /// 52 letters gives "first". Examples: "ab-cdef" is "illegal", "abc" is "length", "1abcdef" is
    /// "first". An empty string returns "length" before account[0] is read.
    /// </summary>
    public string CheckAccount(string account)
    {
        string str = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ_0123456789";
        foreach (char c in account)
        {
            if (str.IndexOf(c.ToString()) == -1)
                return "illegal";
        }
        int length = account.Length;
        if (length < 6 | length > 25)
            return "length";
        if (str.Substring(0, 52).IndexOf(account[0]) == -1)
            return "first";
        return "correct";
    }

    /// <summary>
    /// Same as CheckAccount without the first-letter rule, so "1abcdef" returns "correct".
    /// </summary>
    public string CheckUserName(string account)
    {
        string str = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ_0123456789";
        foreach (char c in account)
        {
            if (str.IndexOf(c.ToString()) == -1)
                return "illegal";
        }
        int length = account.Length;
        if (length < 6 | length > 25)
            return "length";
        return "correct";
    }

    /// <summary>
    /// Downloads the server list XML. On a request error the failure text is shown and config stays
    /// empty, so nothing else changes. Otherwise the stored server list is cleared and refilled,
    /// and the screen switches to the server view.
    /// </summary>
    IEnumerator DoRefreshServerMapping()
    {
        string url_config = string.Empty;
        string fail = string.Empty;
        url_config = GameConfig.Instance.ServerUrl_CN;
        fail = GameConfig.Instance.Net_Connect_Fail_CN;

        WWW www = new WWW(url_config);

        yield return www;

        string config = string.Empty;

        if (www.error != null)
        {
            PromptManager.Instance.ShowText(fail);
        }
        else
        {
            config = www.text;
        }

        if (config != string.Empty)
        {
            var xmlDocument = new System.Xml.XmlDocument();
            xmlDocument.LoadXml(config);
            // Each Server node must carry all eight attributes, with id, port, state and index as
            // integers; these are read after the list has been cleared.
            var xNodeList = xmlDocument.SelectNodes("GameConfig/ServerListConfig/Server");
            GameConfig.Instance.ClearServerList();
            foreach (System.Xml.XmlNode node in xNodeList)
            {
                string ip = node.Attributes.GetNamedItem("ip").Value;
                int id = int.Parse(node.Attributes.GetNamedItem("id").Value);
                string name = node.Attributes.GetNamedItem("name").Value;
                string region = node.Attributes.GetNamedItem("region").Value;
                int port = System.Convert.ToInt32(node.Attributes.GetNamedItem("port").Value);
                int state = System.Convert.ToInt32(node.Attributes.GetNamedItem("state").Value);
                string stateName = node.Attributes.GetNamedItem("stateName").Value;
                int index = System.Convert.ToInt32(node.Attributes.GetNamedItem("index").Value);

                ServerInfo si = new ServerInfo();
                si.ip = ip;
                si.port = port;
                si.id = id;
                si.name = name;
                si.region = region;
                si.state = state;
                si.stateName = stateName;
                si.index = index;
                // Servers are stored under their "index" attribute, not their position in the
                // document.
                GameConfig.Instance.AddServerList(index, si);
            }

            m_AccountPanel.SetActive(false);
            m_AddAccountPanel.SetActive(false);
            m_Server.SetActive(true);
            m_BackPanel.SetActive(true);
            ShowAniPanel();


        }
    }

    /// <summary>
    /// Both branches call ShowLoginPanel(false), so the account panel is shown whatever the
    /// remember flags hold.
    /// </summary>
    private void ReadData()
    {
        if (PlayerPrefsManager.Instance.GetRemberPassword() == 1 && PlayerPrefsManager.Instance.GetRemberUserName() == 1)
        {
            ShowLoginPanel(false);
        }
        else
        {
            ShowLoginPanel(false);
        }
    }

    /// <summary>
    /// The flag is inverted relative to the panel: true hides the account panel, and false shows it
    /// and refreshes its label.
    /// </summary>
    private void ShowLoginPanel(bool show)
    {
        m_AccountPanel.SetActive(!show);
        if (!show)
        {
            InitAccountPanel();
        }
    }

    private void InitAccountPanel()
    {
        string userName = PlayerPrefsManager.Instance.GetUserName();
        // A single space counts as no account, because deletions store " " as the current name and
        // password.
        if (userName != string.Empty && userName != " ")
        {
            m_Account.text = userName;
            m_UserName.enabled = false;
            m_Control.gameObject.SetActive(true);
        }
        else
        {
            // With no current account the placeholder is shown, the UserName collider is enabled
            // so tapping opens the add-account panel, and the dropdown control is hidden.
            m_Account.text = LocalizationManager.Instance.GetLocText("4-16-9");
            m_UserName.enabled = true;
            m_Control.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Only toggles the account panel: true hides it.
    /// </summary>
    public void ShowChooseCharacterPanel(bool show)
    {
        m_AccountPanel.SetActive(!show);
    }

    /// <summary>
    /// Returns false once the choose-character flag has been saved, and true otherwise.
    /// </summary>
    private bool ShouldShowChooseCharacterPanel()
    {
        bool bShouldShow = true;
        if (PlayerPrefsManager.Instance.GetChooseCharacter())
            bShouldShow = false;

        return bShouldShow;
    }

    private void LoginStartGame()
    {
        PromptManager.Instance.ShowConnectToServer();
        Debug.LogError("RequireStartGame");
        RequireStartGame();
    }

    private void RequireStartGame()
    {
        StartGame();
    }

    private void MyAccount()
    {
        ShowLoginPanel(false);
    }

    /// <summary>
    /// Requires a non-empty stored name and password. If either is empty it only logs a warning;
    /// otherwise it starts the server list download.
    /// </summary>
    private void Login()
    {
        string userName = PlayerPrefsManager.Instance.GetUserName();
        string passWord = PlayerPrefsManager.Instance.GetPassword();
        if (userName.Length <= 0)
        {
            Debug.LogWarning("账号不能为空");
            return;
        }
        if (passWord.Length <= 0)
        {
            Debug.LogWarning("密码不能为空");
            return;
        }
        ShowChooseServerPanel();
    }

    /// <summary>
    /// Runs when the login state reports a failure. "this != null" uses Unity's destroyed-object
    /// equality, so a controller that is already destroyed ignores the event.
    /// </summary>
    public void LoginFail()
    {
        if (this != null)
        {
            // Stops the connection poll and clears its flags, so a later ConnectToServer starts
            // from a clean state.
            loginSend = false;
            check = false;
            checkIndex = 0;
            if (IsInvoking("CheckConnected"))
                CancelInvoke("CheckConnected");

            string curAccount = PlayerPrefsManager.Instance.GetUserName();
            mAnimationPanel.SetActive(true);
            m_AccountPanel.SetActive(false);
            mBtnEnter.SetActive(true);
            mConnecting.SetActive(false);
            // The failed account is removed from the saved list, and the next saved one, if any,
            // becomes current.
            DeleteAccount(curAccount);
        }
    }

    /// <summary>
    /// Posts the name and password as a form and starts the 4-second IfReceive timer alongside the
    /// request.
    /// </summary>
    IEnumerator CheckAcess(string uesName, string pass)
    {
        WWWForm wf = new WWWForm();
        wf.AddField("username", uesName);
        wf.AddField("password", pass);

        m_Receive = false;
        WWW www = new WWW("http://passport.example/v2/login", wf);
        StartCoroutine(IfReceive());
        yield return www;
        m_Receive = true;
        if (www.error != null)
        {
            PromptManager.Instance.Error(10004);
        }
        else
        {
            string str = www.text;

            // The code sits 10 characters after the start of the last "msgcode": 7 for the word
            // itself and 3 for the separator, as in msgcode":"1002, and 4 characters are taken.
            int start = str.LastIndexOf("msgcode");
            string s = str.Substring(start + 10, 4);
            switch (s)
            {
                //登录成功
                case "1002":
                    {
                        ShowChooseServerPanel();
                    }
                    break;
                // Both codes show the same error and remove the account from the saved list; any
                // other code does nothing.
                case "2002":
                    {
                        PromptManager.Instance.Error(70103);
                        DeleteAccount(uesName);
                        break;
                    }

                case "2003":
                    {
                        PromptManager.Instance.Error(70103);
                        DeleteAccount(uesName);
                        break;
                    }
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Only shows a prompt if no reply has arrived after 4 seconds; the request keeps running.
    /// </summary>
    IEnumerator IfReceive()
    {
        yield return new WaitForSeconds(4);
        if (!m_Receive)
        {
            string str = LocalizationManager.Instance.GetLocText("4-16-7");
            PromptManager.Instance.ShowText(str);
        }
    }

    /// <summary>
    /// Finds the first slot holding useName, shifts later slots down and lowers the count, as the
    /// close branch in ClickEvent does. If the name is not found the list is unchanged, but the
    /// current account is still cleared and then reset to slot 1.
    /// </summary>
    void DeleteAccount(string useName)
    {
        int count = PlayerPrefsManager.Instance.GetUserCount();
        int index = 0;
        for (int i = 1; i <= count; i++)
        {
            if (PlayerPrefsManager.Instance.GetUserName(i).Equals(useName))
            {
                index = i;
                break;
            }
        }
        if (index != 0)
        {
            for (int i = index; i < count; i++)
            {
                string useName1 = PlayerPrefsManager.Instance.GetUserName(i + 1);
                string pass = PlayerPrefsManager.Instance.GetPassword(i + 1);
                PlayerPrefsManager.Instance.SetUserName(i, useName1);
                PlayerPrefsManager.Instance.SetPassword(i, pass);
            }
            count--;
            PlayerPrefsManager.Instance.SetUserCount(count);
        }
        PlayerPrefsManager.Instance.SetUserName(" ");
        PlayerPrefsManager.Instance.SetPassword(" ");

        // With accounts left, slot 1 becomes current; with none, the placeholder is shown and the
        // Control click branch is run once before the control is hidden.
        if (count != 0)
        {
            string useName1 = PlayerPrefsManager.Instance.GetUserName(1);
            string pass = PlayerPrefsManager.Instance.GetPassword(1);
            PlayerPrefsManager.Instance.SetUserName(useName1);
            PlayerPrefsManager.Instance.SetPassword(pass);
            m_Account.text = useName1;
            m_UserName.enabled = false;
        }
        else
        {
            m_Account.text = LocalizationManager.Instance.GetLocText("4-16-9");
            m_UserName.enabled = true;
            ClickEvent(m_Control.gameObject);
            m_Control.gameObject.SetActive(false);

        }

        // Resets the add-account inputs to their placeholders with password masking off.
        m_NewAccount.text = "请输入账号";
        m_NewPsw.text = "请输入密码";
        m_NewPsw.password = false;


    }

    /// <summary>
    /// ShowLoginPanel(true) hides the account panel.
    /// </summary>
    private void Cancel()
    {
        ShowLoginPanel(true);
    }

    /// <summary>
    /// Debounced: a second call within mClickStateResetTime seconds is ignored.
    /// </summary>
    public void StartGame()
    {
        if (!mHasClickStartGame)
        {
            mHasClickStartGame = true;
            Invoke("ResetClickState", mClickStateResetTime);
            ConnectToServer();
        }
    }

    private void ResetClickState()
    {
        mHasClickStartGame = false;
    }

    private void ConnectToServer()
    {
        mBtnEnter.SetActive(false);
        mConnecting.SetActive(true);
        Debug.LogError("发送连接服务器");
        // Clears the per-attempt state and recreates the socket. A pending poll is cancelled
        // before a new one is scheduled, so only one poll chain runs.
        loginSend = false;
        checkIndex = 0;
        Client.Instance().CloseSocket();
        Client.Instance().Connect();
        if (IsInvoking("CheckConnected"))
            CancelInvoke("CheckConnected");
        check = true;
        Invoke("CheckConnected", 1.0f);
    }

    public void StopCheckConnected()
    {
        check = false;
    }

    /// <summary>
    /// Polling state: check enables the poll, loginSend records that this connection already sent
    /// its login, and checkIndex counts polls that found the socket not yet connected.
    /// </summary>
    bool check = false;
    bool loginSend = false;
    int checkIndex = 0;

    /// <summary>
    /// Once connected it sends the login with the stored name and password once and stops polling.
    /// While disconnected it reschedules itself each second: polls at 1 to 6 seconds raise
    /// checkIndex from 0 to 6, and the poll at about 7 seconds sees 6 &gt; 5, shows the failure
    /// text and restores the enter button.
    /// </summary>
    void CheckConnected()
    {
        if (check)
        {
            if (UnitySocket.Instance.Connected)
            {
                if (!loginSend)
                {

                    string userName = PlayerPrefsManager.Instance.GetUserName();
                    string passWord = PlayerPrefsManager.Instance.GetPassword();
                    Debug.LogError("发送登陆请求");
                    InfoCollectionManager.Instance.LoginBegin();
                    LoginGameState.Instance.SendLoginMessage(userName, passWord);
                    CancelInvoke("CheckConnected");
                    loginSend = true;
                }
            }
            else
            {
                if (checkIndex > 5)
                {
                    PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-26-7"));
                    mBtnEnter.SetActive(true);
                    mConnecting.SetActive(false);
                    check = false;
                    checkIndex = 0;
                    CancelInvoke("CheckConnected");
                }
                else
                {
                    checkIndex++;
                    Invoke("CheckConnected", 1.0f);
                }
            }
        }
        else
        {
            CancelInvoke("CheckConnected");
        }
    }

    /// <summary>
    /// Drops the panel and widget references and undoes all four subscriptions made in Start.
    /// </summary>
    public override void ClearUIReferences()
    {
        mBtnEnter = null;
        mConnecting = null;

        m_AccountPanel = null;
        m_AddAccountPanel = null;
        m_BackPanel = null;
        m_LoginPanel = null;
        m_ProtocolPanel = null;
        m_RegisterPanel = null;
        m_RemindPanel = null;
        m_ResultPanel = null;
        m_RegisterPanelAccount = null;
        m_RegisterPanelPsw = null;
        m_RegisterPanelConfPsw = null;
        m_RegisterPanelAccountTishi = null;
        m_RegisterPanelPswTishi = null;
        m_RegisterPanelConfPswTishi = null;
        m_ResultPanelAccount = null;
        m_ResultPanelPsw = null;
        m_ProtocolPanelPtcLabel = null;
        m_SaveAccountCheckBox = null;
        m_SavePasswordCheckBox = null;
        m_RegisterPanelPtcCheckBox = null;
        m_RegisterPanelPtcLabel = null;
        m_LoginAnimationCtl = null;
        m_StartGame = null;
        m_Choose = null;
        m_Account = null;
        m_NewAccount = null;
        m_NewPsw = null;
        m_Control = null;
        m_Grid = null;
        m_GridBg = null;
        m_Account0 = null;
        m_Else = null;
        m_UserName = null;
        m_Server = null;
        InteractiveManager.Instance.RemoveEventHandler(OnRegisterResult);
        LoginGameState.Instance.m_UserFirstLogin -= new UserFirstLogin(UserFirstLogin);
        LoginGameState.Instance.mLoginFail -= new LoginFail(LoginFail);
        PlatformFactory.Instance.RemoveEventListener("Platform_Return_Event", OnLoginResult);
    }

    /// <summary>
    /// Stores m_CharacterGender, which is 1 unless changed on this instance.
    /// </summary>
    public void SaveGender()
    {
        PlayerPrefsManager.Instance.SetCharacterGender(m_CharacterGender);
    }

    public void SaveName()
    {

    }

    public void SaveChooseCharacter()
    {
        PlayerPrefsManager.Instance.SetChooseCharacter(true);
    }

    /// <summary>
    /// Handler for the first-login event; the null check skips a destroyed controller, and
    /// otherwise the account panel is hidden.
    /// </summary>
    public void UserFirstLogin()
    {
        if (this != null)
            ShowChooseCharacterPanel(true);
    }
    static Dictionary<string, int> jm;

}
