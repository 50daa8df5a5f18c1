/*
 * Pauses the fight when this button is clicked, and runs the resume and quit buttons of the pause
 * panel it shows. Pausing clears two DDPLogic flags and sets a near-zero time scale, and resume
 * sets both back. Quit sends a request through CommonHelper and waits for network message 45088.
 * QuitFightRESP handles that message and, on success, clears the fight systems and leaves for the
 * scene that matches the fight type.
 */
using UnityEngine;

/// <summary>
/// Fight pause btn.
/// </summary>
public class FightPauseBtn : MonoBehaviour
{
    public GameObject PauseGroup;
    
    /// <summary>
    /// Time scale applied while the pause panel is open. Resume and a successful quit set 1 again.
    /// </summary>
    float timef = 0.00000001f;
    GameObject resmuseBtn;
    GameObject quitBtn;

    public RebornWindowController mReborn;

    /// <summary>
    /// Lets one quit request go out at a time. It is reset when the server refuses the quit, and in
    /// OnDestroy.
    /// </summary>
    bool isExit = true;
    
    void Start()
    {
        // The panel must have children named ResumeBtn and QuitBtn, each with a UIEventListener.
        // Both clicks go to OnClickStopUI, which tells them apart by object.
        resmuseBtn = PauseGroup.transform.Find("ResumeBtn").gameObject;
        quitBtn = PauseGroup.transform.Find("QuitBtn").gameObject;
        
        resmuseBtn.GetComponent<UIEventListener>().onClick += OnClickStopUI;
        quitBtn.GetComponent<UIEventListener>().onClick += OnClickStopUI;
        
        // Registered here and removed in OnDestroy, so quit responses reach this instance only
        // while it exists.
        Client.NetMessageDispather.addEventListener(45088, QuitFightRESP);
    }
    
    /// <summary>
    /// 战斗暂停
    /// </summary>
    void OnClick()
    {
        if (PauseGroup != null)
        {
            // No pause happens while PauseManager already reports paused, or after the fight is
            // over.
            if (PauseManager.Instance.Paused){
                return;
            }
            
            if (EnemyItemManager.m_Instence != null)
            {	
                if (EnemyItemManager.m_Instence.fightOverIs())
                {
                    return;
                }
            }
            
            Debug.Log(" 点击 ");
            PauseGroup.SetActive(true);
            
            // The resume button sets these flags back to true.
            DDPLogic.HitOneIs = false;
            DDPLogic.fightStopIs = false;
            
            Time.timeScale = timef;
        }
    }
    
    /// <summary>
    /// 战斗继续
    /// </summary>
    void OnClickStopUI(GameObject gameObj)
    {
        if (gameObj == resmuseBtn)
        {
            DDPLogic.HitOneIs = true;
            DDPLogic.fightStopIs = true;
            
            PauseGroup.SetActive(false);
            Time.timeScale = 1.0f;
        }
        
        if (gameObj == quitBtn)
        {
            Debug.Log("退出1111");
            
            // A second quit click before the response arrives does nothing.
            if (isExit)
            {
                isExit = false;
                
                CommonHelper.Instance.BattleQuitGame();
            }
        }
    }
    
    private void QuitFightRESP(int id, object args)
    {
        QuitFightResp message = (QuitFightResp)args;
        int _code = message.getResult();
        // The fight stops, and cleanup and the scene change happen, only on result 1. Otherwise
        // the pause panel stays and the quit may be asked again.
        if (_code == 1)
        {
            DDPLogic.s_Instance._ExitFight = true;//强制停止战斗
            RoleDataService.Instance.Fighting = false;
            FightProxy.Instance.FightCancelType = 1;
            if (FightDataService.Instance != null){
                FightDataService.Instance.RemoveDelegate();
            }
            DoQuitEvent();
            // Time scale returns to 1 before the cleanup and scene change, because the pause left
            // it near zero.
            Time.timeScale = 1.0f;	
            if (DDPLogic.s_Instance != null)
            {
                DDPLogic.s_Instance.soldierResClear();
            }
            if (FightSoundManager.Instance != null)
            { 
                FightSoundManager.Instance.Clear();
            }
            
            if (PauseManager.Instance != null)
            { 
                PauseManager.Instance.Clear();
            }
            
            if (EnemyItemManager.m_Instence != null)
            { 
                EnemyItemManager.m_Instence.enemyClear();
            }

            if (ObjectPool.Instance != null)
            {
                ObjectPool.Instance.manualClear();
            }
            
            if (FightClearObject._self != null)
            {
                FightClearObject._self.ClearObject();
            }

            // FightType 1 switches to the sub-carbon scene after preloading, 3 goes to DragonFight
            // and 2 (endless) to the main city, as its final rewards do.
            if (FightProxy.Instance.FightType == 1)
            {	
                //副本退出
                if (SubCarbonPreloadManager.Instance != null)
                    SubCarbonPreloadManager.Instance.StartLoad(SubCarbonLoadCompleted);
                
            }else if(FightProxy.Instance.FightType == 3)
            {
                SwitchLevel.Instance.Switch("DragonFight");
            }else if(FightProxy.Instance.FightType == 2)
            {
                EnemyItemManager.m_Instence.WINORLOSEGROUP.SwitchToMainCity();
            }
            
        }
        else
        {
            isExit = true;
        }
    }
    
    private void SubCarbonLoadCompleted()
    {
        // The scene name is CarbonSub_ followed by RoleDataService.clickCarbonIndex, so index 3
        // gives CarbonSub_3.
        SwitchLevel.Instance.Switch("CarbonSub_" + RoleDataService.Instance.clickCarbonIndex);//副本退出
    }
    
    private void DoQuitEvent()
    {
        FightDataService.Instance.RemoveDelegate();
    }
    
    /// <summary>
    /// Drops the network listener so a later 45088 response does not reach this destroyed button,
    /// and re-arms isExit.
    /// </summary>
    void OnDestroy()
    {
        Client.NetMessageDispather.removeEventListener(45088, QuitFightRESP);
        PauseGroup = null;
        resmuseBtn = null;
        quitBtn = null;
        
        isExit = true;
    }
}
