/*
 * Drives the dragon trial stage map. It marks each stage node from the player's index in
 * RoleDataService, scrolls the map to that index, and turns node clicks into an info popup, a drop
 * request, or a preview of an unreached stage's drop money. Message 42499 asks for a stage's drop
 * and 42501 asks for a reset. Their answers arrive as 42500 and 42502, whose listeners are added
 * in Awake and removed in OnDestroy. A result of 1 counts as success, and any other result is
 * shown as an error prompt. Update polls the index and the remaining count and refreshes when
 * either changes.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic;

public class DragonFightUI : MonoBehaviour
{
    public UILabel LabelTime;
    public GameObject SubContainer;
    public GameObject LevelContainer;
    List<SubDragonLevel> mLevels = new List<SubDragonLevel>();
    private bool mIsTweening;
    public GameObject Reset;
    public CarbonInfoShow CIS;
    public GameObject DragonDropInfo;
    public GameObject DragonDropUnknowInfo;
    public GameObject mResetInfo;
    public GameObject mBtnResetOk;
    public GameObject mBtnResetCancel;
    float mY;

	void OnDestroy()
	{
        Client.NetMessageDispather.removeEventListener(42500, ServerDragonDropResp);
        Client.NetMessageDispather.removeEventListener(42502, ServerDragonResetResp);
        LabelTime = null;
        SubContainer = null;
        LevelContainer = null;
        Reset = null;
        mLevels.Clear();
        mLevels = null;
        CIS = null;
        DragonDropInfo = null;
        DragonDropUnknowInfo = null;
        mResetInfo = null;
        mBtnResetOk = null;
        mBtnResetCancel = null;
	}

	void Awake()
    {
        Init();
        // Cached so Update can tell when the index has changed elsewhere.
        mDragIndex = RoleDataService.Instance.DragonIndex;
        LabelTime.text = RoleDataService.Instance.DragonLeftTime.ToString();

        Client.NetMessageDispather.addEventListener(42500, ServerDragonDropResp);
        Client.NetMessageDispather.addEventListener(42502, ServerDragonResetResp);
    }

    void Init()
    {
        UIEventListener.Get(Reset).onClick = OnClickReset;
        UIEventListener.Get(mBtnResetOk).onClick = OnClickResetOk;
        UIEventListener.Get(mBtnResetCancel).onClick = OnClickResetCancel;

        ReFresh();
    }
    private void OnClickMain(GameObject go)
    {
        if (!canBack)
            return ;
        MainCityPreloadManager.Instance.StartLoad(MainCityResReady);
    }

    void OnClickReset(GameObject go)
    {
        mResetInfo.SetActive(true);
    }

    void OnClickResetOk(GameObject go)
    {
        // With no resets left, error 70812 is shown and nothing is sent.
        if (RoleDataService.Instance.DragonLeftTime <= 0)
        {
            PromptManager.Instance.Error(70812);
            return;
        }
        
        mResetInfo.SetActive(false);
        NetUtils.Send(42501, true);
    }

    void OnClickResetCancel(GameObject go)
    {
        mResetInfo.SetActive(false);
    }

    void MainCityResReady()
    {
        SwitchLevel.Instance.Switch("MainCity");
    }

    public void ReFresh()
    {
        // Nodes are collected, and their Level and Lock children bound to OnClickSub, only on the
        // first refresh. Later refreshes reuse the list.
        if(mLevels.Count == 0)
        {
            SubDragonLevel[] subs = this.LevelContainer.GetComponentsInChildren<SubDragonLevel>();
            for (int i = 0; i < subs.Length; i++)
            {
                string name = subs[i].gameObject.name;
                string[] strs = name.Split('_');
                UIEventListener.Get(subs[i].Level).onClick = OnClickSub;
                UIEventListener.Get(subs[i].Lock).onClick = OnClickSub;
                mLevels.Add(subs[i]);
            }
        }
        for (int i = 0; i < this.mLevels.Count; i++)
        {
            string name = this.mLevels[i].gameObject.name;
            // Node names carry the stage index after an underscore, as in Level_5. Even indexes
            // get type 2, which StartGame treats as a drop stage, and odd ones get type 1, which
            // opens the info popup.
            int index = int.Parse(name.Split('_')[1]);
            if (index % 2 == 0)
            {
                mLevels[i].gameObject.GetComponent<SubDragonLevel>().type = 2;
            }
            else
            {
                mLevels[i].gameObject.GetComponent<SubDragonLevel>().type = 1;
            }
            // With DragonIndex 3, stages 1 to 3 get state 2, stage 4 gets state 1, and stage 5
            // onward get state 0.
            if (RoleDataService.Instance.DragonIndex >= index)
            {
                mLevels[i].gameObject.GetComponent<SubDragonLevel>().SetState(2);
            }
            else if (RoleDataService.Instance.DragonIndex == index - 1)
            {
                mLevels[i].gameObject.GetComponent<SubDragonLevel>().SetState(1);
            }
            else if(RoleDataService.Instance.DragonIndex < index - 1)
            {
                mLevels[i].gameObject.GetComponent<SubDragonLevel>().SetState(0);
            }
        }
        int dragIndex = RoleDataService.Instance.DragonIndex;
        // Capped at 15 so a fully cleared trial still lands in the last scroll band.
        if (dragIndex >= 16)
        {
            dragIndex = 15;
        }
        SubContainer.transform.localPosition =new Vector3( 0,-1024f * ScreenAutoManager.Instance.GetScale(),0);
        // Scroll bands go by the next stage number, multiplied by the screen scale: 1 to 3 gives
        // 0, 4 to 7 gives 512, 8 to 11 gives 1070, 12 to 14 gives 1600, and 15 or more gives 2048.
        // With DragonIndex 5 the next stage is 6, so mY is 512 times the scale.
        if (dragIndex + 1 >= 1 && dragIndex + 1 <= 3)
        {
            mY = 0;
        }
        else if (dragIndex + 1 >= 4 && dragIndex + 1 <= 7)
        {
            mY = 512f * ScreenAutoManager.Instance.GetScale();
        }
        else if (dragIndex + 1 >= 8 && dragIndex + 1 <= 11)
        {
            mY = 1070f * ScreenAutoManager.Instance.GetScale();
        }
        else if (dragIndex + 1 >= 12 && dragIndex + 1 <= 14)
        {
            mY = 1600f * ScreenAutoManager.Instance.GetScale();
        }
        else
        {
            mY = 2048f * ScreenAutoManager.Instance.GetScale();
        }
        Debug.LogError(mY);
        StartCoroutine(Delay());
    }

    /// <summary>
    /// After 0.1 seconds the parent panel moves by mY and its clip rectangle shifts by the same
    /// amount, so the visible window follows the content. The window height is 1024 divided by the
    /// scale, floored.
    /// </summary>
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.1f);

        this.gameObject.transform.parent.localPosition = new Vector3(0, mY, 0);
        gameObject.transform.parent.GetComponent<UIPanel>().clipRange = new Vector4(0, -mY, 768f, Mathf.FloorToInt(1024f / ScreenAutoManager.Instance.GetScale()));
    }

    private void OnClickSub(GameObject go)
    {
        StartGame(go);  
    }

    void StartGame(GameObject go)
    {
        Debug.LogError("click dragon:" + go.name);
        // The index comes from the clicked object's name. Stages at or below DragonIndex are
        // ignored.
        int clickIndex = int.Parse(go.name.Split('_')[1]);
        if (clickIndex <= RoleDataService.Instance.DragonIndex)
            return;
        SubDragonLevel sub = go.transform.parent.GetComponent<SubDragonLevel>();
        if (clickIndex == RoleDataService.Instance.DragonIndex + 1)
        {
            if (sub.type == 1)//弹出弹框
            {
                CIS.ShowDragonInfo();
            }
            else //掉落
            {
                SendDragonDropInfo();
            }
            // Stored one lower so the drop response can set DragonIndex to DragonClickIndex + 1,
            // which is the clicked stage.
            RoleDataService.Instance.DragonClickIndex = clickIndex-1;
        }
        else if(clickIndex > RoleDataService.Instance.DragonIndex + 1)
        {
            if (sub.type == 2)
            {
                DragonDropUnknowInfo.SetActive(true);
                // Drop money comes from config for the current DragonLevel and the clicked stage.
                int dropMoney = XMLManager.Instance.DragonFightXmlClass.GetWaveData(RoleDataService.Instance.DragonLevel, clickIndex).DropMoney;
                DragonDropUnknowInfo.GetComponent<DragonDropUnknow>().Init(dropMoney);
            }     
        }
    }


    void SendDragonDropInfo()
    {
        Debug.LogError("SendDragonDropInfo");

        NetUtils.Send(42499, true);
    }

    void ServerDragonDropResp(int messageId,object args)
    {
        Debug.LogError("ServerDragonDropResp");
        var temp = (ReceiveDragonResp)args;
        int res = temp.getResult();
        if (res != 1)
        {
            PromptManager.Instance.Error(res);
            return;
        }

        // The index advances only here, on a successful response, not on click.
        RoleDataService.Instance.DragonIndex = RoleDataService.Instance.DragonClickIndex+1;

        List<object> dragonlist = temp.getDropItemReList();
        DragonDropInfo.SetActive(true);
        DragonDropInfo.GetComponent<DragonDropSet>().Init(dragonlist);
    }

    void ServerDragonResetResp(int messageId, object args)
    {
        var temp = (ResetDragonResp)args;
        int res = temp.getResult();
        if (res != 1)
        {
            PromptManager.Instance.Error(res);
            return;
        }

        LabelTime.text = RoleDataService.Instance.DragonLeftTime.ToString();
        ReFresh();

    }

    int mDragIndex = -1;
    int CheckUpdate;
    private bool canBack = true;
    //监听龙之试炼大关数值
    void Update()
    {
        // Checks once every 11 frames. The counter climbs from 0 to 10, and the next frame resets
        // it and compares.
        if (CheckUpdate < 10)
        {
            CheckUpdate++;
        }
        else
        {
            CheckUpdate = 0;
            if (mDragIndex != RoleDataService.Instance.DragonIndex || LabelTime.text != RoleDataService.Instance.DragonLeftTime.ToString())
            {
                mDragIndex = RoleDataService.Instance.DragonIndex;
                LabelTime.text = RoleDataService.Instance.DragonLeftTime.ToString();
                ReFresh();
            }
        }
    }
}
