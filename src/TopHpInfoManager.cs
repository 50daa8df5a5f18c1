/*
 * Drives the top-of-screen fight UI as a scene singleton. For fight types 1 to 3 it switches
 * between the normal info and boss HP bars and plays a wave banner that grows, holds, fades and
 * then fires a one-shot callback. For type 4 (arena) it runs a staged sequence. Init fills both
 * progress icons and subscribes to opponent-progress message 45140. ShowVS slides the versus cards
 * in and, against a real opponent, polls mArenaStart. StartArenaFight runs a 3-2-1-ready-go
 * countdown through Show321, OnScaleComplete and IShow321, then starts the robot or the periodic
 * progress upload. SetArenaOver sets mFightIsOver, which freezes slider updates, then chains
 * animation coroutines ending in a result panel or a scene switch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TopHpInfoManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, so it points at the most recently awakened
    /// instance.
    /// </summary>
    public static TopHpInfoManager Instance;
    public GameObject NomalInfo;
    public GameObject BossHp;
    public UIPanel WavePanel;
    public UILabel mWaveLabel;

    public GameObject mPuse;

    /// <summary>
    /// Set true only by SetArenaOver. After that SetMySlider and SetOtherSlider return early and
    /// SendMyProgress stops rescheduling itself.
    /// </summary>
    private bool mFightIsOver;

    public GameObject mArenaTop;

    public UISprite mMyIcon;
    public UISlider mMySlider;
    private float mMyPercent;
    public UISprite mOtherIcon;
    public UISlider mOtherSlider;
    private float mOtherPercent;

    public UISprite mChuanghu;
    public UISprite mCryAnimation;
    public UISprite mCryOver;
    public GameObject mLilisi;
    public UISprite mXinAnimation;
    public UISprite mYanAnimation;

    public GameObject mArenaVS;
    public GameObject mMyVSInfo;
    public UISprite mMyVSIcon;
    public UILabel mMyVSName;
    public UILabel mMyVSServer;
    private Vector3 mMyVSInfoStartPos;
    public GameObject mOtherVSInfo;
    public UISprite mOtherVSIcon;
    public UILabel mOtherVSName;
    public UILabel mOtherVSServer;
    private Vector3 mOtherVSInfoStartPos;
    /// <summary>
    /// A value of 0 means no robot icon has been picked yet. Init and ShowVS both pick it at most
    /// once and reuse it, so the top bar and the versus card show the same robot.
    /// </summary>
    private int mRobotIcon;

    public GameObject mV;
    private Vector3 mVStartPos;
    public GameObject mS;
    private Vector3 mSStartPos;


    public GameObject mArenaReadyShow;
    public GameObject m3;
    public GameObject m2;
    public GameObject m1;
    public GameObject mReady;
    public GameObject mGo;
    public GameObject mBg;
    /// <summary>
    /// Counts finished countdown scale tweens. IShow321 maps 1 to 4 onto the next countdown object
    /// and 5 onto starting the fight. It is never reset in this class.
    /// </summary>
    private int mReadyIndex;

    private bool mArenaWin;

    /// <summary>
    /// This class only resets it to false in Awake and reads it in CheckCanStart; the countdown
    /// waits until it becomes true.
    /// </summary>
    public bool mArenaStart;

    public GameObject mArenaResult;
    public GameObject mWin;
    public GameObject mLose;
    public GameObject mWLBg;
    public ArenaFightResult mArenaFightResult;

    private int mCurrentStage;
    private int mCurrentRank;
    private int mHistoryStage;
    private int mHistoryRank;
    private int mDaimond;

    private Vector3 mLilisiEndPos;

    /// <summary>
    /// The icons travel exactly 240 units per full bar. The left icon goes from x=-300 to
    /// -300+240=-60, which matches mMyIconEnd. The right icon goes from x=175 to 175-240=-65, which
    /// matches mOtherIconEnd.
    /// </summary>
    private Vector3 mMyIconStart = new Vector3(-300, -47, 0);
    private Vector3 mMyIconEnd = new Vector3(-60, -47, 0);
    private Vector3 mOtherIconStart = new Vector3(175, -40, 0);
    private Vector3 mOtherIconEnd = new Vector3(-65, -40, 0);

    /// <summary>
    /// Stored by ShowWave and invoked at most once, by TweenAlhpa when the fade ends, then cleared.
    /// A second ShowWave before that replaces the pending callback.
    /// </summary>
    private WaveShowEndCallBack mWaveShowEndCallBack;
    public delegate void WaveShowEndCallBack();
    /// <summary>
    /// Hides every panel before Init, so only the panel for the current fight type ends up visible.
    /// </summary>
    void Awake()
    {
        Instance = this;
        mArenaStart = false;
        NomalInfo.SetActive(false);
        BossHp.SetActive(false);
        WavePanel.gameObject.SetActive(false);
        mArenaTop.SetActive(false);

        mFightIsOver = false;

        Init();
    }
    /// <summary>
    /// Types 1 to 3 just show the normal bar. Type 4 hides pause, sets both arena icons, zeroes
    /// both sliders and subscribes to opponent progress. Any other type changes nothing.
    /// </summary>
    public void Init() 
    {
        if (FightProxy.Instance.FightType == 1 || FightProxy.Instance.FightType == 2 || FightProxy.Instance.FightType == 3)
        {
            NomalInfo.SetActive(true);
        }
        else if (FightProxy.Instance.FightType == 4) 
        {
            mPuse.SetActive(false);
            // Only this lookup is null-checked. The opponent lookups below dereference the result
            // directly.
            HeroResData hero = XMLManager.Instance.HeroResXmlClass.GetHeroItemData(RoleDataService.Instance.M_RoleData.m_IconName);
            if (hero != null)
            {
                mMyIcon.spriteName = hero.IPSN;
            }
            mMySlider.sliderValue = 0;

            // An empty CompetitorIcon means a robot opponent, shown with one of six fixed hero
            // ids. Random.Range with int bounds excludes the upper bound, so the index is 0 to 5.
            if (FightProxy.Instance.CompetitorIcon != string.Empty)
            {
                hero = XMLManager.Instance.HeroResXmlClass.GetHeroItemData(FightProxy.Instance.CompetitorIcon);
                mOtherIcon.spriteName = hero.IPSN;
            }
            else
            {
                if (mRobotIcon == 0)
                {
                    List<int> iconList = new List<int>();
                    iconList.Add(1101001);
                    iconList.Add(1101002);
                    iconList.Add(1101003);
                    iconList.Add(1101004);
                    iconList.Add(1101005);
                    iconList.Add(1101006);
                    int randomIndex = Random.Range(0, iconList.Count);
                    mRobotIcon = iconList[randomIndex];
                }
                hero = XMLManager.Instance.HeroResXmlClass.GetHeroItemData(mRobotIcon.ToString());
                mOtherIcon.spriteName = hero.IPSN;
            }
            mOtherSlider.sliderValue = 0;

            // Removed again in OnDestroy, so the dispatcher stops calling into this object once it
            // is destroyed.
            Client.NetMessageDispather.addEventListener(45140, ServerArenaFightPercent);
        }
    }

    /// <summary>
    /// Handles opponent progress from the server. The schedule text is parsed as a fraction, for
    /// example "0.35", and forwarded to SetOtherSlider. Text that is not a number makes float.Parse
    /// throw before the slider changes.
    /// </summary>
    private void ServerArenaFightPercent(int messageId, object args) 
    {
        GymScheduleResp rsp = (GymScheduleResp)args;
        string msg = rsp.getShedule();
        Debug.LogError("接收对方竞技场进度:" + msg);

        var percent = float.Parse(msg);
        SetOtherSlider(percent);
    }
    /// <summary>
    /// Fills the versus cards with the same icon rules as Init. It falls back to localized text
    /// "1-1-1004" when the role name is empty, then animates the cards into place.
    /// </summary>
    public void ShowVS() 
    {
        mArenaVS.SetActive(true);

        HeroResData hero = XMLManager.Instance.HeroResXmlClass.GetHeroItemData(RoleDataService.Instance.M_RoleData.m_IconName);
        if (hero != null)
        {
            mMyVSIcon.spriteName = hero.IPSN;
        }
        if (RoleDataService.Instance.M_RoleData.m_RoleName == string.Empty)
        {
            mMyVSName.text = LocalizationManager.Instance.GetLocText("1-1-1004");
        }
        else 
        {
            mMyVSName.text = RoleDataService.Instance.M_RoleData.m_RoleName;
        }
        mMyVSServer.text = GameConfig.Instance.GAME_SERVER_NAME_VS;

        if (FightProxy.Instance.CompetitorIcon != string.Empty)
        {
            hero = XMLManager.Instance.HeroResXmlClass.GetHeroItemData(FightProxy.Instance.CompetitorIcon);
            mOtherVSIcon.spriteName = hero.IPSN;
        }
        else
        {
            if (mRobotIcon == 0)
            {
                List<int> iconList = new List<int>();
                iconList.Add(1101001);
                iconList.Add(1101002);
                iconList.Add(1101003);
                iconList.Add(1101004);
                iconList.Add(1101005);
                iconList.Add(1101006);
                int randomIndex = Random.Range(0, iconList.Count);
                mRobotIcon = iconList[randomIndex];
            }
            hero = XMLManager.Instance.HeroResXmlClass.GetHeroItemData(mRobotIcon.ToString());
            mOtherVSIcon.spriteName = hero.IPSN;
        }
        mOtherVSName.text = FightProxy.Instance.CompetitorName;
        mOtherVSServer.text = FightProxy.Instance.CompetitorServer;

        // Saves the resting positions before offsetting, so the tweens return each card to where
        // it was laid out. The own card starts 300 units above and the opponent card 300 units
        // below.
        mMyVSInfoStartPos = mMyVSInfo.transform.position;
        mOtherVSInfoStartPos = mOtherVSInfo.transform.position;
        mMyVSInfo.transform.position += new Vector3(0, 300, 0);
        mOtherVSInfo.transform.position += new Vector3(0, -300, 0);

        iTween.MoveTo(mMyVSInfo, iTween.Hash("time", 0.7f, "position", mMyVSInfoStartPos, "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.easeInOutExpo));
        iTween.MoveTo(mOtherVSInfo, iTween.Hash("time", 0.7f, "position", mOtherVSInfoStartPos, "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.easeInOutExpo));

        mVStartPos = mV.transform.position;
        mSStartPos = mS.transform.position;

        // V enters from lower-left and S from upper-right over 0.6s, finishing just before the
        // 0.7s card tweens.
        mV.transform.position += new Vector3(-200, -150, 0);
        mS.transform.position += new Vector3(200, 150, 0);
        iTween.MoveTo(mV, iTween.Hash("time", 0.6f, "position", mVStartPos, "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.easeInOutExpo));
        iTween.MoveTo(mS, iTween.Hash("time", 0.6f, "position", mSStartPos, "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.easeInOutExpo));

        // Only a real opponent (IsRobot 0) triggers the wait message and the start polling. For
        // other values this method does not call StartArenaFight itself.
        if (FightProxy.Instance.IsRobot == 0)
        {
            StartCoroutine(DelaySendWait());
        }
    }
    /// <summary>
    /// Uploads own progress as killed over total enemies, for example 3 of 10 gives "0.3". The
    /// float cast avoids integer division. WaitForSeconds counts scaled time, so 2*timeScale is
    /// about 2 real seconds: at timeScale 2 it waits 4 scaled seconds. The flag is checked before
    /// the wait, so one upload can still follow SetArenaOver.
    /// </summary>
    IEnumerator SendMyProgress() 
    {
        if (!mFightIsOver) 
        {
            yield return new WaitForSeconds(2 * Time.timeScale);
            var myProgress = (EnemyItemManager.m_Instence.mArenaEnemyDie / (float)EnemyItemManager.m_Instence.mArenaEnemyTotal);
            FightProxy.Instance.SendArenaFightPercent(myProgress.ToString());
            StartCoroutine(SendMyProgress());
        }
    }
    /// <summary>
    /// Waits one second, tells the server this side is ready, then starts polling for the go-ahead.
    /// </summary>
    IEnumerator DelaySendWait() 
    {
        yield return new WaitForSeconds(1);
        FightProxy.Instance.SendArenaFightWait();
        StartCoroutine(CheckCanStart());
    }

    /// <summary>
    /// Re-checks mArenaStart once per second by starting a fresh coroutine each time, rather than
    /// looping inside one.
    /// </summary>
    IEnumerator CheckCanStart() 
    {
        yield return new WaitForSeconds(1);
        if (!mArenaStart)
        {
            StartCoroutine(CheckCanStart());
        }
        else 
        {
            StartArenaFight();
        }
    }
    /// <summary>
    /// Slides both cards 800 units off-screen from wherever they are now. Delay321 waits 0.6s so
    /// the 0.5s tweens finish before the VS panel is hidden.
    /// </summary>
    public void StartArenaFight() 
    {
        iTween.MoveTo(mMyVSInfo, iTween.Hash("time", 0.5f, "position", mMyVSInfo.transform.position + new Vector3(0, 800, 0), "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.easeInOutExpo));
        iTween.MoveTo(mOtherVSInfo, iTween.Hash("time", 0.5f, "position", mOtherVSInfo.transform.position + new Vector3(0, -800, 0), "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.easeInOutExpo));

        StartCoroutine(Delay321());
    }

    /// <summary>
    /// Swaps the versus panel for the arena top bar and the countdown display, then starts at m3.
    /// </summary>
    IEnumerator Delay321() 
    {
        yield return new WaitForSeconds(0.6f);
        mArenaTop.SetActive(true);
        mArenaVS.SetActive(false);
        mArenaReadyShow.SetActive(true);

        Show321(m3);

    }

    /// <summary>
    /// Scales the object to 1 over 0.3s. iTween then calls OnScaleComplete on this gameObject with
    /// the same object, which advances the countdown.
    /// </summary>
    private void Show321(GameObject go) 
    {
        go.SetActive(true);
        iTween.ScaleTo(go, iTween.Hash("time", 0.3f, "scale", new Vector3(1, 1, 1), "oncomplete", "OnScaleComplete", "oncompleteparams", go, "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Increments before the one-second wait, so after m3's tween IShow321 sees 1 and shows m2.
    /// </summary>
    private void OnScaleComplete(GameObject go) 
    {
        mReadyIndex ++;

        StartCoroutine(IShow321());
    }

    /// <summary>
    /// Shows each step for about one second and hides the previous one: m3, then m2, m1, mReady,
    /// mGo. Steps 1 to 4 call Show321 again, which later increments the index. Step 5 does not, so
    /// the chain ends there.
    /// </summary>
    IEnumerator IShow321() 
    {
        yield return new WaitForSeconds(1);
        GameObject go = null;
        if (mReadyIndex == 1)
        {
            m2.SetActive(true);
            m3.SetActive(false);
            go = m2;
            Show321(go);
        }
        else if (mReadyIndex == 2)
        {
            m1.SetActive(true);
            m2.SetActive(false);
            go = m1;
            Show321(go);
        }
        else if (mReadyIndex == 3)
        {
            mReady.SetActive(true);
            m1.SetActive(false);
            go = mReady;
            Show321(go);
        }
        else if (mReadyIndex == 4)
        {
            mGo.SetActive(true);
            mReady.SetActive(false);
            go = mGo;
            Show321(go);
        }
        else if (mReadyIndex == 5)
        {
            mGo.SetActive(false);
            // Against a robot, ArenaRobotControl is added with RobotTime. Otherwise the progress
            // upload loop starts. In both cases enemies begin attacking afterwards.
            if (FightProxy.Instance.IsRobot == 1)
            {
                ArenaRobotControl arc = this.gameObject.AddComponent<ArenaRobotControl>();
                arc.Init(FightProxy.Instance.RobotTime);
            }
            else 
            {
                StartCoroutine(SendMyProgress());
            }

            EnemyItemManager.m_Instence.enemyStartAttack();
        }
    }

    /// <summary>
    /// Updates own progress unless the fight is over. The stored value is clamped to 1 and the icon
    /// x is -300 + 240 × percent, so 0.5 gives -180. The win check uses the unclamped argument, so
    /// any value of 1 or more reports a win through ArenaWinorLose(true).
    /// </summary>
    public void SetMySlider(float percent) 
    {
        if (mFightIsOver) 
        {
            return;
        }

        mMyPercent = percent;
        if (mMyPercent > 1)
        {
            mMyPercent = 1;
        }
       
        mMySlider.foreground.GetComponent<UISprite>().fillAmount = mMyPercent;
        var offsetX = 240 * mMyPercent;
        var worldPos = mMyIconStart + new Vector3(offsetX, 0, -30);
        mMyIcon.transform.parent.parent.localPosition = worldPos;

        if (percent >= 1)
        {
            EnemyItemManager.m_Instence.ArenaWinorLose(true);
        }
    }
    /// <summary>
    /// Mirrors SetMySlider leftwards: x = 175 - 240 × percent, so 0.25 gives 115. Reaching 1 here
    /// does not report any result.
    /// </summary>
    public void SetOtherSlider(float percent) 
    {
        if (mFightIsOver)
        {
            return;
        }

        mOtherPercent = percent;
        if (mOtherPercent > 1)
        {
            mOtherPercent = 1;
        }
        
        mOtherSlider.foreground.GetComponent<UISprite>().fillAmount = mOtherPercent;
        var offsetX = -240 * mOtherPercent;
        var worldPos = mOtherIconStart + new Vector3(offsetX, 0, -30);
        mOtherIcon.transform.parent.parent.localPosition = worldPos;

    }
    /// <summary>
    /// Sets mFightIsOver first, so late network or kill updates no longer move the sliders. The
    /// winner's bar then closes its remaining gap in 10 steps: own percent 0.6 gives addPer 0.04
    /// per 0.1s. The end animation starts whether or not a fill was needed.
    /// </summary>
    public void SetArenaOver(bool win,int currentStage, int currentRank, int historyStage, int historyRank, int daimond) 
    {
        mArenaWin = win;
        mFightIsOver = true;
        Debug.LogError("竞技场战斗结果:" + mArenaWin);
        mCurrentStage = currentStage;
        mCurrentRank = currentRank;
        mHistoryStage = historyStage;
        mHistoryRank = historyRank;
        mDaimond = daimond;

        if (mArenaWin)
        {
            if (mMyPercent < 1)
            {
                var addPer = (1.00f - mMyPercent) / 10;
                StartCoroutine(FillMyPercent(addPer));
            }
        }
        else 
        {
            if (mOtherPercent < 1)
            {
                var addPer = (1.00f - mOtherPercent) / 10;
                StartCoroutine(FillOtherPercent(addPer));
            }
        }
        
        StartCoroutine(ShowCryOver());
    }
    /// <summary>
    /// Writes the slider directly because SetMySlider now returns early. It repeats every 0.1s
    /// until the value is at least 1.
    /// </summary>
    IEnumerator FillMyPercent(float addPer) 
    {
        yield return new WaitForSeconds(0.1f);
        mMyPercent += addPer;
        mMySlider.foreground.GetComponent<UISprite>().fillAmount = mMyPercent;
        var offsetX = 240 * mMyPercent;
        var worldPos = mMyIconStart + new Vector3(offsetX, 0, -30);
        mMyIcon.transform.parent.parent.localPosition = worldPos;
        if (mMyPercent < 1)
        {
            StartCoroutine(FillMyPercent(addPer));
        }
    }

    /// <summary>
    /// Same stepping as FillMyPercent for the opponent bar, using the leftward offset.
    /// </summary>
    IEnumerator FillOtherPercent(float addPer)
    {
        yield return new WaitForSeconds(0.1f);
        mOtherPercent += addPer;
        mOtherSlider.foreground.GetComponent<UISprite>().fillAmount = mOtherPercent;
        var offsetX = -240 * mOtherPercent;
        var worldPos = mOtherIconStart + new Vector3(offsetX, 0, -30);
        mOtherIcon.transform.parent.parent.localPosition = worldPos;
        if (mOtherPercent < 1)
        {
            StartCoroutine(FillOtherPercent(addPer));
        }
    }
    /// <summary>
    /// Like SendMyProgress, the waits are multiplied by timeScale. The cry animation runs for about
    /// 1.2 real seconds, then the cry-over sprite shows for about 0.3 before the next stage.
    /// </summary>
    IEnumerator ShowCryOver() 
    {
        yield return new WaitForSeconds(1.2f * Time.timeScale);
        mCryAnimation.gameObject.SetActive(false);
        mCryOver.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.3f * Time.timeScale);
        mCryOver.gameObject.SetActive(false);

        StartCoroutine(ShowChuanghuAndLilisi());
    }

    /// <summary>
    /// Waits one frame, shows mChuanghu for 0.2 before moving it to world position (150,600,0). At
    /// the same time mLilisi follows a two-point path, first 20 up and then to 150 below its start.
    /// </summary>
    IEnumerator ShowChuanghuAndLilisi() 
    {
        yield return null;

        mChuanghu.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f * Time.timeScale);
        iTween.MoveTo(mChuanghu.gameObject, iTween.Hash("time", 0.2f, "position", new Vector3(150, 600, 0), "oncomplete", "onMoveChuanghuComplete", "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.linear));
        
        mLilisi.SetActive(true);
        Vector3[] vec = new Vector3[2];
        vec[0] = mLilisi.transform.position + new Vector3(0, 20, 0);
        mLilisiEndPos = mLilisi.transform.position + new Vector3(0, -150, 0);
        vec[1] = mLilisiEndPos;
        
        iTween.MoveTo(mLilisi, iTween.Hash("time", 0.2f, "position", mLilisiEndPos, "path", vec, "oncomplete", "onMoveLilisiComplete", "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.linear));
    }

    void onMoveChuanghuComplete()
    {
        mChuanghu.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resets mLilisi's scale (Vector4.one converts to Vector3.one), shows the Yan sprite for 0.3s
    /// and starts the shake.
    /// </summary>
    void onMoveLilisiComplete() 
    {
        mLilisi.transform.localScale = Vector4.one;

        mYanAnimation.gameObject.SetActive(true);
        StartCoroutine(YanVisibleFalse());
        StartCoroutine(ShakeLilisi());
    }

    /// <summary>
    /// Four 0.1s steps move mLilisi up 5, up 5, down 5, down 5, ending at its landed position.
    /// Scale y goes 1.1, 1.15, 1.1, 1. Xin then shows for 0.8s before the win or lose banner
    /// appears, chosen by mArenaWin.
    /// </summary>
    IEnumerator ShakeLilisi() 
    {
        yield return new WaitForSeconds(0.1f);
        mLilisi.transform.localPosition += new Vector3(0, 5, 0);
        mLilisi.transform.localScale = new Vector3(1, 1.1f, 1);
        yield return new WaitForSeconds(0.1f);
        mLilisi.transform.localPosition += new Vector3(0, 5, 0);
        mLilisi.transform.localScale = new Vector3(1, 1.15f, 1);
        yield return new WaitForSeconds(0.1f);
        mLilisi.transform.localPosition += new Vector3(0, -5, 0);
        mLilisi.transform.localScale = new Vector3(1, 1.1f, 1);
        yield return new WaitForSeconds(0.1f);
        mLilisi.transform.localPosition += new Vector3(0, -5, 0);
        mLilisi.transform.localScale = new Vector3(1, 1, 1);

        mXinAnimation.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        mXinAnimation.gameObject.SetActive(false);

        mArenaResult.SetActive(true);
        if (mArenaWin)
        {
            mWin.SetActive(true);
            mLose.SetActive(false);
        }
        else 
        {
            mWin.SetActive(false);
            mLose.SetActive(true);
        }

        StartCoroutine(NextResult());
    }
    /// <summary>
    /// Waits about 3 real seconds. A positive mDaimond replaces the banner with ArenaFightResult,
    /// fed the stored stage and rank values. Zero or negative goes straight back to the MainCity
    /// scene.
    /// </summary>
    IEnumerator NextResult() 
    {
        yield return new WaitForSeconds(3 * Time.timeScale);

        if (mDaimond > 0)
        {
            mWLBg.SetActive(false);
            mWin.SetActive(false);
            mLose.SetActive(false);
            mArenaFightResult.gameObject.SetActive(true);
            mArenaFightResult.Init(mCurrentStage, mCurrentRank, mHistoryStage, mHistoryRank, mDaimond);
        }
        else 
        {
            SwitchLevel.Instance.Switch("MainCity");
        }
    }
    IEnumerator YanVisibleFalse() 
    {
        yield return new WaitForSeconds(0.3f);
        mYanAnimation.gameObject.SetActive(false);
    }

    
    
    /// <summary>
    /// Does nothing in arena fights (type 4), so the arena top bar stays up.
    /// </summary>
    public void HideAll()
    {
        if (FightProxy.Instance.FightType != 4)
        {
            NomalInfo.SetActive(false);
            BossHp.SetActive(false);
            WavePanel.gameObject.SetActive(false);
            mArenaTop.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles between the normal and boss bars so exactly one is shown. Arena fights ignore it.
    /// </summary>
    public void SetBossShow(bool isShow)
    {
        if (FightProxy.Instance.FightType == 4)
        {
            return;
        }
        NomalInfo.SetActive(!isShow);
        BossHp.SetActive(isShow);
    }

    /// <summary>
    /// Types 2 and 4 show the numbered text "4-51-5". Type 1 looks up mWaveDic[no] and shows
    /// numbered text only when the entry is 1, otherwise "4-51-28". Type 3 shows fixed text. Each
    /// branch stores the callback and starts the panel at alpha 1, scale 0.1. Other types show
    /// nothing, and the callback is never invoked.
    /// </summary>
    public void ShowWave(int no, WaveShowEndCallBack waveShowEndCallBack = null)
    {
        string s = string.Empty;
        if (FightProxy.Instance.FightType == 2 || FightProxy.Instance.FightType == 4)
        {
            s = string.Format(LocalizationManager.Instance.GetLocText("4-51-5"), no.ToString());

            mWaveShowEndCallBack = waveShowEndCallBack;
            this.WavePanel.gameObject.SetActive(true);

            mWaveLabel.text = s;
            WavePanel.alpha = 1;
            WavePanel.gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
            StartCoroutine(ResumeScale());
        }
        else if (FightProxy.Instance.FightType == 1)
        {
            int type = XMLManager.getInstance().FightLoadXml.mWaveDic[no];
            if (type == 1)
            {
                s = string.Format(LocalizationManager.Instance.GetLocText("4-51-5"), no.ToString());
            }
            else
            {
                s = LocalizationManager.Instance.GetLocText("4-51-28");
            }
            mWaveShowEndCallBack = waveShowEndCallBack;
            this.WavePanel.gameObject.SetActive(true);

            mWaveLabel.text = s;
            WavePanel.alpha = 1;
            WavePanel.gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
            StartCoroutine(ResumeScale());
        }
        else if (FightProxy.Instance.FightType == 3)
        {
            s = "战斗开始";

            mWaveShowEndCallBack = waveShowEndCallBack;
            this.WavePanel.gameObject.SetActive(true);

            mWaveLabel.text = s;
            WavePanel.alpha = 1;
            WavePanel.gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
            StartCoroutine(ResumeScale());
        }
    }

    /// <summary>
    /// Grows the scale by 0.1 every 0.02s, from 0.1 up to 1 in about nine steps. It then snaps to
    /// exactly one to drop float drift, holds 0.5s and starts the fade.
    /// </summary>
    IEnumerator ResumeScale()
    {
        yield return new WaitForSeconds(0.02f);
        WavePanel.gameObject.transform.localScale += new Vector3(0.1f, 0.1f, 0.0f);
        if (WavePanel.gameObject.transform.localScale.x < 1)
        {
            StartCoroutine(ResumeScale());
        }
        else
        {
            StopCoroutine("ResumeScale");
            WavePanel.gameObject.transform.localScale = Vector3.one;
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(TweenAlhpa());
        }
    }

    /// <summary>
    /// Lowers alpha by 0.1 every 0.02s, about ten steps from 1. At 0 or below it invokes and clears
    /// the stored callback, then hides the panel.
    /// </summary>
    IEnumerator TweenAlhpa()
    {
        yield return new WaitForSeconds(0.02f);
        WavePanel.alpha -= 0.1f;
        if (WavePanel.alpha <= 0)
        {
            if (mWaveShowEndCallBack != null)
            {
                mWaveShowEndCallBack();
                mWaveShowEndCallBack = null;
            }
            StopCoroutine("TweenAlhpa");
            WavePanel.gameObject.SetActive(false);
        }
        else
        {
            StartCoroutine(TweenAlhpa());
        }
    }

    /// <summary>
    /// Unsubscribes message 45140 first so the dispatcher no longer calls into this destroyed
    /// object, then drops references and clears the static Instance.
    /// </summary>
    void OnDestroy() 
    {
        Client.NetMessageDispather.removeEventListener(45140, ServerArenaFightPercent);
        NomalInfo = null;
        BossHp = null;
        WavePanel = null;
        mWaveShowEndCallBack = null;
        mWaveLabel = null;
        mPuse = null;
        mArenaTop = null;

        mMyIcon = null;
        mMySlider = null;
        mOtherIcon = null;
        mOtherSlider = null;
        mChuanghu = null;
        mCryAnimation = null;
        mCryOver = null;
        mLilisi = null;
        mXinAnimation = null;
        mYanAnimation = null;

        mMyVSIcon = null;
        mMyVSName = null;
        mMyVSInfo = null;
        mMyVSServer = null;
        mOtherVSIcon = null;
        mOtherVSName = null;
        mOtherVSInfo = null;
        mOtherVSServer = null;
        mV = null;
        mS = null;

        mArenaReadyShow = null;
        m3 = null;
        m2 = null;
        m1 = null;
        mReady = null;
        mGo = null;
        mBg = null;

        mWLBg = null;
        mArenaResult = null;
        mWin = null;
        mLose = null;
        mArenaFightResult = null;

        Instance = null;
    }
}
