/*
 * Plays an opening sequence of captions. Each label in TEXTS fades in, stays for its DURATIONS
 * entry, and is hidden when the next one starts; a full-screen movie plays after the first
 * caption. The sequence ends when all captions have been shown or JumpToNext is called from
 * outside, and then the requests for leaving the story are sent. Timing runs on Invoke, so
 * cancelling the pending Loop and ShowNext calls stops it. DURATIONS needs at least as many
 * entries as TEXTS.
 */
using UnityEngine;

public class SimMovieController : MonoBehaviour {

  

    public GameObject ROOT;
    public UILabel[] TEXTS;
    public UISprite Bg;
  
    public float[] DURATIONS;

    /// <summary>
    /// 当前显示的字体索引
    /// </summary>
    private int curIndex = 0;
    /// <summary>
    /// 是否已经跳转
    /// </summary>
    private bool hasJump = false;
    /// <summary>
    /// 计数-跳出loop
    /// </summary>
    private int iCount = 0;
    /// <summary>
    /// 字体当前alpha值
    /// </summary>
    private float cur;
    private string MovieUrl = "openning.mp4";
    private Color co = new Color(1, 1, 1, 0);
    private Color cf = new Color(1, 1, 1, 1);
    /// <summary>
    /// loop count: loopCount*0.02 = time seconds
    /// </summary>
    private int loopCount = 100;

    private float step = 0.01f;

    private float target = 1;

    void Start () {
        Init();
        Play();
    }

    void Play()
    {
        PlayNext();
	}

    /// <summary>
    /// 初始化UI相关设置
    /// </summary>
    private void Init()
    {
        //设置字体全透明
        for (int i = 0; i < TEXTS.Length; i++)
        {
            TEXTS[i].color = co;
        }
        ROOT.SetActive(true);
    }

    private void PlayNext()
    {
        if (curIndex < 0)
        {
            Debug.LogError("curIndex < 0");
            return;
        }
        // Running past the last caption ends the sequence the same way a skip does.
        if (curIndex >= TEXTS.Length)
        {
            JumpToNext();
        }
        else
        {
            //重置上一个字幕
            if (curIndex > 0)
            {
                TEXTS[curIndex - 1].color = co;
            }
            //显示这一个字幕
            StartLoop();
        }
    }

    /// <summary>
    /// 执行跳转到主城
    /// </summary>
    public void JumpToNext()
    {
        // hasJump makes the ending run once, whether reached by finishing or by the skip button.
        if (hasJump)
        {
            return;
        }
        hasJump = true;
        CancelInvoke("Loop");
        CancelInvoke("ShowNext");
        FightProxy.Instance.RealSend(1, 1, 1, string.Empty);
        UserGuide.Instance.MarkAndUpdateStep(UserGuide.STEP.S01_MovieScene);
        CarbonStarManager.Instance.SendCarbonStarsReq();
        AdManager.Instance.AdWhenCustomEvent("3");
    }

    private void MainCityResReady()
    { 
        SwitchLevel.Instance.Switch("MainCity");
    }

    /// <summary>
    /// 字体独立显示一定时间
    /// </summary>
    private void ShowTEXT()
    {
        this.Invoke("ShowNext", DURATIONS[curIndex]);
    }

    /// <summary>
    /// 切换显示下一条文本
    /// </summary>
    private void ShowNext()
    {
        // The full-screen movie starts once, when the first caption's hold time ends.
        if (curIndex == 0)
        {
            Handheld.PlayFullScreenMovie(MovieUrl, Color.black, FullScreenMovieControlMode.Hidden);
        }
        curIndex++;
        if (curIndex == 0)
        {
            //重置上一个字幕
            if (curIndex > 0)
            {
                TEXTS[curIndex - 1].color = co;
            }
        }
        else
        {
            PlayNext();
        }
    }

    /// <summary>
    /// Loop reads alpha straight from the label, which Init or PlayNext has already set to zero.
    /// </summary>
    private void StartLoop()
    {
        this.iCount = loopCount;
        cur = 0;
        target = 1;
        CancelInvoke("Loop");
        Loop();
    }

    /// <summary>
    /// Each call adds step to alpha and reschedules itself 0.02 s later. With step 0.01, a caption
    /// needs about 100 calls, roughly two seconds, to reach full opacity; then ShowTEXT starts its
    /// hold time.
    /// </summary>
    void Loop()
    {
        if (TEXTS[curIndex].color.a + step > 1)
        {
            TEXTS[curIndex].color = cf;
            ShowTEXT();        
            return;
        }
        iCount++;
        Color c = TEXTS[curIndex].color;
        Color temp = new Color(c.r, c.g, c.b, c.a + step);
        TEXTS[curIndex].color = temp;
        Invoke("Loop", 0.02f);
    }


    private void PlayMovie()
    {
        Handheld.PlayFullScreenMovie(MovieUrl, Color.black, FullScreenMovieControlMode.Hidden);
        MovieEndEvent();
    }
    
    private void MovieEndEvent()
    {
        PlayNext();
    }

    private void ShowBlackBg()
    {
        Bg.gameObject.SetActive(true);
    }
}
