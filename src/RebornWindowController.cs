/*
 * Runs the revive prompt after a lost fight. BeginReborn lowers the time scale, marks the fight
 * end as unacknowledged and asks the server for the revive price. The QUERY_REVIVE_RESP handler
 * picks card or coin revive and opens the window with a 9-to-0 countdown driven by Update. For
 * fight type 2 it hands off to the infinite-battle shop instead. Confirm sends ROLE_REVIVE:
 * success refills team HP, while failure, cancel or timeout report a loss through
 * mWinOrLoose.IsWinner(false). Reset restores the time scale and clears the guard so BeginReborn
 * can run again.
 */
using UnityEngine;
using NetMessage;
using System.Collections.Generic;

public class RebornWindowController : UIController
{
    public UILabel mCoinLabel;
    public FightWinOrLoseGroup mWinOrLoose;
    public GameObject mMainWindow;
    public UISprite mNumberSprite;
    public float mDuration;
    /// <summary>
    /// Set false on a button press and back to true one second later by ResetBtn, so a double tap
    /// sends only one request.
    /// </summary>
    public bool mBtnCanClick = true;
    public RebornType mRebornType = RebornType.Coin;
    public GameObject mRebornCardObj;
    public GameObject mCoinObj;

    /// <summary>
    /// 复活需要的金币
    /// </summary>
    public int mReviveCoin = -1;

    /// <summary>
    /// 倒计时
    /// </summary>
    private int mCurrentCount = 9;

    /// <summary>
    /// 节约性能
    /// </summary>
    private int mCheckInterval = 1;

    private bool mTimeCounting;

    private float mNextTime;

    /// <summary>
    /// Captured once in Start. ResumeGame writes it back, overwriting any time scale set elsewhere
    /// since then.
    /// </summary>
    public float mOrgTimeScale;

    /// <summary>
    /// Guard that makes repeated BeginReborn calls send a single query until Reset clears it.
    /// </summary>
    private bool mAlreadHere;

    private string mNumPrefix = "num4_";

    /// <summary>
    /// Cleared only by ForceEnd. It gates CounterTimeOut alone; cancel and server replies still
    /// run.
    /// </summary>
    private bool mCanDoLogic = true;

    private bool mCountDownOn;

    /// <summary>
    /// Update frames per displayed digit. 450 = 9 * 50, so the countdown lasts 450 rendered frames
    /// whatever the time scale is.
    /// </summary>
    private int mCountDownDuration = 50;

    private int mCountDownFrameCount = 450;

    /// <summary>
    /// -1 means stopped. Update only counts down while the value is above zero.
    /// </summary>
    public int mCurrentFrameCount = -1;

    /// <summary>
    /// 第一次启动，向服务器发送复活需要的金币查询请求。
    /// </summary>
    public void BeginReborn()
    {
        Debug.LogError("开启复活界面1");
        if (mAlreadHere == false)
        {
            Debug.LogError("开启复活界面");
            // Sets the time scale to 1 / ScaleRate while the query is in flight, and marks the
            // fight end unacknowledged so that a reconnect in the meantime resends the revive
            // request.
            PauseGame();
            mWinOrLoose.FightEndResp = false;
            SendQueryRebornMessage();
            mAlreadHere = true;
        }
    }

    void Start()
    {
        mReviveCoin = -1;
        mCurrentCount = 9;
        mNextTime = 0f;

        InitUI();
        InitMessage();

        // Read after the listeners are registered and before any BeginReborn pause, so it holds
        // the scale in effect when this controller starts.
        mOrgTimeScale = Time.timeScale;

        InitEvent();
    }

    void InitUI()
    {
    }

    void InitMessage()
    {
        Client.NetMessageDispather.addEventListener(EventTypes.QUERY_REVIVE_RESP, ServerQueryRebornResp);
        Client.NetMessageDispather.addEventListener(EventTypes.ROLE_REVIVE_RESP, ServerRebornResp);
        MainCityGameState.Instance.AddEventListener("ReConnectedSuccess", OnReConnectSuccess);
    }

    /// <summary>
    /// After a reconnect with the fight end still unacknowledged, marks the enemy manager's fight
    /// as over and sends a revive request using the current mRebornType.
    /// </summary>
    void OnReConnectSuccess(object sender, ClientEventArgs cea)
    {
        if (mWinOrLoose == null)
        {
            return;
        }

        if (mWinOrLoose.FightEndResp == false)
        {
            EnemyItemManager.m_Instence.fighOver = true;
            SendRebornMessage();
        }
    }

    /// <summary>
    /// CancelInvoke also drops a pending ResetBtn, so mBtnCanClick can stay false until Reset. The
    /// countdown in Update keeps running, but its timeout no longer reports a loss.
    /// </summary>
    public void ForceEnd()
    {
        mCanDoLogic = false;
        CancelInvoke();
    }

    /// <summary>
    /// Update calls this when mCurrentFrameCount reaches 400, 350, …, 50 and 0, which is nine
    /// ticks. The count goes from 9 down to 0 on the tick at frame 0, and that tick times out.
    /// </summary>
    void ChangeCounter()
    {
        if (mCurrentCount < 0)
        {
            return;
        }

        mCurrentCount--;
        if (mCurrentCount == 0)
        {
            // 复活失败
            CounterTimeOut();
            // When mCanDoLogic is true, Reset inside CounterTimeOut has already stopped the
            // counter. This call stops it in the ForceEnd case, where CounterTimeOut does nothing.
            StopCounter();
        }
        else
        {
            UpdateCounterLabel();
        }
    }

    void UpdateCounterLabel()
    {
        // Clamps the digit to 0–9 before appending it to the prefix. For example, a count of 4
        // gives mNumPrefix followed by "4".
        int tvNumber = mCurrentCount;
        if (mCurrentCount <= 0)
        {
            tvNumber = 0;
        }

        if (mCurrentCount >= 9)
        {
            tvNumber = 9;
        }

        mNumberSprite.spriteName = mNumPrefix + tvNumber.ToString();
    }

    void CounterTimeOut()
    {
        if (mCanDoLogic)
        {
            mTimeCounting = false;
            Reset();
            Debug.LogWarning("已经超时");
            mWinOrLoose.IsWinner(false);
        }
    }

    /// <summary>
    /// Reset runs first, so the window is hidden and the time scale restored before IsWinner is
    /// called.
    /// </summary>
    public void CancelReborn()
    {
        mTimeCounting = false;
        Reset();
        mWinOrLoose.IsWinner(false);
    }

    void BeginChangeCounter()
    {
        StartCounter();
    }

    void StartCounter()
    {
        mCurrentFrameCount = mCountDownFrameCount;
        mCountDownOn = true;
    }

    void StopCounter()
    {
        mCurrentFrameCount = -1;
        mCountDownOn = false;
    }


    void Update()
    {
        // Counts rendered frames rather than time. The modulo test uses the value after the
        // decrement, so the first tick comes 50 frames after StartCounter.
        if (mCountDownOn && mCurrentFrameCount > 0)
        {
            mCurrentFrameCount -= 1;
            if (mCurrentFrameCount % mCountDownDuration == 0)
            {
                ChangeCounter();
            }
        }
    }

    /// <summary>
    /// 显示主界面
    /// </summary>
    void ShowMainWindow()
    {
        Debug.LogError("ShowMainWindow");
        if (mRebornType == RebornType.Coin)
        {
            mRebornCardObj.SetActive(false);
            mCoinObj.SetActive(true);
        }
        else if (mRebornType == RebornType.RebornCard)
        {
            mRebornCardObj.SetActive(true);
            mCoinObj.SetActive(false);
        }

        mTimeCounting = true;
        mCoinLabel.text = mReviveCoin.ToString();
        mMainWindow.SetActive(true);
        mNumberSprite.spriteName = mNumPrefix + "9";
        PauseGame();
        BeginChangeCounter();
    }

    void PauseGame()
    {
        // Example: ScaleRate 4 gives a time scale of 0.25 and an mDuration of 0.2525.
        Time.timeScale = 1.0f / TaijiTools.ScaleRate;
        mDuration = 1.01f * Time.timeScale;
    }

    void ResumeGame()
    {
        Time.timeScale = mOrgTimeScale;
    }

    /// <summary>
    /// 进行复活，向服务器发送复活
    /// </summary>
    void DoReborn()
    {
        SendRebornMessage();
        mTimeCounting = false;
        StopCounter();
    }

    /// <summary>
    /// Returns every field the prompt uses to its pre-BeginReborn state. Clearing mAlreadHere lets
    /// the next BeginReborn send a fresh query.
    /// </summary>
    void Reset()
    {
        mTimeCounting = false;
        mReviveCoin = -1;
        mCurrentCount = 9;
        mNextTime = 0f;

        mCoinLabel.text = string.Empty;
        mMainWindow.SetActive(false);

        mAlreadHere = false;
        mBtnCanClick = true;
        StopCounter();
        ResumeGame();
    }

    void SuccessReborn()
    {
        // Reset runs before the HP refill, so the time scale is already restored when the heroes
        // are healed.
        Debug.Log("复活成功");
        Reset();
        // 设置全队生命值为满值
        FightDataService.Instance.MakeAllHeroHPFull();
    }

    /// <summary>
    /// Buttons are matched by GameObject name. Both buttons block further clicks and schedule
    /// ResetBtn one second later; any other sender is ignored.
    /// </summary>
    protected override void ClickEvent(GameObject sender)
    {
        Debug.Log(sender.name);
        if (!mBtnCanClick)
        {
            return;
        }

        if (sender.name.Equals("ButtonSure"))
        {
            mBtnCanClick = false;
            StartBtnState();
            DoReborn();
        }
        else if (sender.name.Equals("ButtonCancel"))
        {
            mBtnCanClick = false;
            CancelReborn();
            StartBtnState();
        }
    }

    public override void ClearUIReferences()
    {
        base.ClearUIReferences();
        mCoinLabel = null;
        mWinOrLoose = null;
        mMainWindow = null;
        mNumberSprite = null;
        // Type returns to Coin, so a reused controller starts from coin revive.
        mRebornType = RebornType.Coin;
        mRebornCardObj = null;
        mCoinObj = null;
    }

    void StartBtnState()
    {
        Invoke("ResetBtn", 1f);
    }

    void ResetBtn()
    {
        mBtnCanClick = true;
    }

    /// <summary>
    /// 向服务器请求，现在需要多少钱来复活
    /// </summary>
    private void SendQueryRebornMessage()
    {
        // Marks the role as not fighting and shows the connecting prompt, which
        // ServerQueryRebornResp hides when the reply arrives.
        RoleDataService.Instance.Fighting = false;
        Debug.LogError("查询复活需要的金钱");
        PromptManager.Instance.ShowConnectToServer();
        NetUtils.Send((int)EventTypes.QUERY_REVIVE, true);
    }

    /// <summary>
    /// 向服务器发送复活请求
    /// </summary>
    void SendRebornMessage()
    {
        // 1 -> coin reborn, 2 -> revive card reborn
        int tvNo = 1;
        // Any type other than Coin or RebornCard keeps the default of 1.
        if (mRebornType == RebornType.Coin)
        {
            tvNo = 1;
        }
        else if (mRebornType == RebornType.RebornCard)
        {
            tvNo = 2;
        }

        RoleReviveReq tvReq = new RoleReviveReq();
        tvReq.setNo(tvNo);

        NetUtils.Send((int)EventTypes.ROLE_REVIVE, tvReq, true);
    }

    public void SendCancelRebornMessage()
    {
        // Builds a fight-end request with result 0 and max combo 0, plus the killed-monster list
        // in a format that depends on the fight type.
        SendFightEndReq tvSendReq = new SendFightEndReq();
        tvSendReq.setFightResult(0);
        tvSendReq.setDisappearSoldierNum(DDPLogic.s_Instance.CancelBallNum);
        tvSendReq.setReleaseSkillNum(ShowBigSkill.m_this.ShowBigSkillNum);
        tvSendReq.setMaxCombo(0);
        FightProxy.Instance.FightCancelType = 1;  //进度结算（复活取消的进度）

        if (FightProxy.Instance.FightType == (int)FightType.WAVES_FIGHT)
        {
            Dictionary<int, Dictionary<int, string>> tvEnemys = FightProxy.Instance.WaveEnemy;
            // Finds the highest wave key. Only when it is above 1 are that wave and the one before
            // it reported, so with only wave 1 the list stays empty.
            int tvKeyMax = -1;
            foreach (int tvKey in tvEnemys.Keys)
            {
                if (tvKey > tvKeyMax)
                {
                    tvKeyMax = tvKey;
                }
            }

            Dictionary<int, string> tvDeadEnemy = null;
            Dictionary<int, string> tvLiveEnemy = null;
            if (tvKeyMax > 1)
            {
                tvDeadEnemy = tvEnemys[tvKeyMax - 1];
                tvLiveEnemy = tvEnemys[tvKeyMax];
            }

            string tvResult = string.Empty;
            if (tvDeadEnemy != null)
            {
                foreach (int tvEnemyId in tvDeadEnemy.Keys)
                {
                    // Entries take the form wave:enemyId:part, where part is the text after the
                    // first underscore of the stored value. Example: highest key 3 and enemy 12
                    // stored as "x_5" give "2:12:5,". Each entry ends in a comma, including the
                    // last.
                    tvResult += (tvKeyMax - 1) + ":" + tvEnemyId + ":" + tvDeadEnemy[tvEnemyId].Split('_')[1] + ",";
                }
            }

            if (tvLiveEnemy != null)
            {
                foreach (int tvEnemyId in tvLiveEnemy.Keys)
                {
                    tvResult += (tvKeyMax) + ":" + tvEnemyId + ":" + tvLiveEnemy[tvEnemyId].Split('_')[1] + ",";
                }
            }

            Debug.LogError(tvResult);
            tvSendReq.setBekillMonsterList(tvResult);
        }
        else if (FightProxy.Instance.FightType == (int)FightType.SIGLE_FIGHT)
        {
            string tvResult = string.Empty;
            foreach (int tvEnemyId in EnemyItemManager.m_Instence.DieEnemy.Keys)
            {
                // Each entry is enemyId:value followed by a comma, taken straight from DieEnemy.
                tvResult += tvEnemyId + ":" + EnemyItemManager.m_Instence.DieEnemy[tvEnemyId] + ",";
            }

            tvSendReq.setBekillMonsterList(tvResult);
        }
        else if (FightProxy.Instance.FightType == (int)FightType.INFINIT_FIGHT)
        {
            List<QueryHeroInfoRe> tvHeroes = Client.Instance().Data.OutHeroInfoList;
            string tvInfo = string.Empty;
            // Team slots are paired by position with OutHeroInfoList and the HP and MP lists, so
            // each of those must have at least as many entries as InfiniteBattleTeam. Each slot
            // adds heroId_hp_mp and a comma.
            for (int tvIndex = 0; tvIndex < RoleDataService.Instance.InfiniteBattleTeam.Count; tvIndex++)
            {
                tvInfo += tvHeroes[tvIndex].getHeroId() + "_" + 
                    FightDataService.Instance.MCurrentHp[tvIndex] + "_" + 
                    FightDataService.Instance.MCurrentMp[tvIndex] + ",";
            }

            tvSendReq.setFightHeroInfo(tvInfo);
            string tvResult = string.Empty;
            foreach (int tvEnemyId in EnemyItemManager.m_Instence.DieEnemy.Keys)
            {
                tvResult += tvEnemyId + ":" + EnemyItemManager.m_Instence.DieEnemy[tvEnemyId] + ",";
            }
            Debug.LogError(tvResult);
            tvSendReq.setBekillMonsterList(tvResult);
        }

        Debug.LogError("发送战斗结束请求");
        PromptManager.Instance.ShowConnectToServer();
        NetUtils.Send((int)EventTypes.SEND_LEVEL_END, tvSendReq, true);
        mWinOrLoose.FightEndResp = false;
        FightDataService.Instance.RemoveDelegate();
        PromptManager.Instance.ShowConnectToServer();
    }

    void ServerDeadResp(int messageId, object args)
    {
        Debug.LogError("游戏失败消息");
    }

    /// <summary>
    /// 接收异人复活信息返回
    /// </summary>
    void ServerQueryRebornResp(int messageId, object args)
    {
        Debug.LogError("服务器返回，查询复活相应");
        PromptManager.Instance.HideConnectToServer();
        QueryReviveResp tvResp = (QueryReviveResp)args;
        int tvReturnCode = tvResp.getResult();
        // The price is stored before the result code is checked.
        mReviveCoin = tvResp.getReviveCoin();
        if (tvReturnCode == 1)
        {
            // Fight type 2 lowers the time scale and hands off to the infinite-battle shop without
            // opening this window.
            if (FightProxy.Instance.FightType == 2)
            {
                PauseGame();
                Client.Instance().Data.InfiniteBattleUI.ShowRMBItems((int)InfiniteBattleUI.Cost.eRelive);
                return;
            }

            // Revive cards take priority over coins. mReviveCoin is then overwritten with the card
            // count for display.
            if (tvResp.getReviveCardNum() > 0)
            {
                mRebornType = RebornType.RebornCard;
                mReviveCoin = tvResp.getReviveCardNum();
                ShowMainWindow();
            }
            else
            {
                // The coin price is checked against m_Gold. Too little gold cancels the revive,
                // which reports a loss.
                if (RoleDataService.Instance.M_RoleData.m_Gold >= mReviveCoin)
                {
                    mRebornType = RebornType.Coin;
                    ShowMainWindow();
                }
                else
                {
                    Debug.LogError("not enough money:" + mReviveCoin + "," + RoleDataService.Instance.M_RoleData.m_Coin);
                    CancelReborn();
                }
            }
        }
        else
        {
            // A result other than 1 only shows the error prompt and leaves mAlreadHere and the
            // time scale as they are.
            PromptManager.Instance.Error(tvReturnCode);
            return;
        }
    }

    /// <summary>
    /// 接收异人复活信息返回
    /// </summary>
    void ServerRebornResp(int messageId, object args)
    {
        RoleReviveResp tvResp = (RoleReviveResp)args;
        int tvReturnCode = tvResp.getResult();
        Debug.LogError("接收服务器复活返回结果" + tvReturnCode);
        if (tvReturnCode == 1)
        {
            // Reopens the fight before SuccessReborn refills HP. A failed revive reports a loss
            // through CancelReborn.
            EnemyItemManager.m_Instence.fighOver = false;
            SuccessReborn();
        }
        else
        {
            PromptManager.Instance.Error(tvReturnCode);
            CancelReborn();
            return;
        }
    }
}
