/*
 * Starts a fight scene. InitData runs shortly after Start, blocks input with mHugeCollider and
 * chooses a path from FightProxy.Instance.FightType. Type 1 shows the first-fight guide, or
 * triggers a story plot whose end callback continues the flow, or goes straight on. Other types go
 * straight on, with type 2 first calling InfiniteBattleUI.ShowRMBItems. Every path ends in
 * EndProcess, which sets Fighting, lifts the input block and, for type 1, starts enemy attacks.
 * The handler for message 45092 is registered in InitData and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections;
using static Config;
using System.Collections.Generic;

public class FightController : MonoBehaviour {

    public GameObject mHugeCollider;
    public FightUIController mFightUIController;
    public AcquisitionStarConditio StarConditio;

    void Start()
    {
        // InitData is delayed by 0.01 s rather than called directly, so it runs after this frame's
        // Start calls.
        Invoke("InitData", 0.01f);
    }

    void InitData()
    {
        mHugeCollider.SetActive(true);

        Client.NetMessageDispather.addEventListener(45092, new EventDispatchers.EventHandler(ServerFriendSupportResp));

        float w = Screen.width;
        float h = Screen.height;

        Vector3 carbonBeginPoint = new Vector3(w / 2 + 300, 0, 0);
        Vector3 carbonEndPoint = new Vector3(0, 0, 0);
        if (FightProxy.Instance.FightType == 1)
        {
            if (UserGuide.Instance.NeedShowOut(UserGuide.STEP.S02_FirstFight))
            {
                UserGuide.Instance.FIGHT.ShowS1();
            }
            else
            {
                // Plot ids count up from 3100 in blocks of 25 per carbon. For example,
                // clickCarbonIndex 2 and clickSubIndex 4 give 3100 + 25 + 4 = 3129.
                int plotId = 3100 + ((RoleDataService.Instance.clickCarbonIndex - 1) * 25 + RoleDataService.Instance.clickSubIndex);
                // If PlotTrigger accepts the plot, EndPlot continues the flow later and the board
                // hint is hidden meanwhile. Otherwise the fight starts at once.
                if (PlotManager.Instance.PlotTrigger(plotId, EndPlot))
                {
                    UnityEngine.Debug.Log("加入剧情" + plotId);
                    DDPLogic.s_Instance.map.UserGuideNeedHideHintAt();
                }
                else
                {
                    BeginProcessQuest();
                }
            }
        }
        else
        {
            BeginProcess();
        }
    }


    void BeginProcessQuest()
    {
        EndProcess();
    }

    public void BeginProcess()
    {
        if (FightProxy.Instance.FightType == 2)
        {
            Client.Instance().Data.InfiniteBattleUI.ShowRMBItems(1);
        }
        EndProcess();
    }

    void EndProcess()
    {
        RoleDataService.Instance.Fighting = true;
        mHugeCollider.SetActive(false);
        if (FightProxy.Instance.FightType == 1)
        {
            EnemyItemManager.m_Instence.enemyStartAttack();
        }
    }

    /// <summary>
    /// 开始进入副本时的 动画
    /// </summary>
    void BeginCarbonAni()
    {
        mHugeCollider.SetActive(true);//锁定
    }

    IEnumerator CarbonTweenEnd()
    {
        yield return new WaitForSeconds(0.3f);
        BeginFriendSupport();
    }

    /// <summary>
    /// 发起好友助战流程
    /// </summary>
    void BeginFriendSupport()
    {
    }

    void EndFriendSupport()
    {
        EndProcess();
    }

    void EndPlot(int plotId)
    {
        // Unity's overloaded null check makes this false once the controller is destroyed. A plot
        // that ends after the scene is gone therefore does nothing.
        if (this != null)
        {
            BeginProcessQuest();
            DDPLogic.s_Instance.map.UserGuideNeedShowHintAt();
        }

    }

    void SendFriendSupport(int supportId)
    {
        FriendSupportReq req = new FriendSupportReq();
        req.setFightId(FightGameState.Instance.mFightId);
        req.setFightHelpRoleId(supportId);
        // The reply arrives as message 45092 and is handled by ServerFriendSupportResp.
        NetUtils.Send(45091, req, true);
    }

    /// <summary>
    /// 受到服务器的响应
    /// </summary>
    /// <param name="messageId"></param>
    /// <param name="args"></param>
    void ServerFriendSupportResp(int messageId, object args)
    {
        FriendSupportResp resp = (FriendSupportResp)args;
        int result = resp.getResult();
        // Any result other than 1 shows the error through PromptManager and returns. Neither the
        // fight state update nor EndFriendSupport is reached.
        if (result != 1)
        {
            PromptManager.Instance.Error(result);
            return;
        }
        string fightId = resp.getFightId();
        // A mismatched fight id only shows an alert; the reply is still applied below.
        if (fightId != FightGameState.Instance.mFightId)
        {
            AlertViewManager.Instance.ShowAlertView("ERROR", "FightID NOT SAME" + fightId + "," + FightGameState.Instance.mFightId, true, null, true, null, 1f);
        }
        // The reply is applied before HP and MP are re-initialized and the UI refreshed. The fight
        // then continues through EndFriendSupport.
        FightGameState.Instance.BeginWithSupportResp(resp);
        FightDataService.Instance.InitHpAndMp();
        mFightUIController.UpdateHpMpData();
        EndFriendSupport();
    }


    /// <summary>
    /// 好友界面返回
    /// </summary>
    /// <param name="supportId">选中的助战者Id</param>
    public void EndChooseSupport(int supportId)
    {
        SendFriendSupport(supportId);
    }

    void OnDestroy()
    {
        Client.NetMessageDispather.removeEventListener(45092, new EventDispatchers.EventHandler(ServerFriendSupportResp));
        mHugeCollider = null;
        mFightUIController = null;
        StarConditio = null;
        
    }
}
