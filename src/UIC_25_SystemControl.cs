/*
 * Drives the system settings panel: on Start it reads the stored music and sound volumes into two
 * sliders, then hooks the sliders so each change is saved through PlayerPrefsManager, and music
 * changes also go to the scene audio right away. initInfo, run once from Start, sizes the panel by
 * whether a stored user name exists and shows or hides the exchange entry from the game config.
 * Clicks are routed by the sender's name to opening the official site, returning to login,
 * requesting the notice, stepping a slider by 0.2, or hiding the panel.
 */
using UnityEngine;

public class UIC_25_SystemControl : UIC
{
    //系统设置面板
    public UISlider SliderMusic;
    public UISlider SliderSound;
    /// <summary>
    /// 账号信息相关的几个显示
    ///
    /// </summary>
    public GameObject Info;
    public UILabel Account;
    public UILabel Psw;
    public Transform Bg;
    public Transform Btns;
    public GameObject Guan;
    public AudioSource musicBg;
    /// <summary>
    /// Cached in Start and used there to read the saved volumes; the slider handlers go to
    /// PlayerPrefsManager.Instance directly instead.
    /// </summary>
    PlayerPrefsManager ppm;

    void OnDestroy()
    {
        SliderMusic = null;
        SliderSound = null;
        musicBg = null;
        Guan = null;
        ppm = null;
    }
    void Start()
    {
        this.ppm = PlayerPrefsManager.Instance;
        initInfo();
        // The volumes are set before the change handlers are attached, so restoring them here does
        // not run musicBarChanger or soundBarChanger.
        SliderMusic.sliderValue = this.ppm.GetMusicVoume();
        SliderSound.sliderValue = this.ppm.GetSoundVoume();
        SliderMusic.onValueChange = this.musicBarChanger;
        SliderSound.onValueChange = this.soundBarChanger;
    }

    public override void Enter()
    {
        base.Enter();
    }

    public override void Exit()
    {
        base.Exit();
    }

    protected override void OnEnter()
    {
        base.OnEnter();
    }

    protected override void OnExit()
    {
        base.OnExit();
    }

    public override void NotifyOnClick(GameObject sender)
    {
        base.NotifyOnClick(sender);
        switch (sender.name)
        {
            case "BtnMainWeb":
                {
                    Application.OpenURL(GameConfig.Instance.officialURL);
                }
                break;
            case "BackToLogin":
                {
                    Client.Instance().BackToLogin();
                }
                break;
            case "BtnNotice":
                {
                    //获取公告	
                    ChatState.Instance.ReQuestNotice();
                }
                break;
            case "BtnAddMusic":
                {
                    this.SliderMusic.sliderValue += 0.2f;
                }
                break;
            case "BtnSubMusic":
                {
                    this.SliderMusic.sliderValue -= 0.2f;
                }
                break;
            case "BtnAddSound":
                {
                    this.SliderSound.sliderValue += 0.2f;
                }
                break;
            case "BtnSubSound":
                {
                    this.SliderSound.sliderValue -= 0.2f;
                }
                break;
            case "BtnBack":
                {
                    // Both the back button and the background mask close the panel by deactivating
                    // its own object, not through a parent switch.
                    this.gameObject.SetActive(false);
                }
                break;
            case "BgMarsk":
                {
                    this.gameObject.SetActive(false);
                }
                break;
        }
    }
    void musicBarChanger(float value)
    {
        PlayerPrefsManager.Instance.SetMusicVolume(value);
        // Music volume is applied to the playing scene audio as well as saved; sound volume is
        // only saved.
        SceneAudioManager.Instance.ChangeAudioVolume(value);
    }
    void soundBarChanger(float value)
    {
        PlayerPrefsManager.Instance.SetSoundVolume(value);
    }
    //初始化帐号信息
    void initInfo()
    {
        //檢測是否開啟帐号
        string userName = PlayerPrefsManager.Instance.GetUserName();
        // Any value other than the empty string, null included, counts as a stored account here.
        if (userName != string.Empty)
        {
            // With an account the background is 150 units taller (640 against 490) and the buttons
            // sit 150 lower (-330 against -180), leaving room for the account and password labels.
            Bg.localScale = new Vector3(580f, 640f, 1f);
            Btns.localPosition = new Vector3(0f, -330f, 0f);
            Account.text = userName;
            Psw.text = PlayerPrefsManager.Instance.GetPassword();
            Info.SetActive(true);
        }
        else
        {
            Bg.localScale = new Vector3(580f, 490f, 1f);
            Btns.localPosition = new Vector3(0f, -180f, 0f);
            Info.SetActive(false);
        }
        string isOpen = GameConfig.Instance.mOpenExchange;
        // Only the strings "1" and "0" change Guan; any other value leaves it in whatever state
        // the scene gave it.
        if (isOpen.Equals("1"))
        {
            Guan.SetActive(true);
        }
        else if (isOpen.Equals("0"))
        {
            Guan.SetActive(false);
        }
    }
}
