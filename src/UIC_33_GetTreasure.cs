/*
 * Runs the treasure draw panel. Each of the two draw buttons registers the draw response, sends a
 * draw request with its button's count from listBtn and HerNo as the draw type, and shows the
 * waiting prompt; clicks are ignored while Anmationing is set. A successful response turns the
 * rewards into ShowData entries, sets isScale, and refreshes TDS with animation before the state
 * label switches to state 2. OnExit removes the response listener and destroys the objects created
 * for the shown rewards. ShowData and BtnData, declared below the panel, hold one shown reward and
 * one draw button's settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIC_33_GetTreasure : UIC
{
    //0未知
    protected const int GETTREASURE_UNKNOWN = 0;
    //1英雄
    protected const int GETTREASURE_HERO = 1;
    //2魂魄
    protected const int GETTREASURE_PATCH = 2;
    //3怪物
    protected const int GETTREASURE_MONSTER = 3;
    //4武魂
    protected const int GETTREASURE_STUFF = 4;
    //5装备
    protected const int GETTREASURE_EQUIP = 5;
    //6道具
    protected const int GETTREASURE_ITEM = 6;
    //7副本
    protected const int GETTREASURE_TRANSCRIPT = 7;
    //11蘑菇币
    protected const int GETTREASURE_COIN = 11;
    //12金币
    protected const int GETTREASURE_GOLD = 12;
    //13体力
    protected const int GETTREASURE_STRENGTH = 13;
	
    public UIC_0_Common UIC_Common;
    public TreasureDataSet TDS;
    /// <summary>
    /// Rewards from the latest successful draw; each hero entry owns the icon object created for
    /// it, which ClearShowData destroys.
    /// </summary>
    public List<ShowData> listShowData;
    /// <summary>
    /// Settings for the two draw buttons: index 0 is read by FirBtn and index 1 by SecBtn, so the
    /// list needs at least two entries.
    /// </summary>
    public List<BtnData> listBtn;
    public UISprite FstBtnIcon;
    public UISprite SecBtnIcon;
    public UILabel FstBtnCost;
    public UILabel SecBtnCost;
    public UILabel FstBtnText;
    public UILabel SecBtnText;
    public GameObject Buttons;
    public GameObject Info;
    public UILabel StateLabel;
    public UIC_6_HeroInfo UIC_HeroInfo;
    /// <summary>
    /// Sent as the draw type in every draw request.
    /// </summary>
    public int HerNo;
    /// <summary>
    /// Copied into TDS.isAnmation on each refresh; a successful draw sets it to true.
    /// </summary>
    public bool isScale;
    private bool mAnmationing;
    /// <summary>
    /// While true, NotifyOnClick ignores every click, so no new draw can start during an animation.
    /// </summary>
    public bool Anmationing
    {
        get
        {
            return mAnmationing;
        }
        set
        {
            mAnmationing = value;
        }
    }

    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void ShowInfo()
    {
        // ShowInfo and RefreshData toggle the same pair: this one shows Info and hides Buttons,
        // RefreshData does the reverse.
        Buttons.SetActive(false);
        Info.SetActive(true);
    }

    void OnDestroy()
    {
        UIC_Common = null;
        TDS = null;
        FstBtnIcon = null;
        SecBtnIcon = null;
        FstBtnCost = null;
        SecBtnCost = null;
        FstBtnText = null;
        SecBtnText = null;
        StateLabel = null;
        Info = null;
        Buttons = null;
    }
    protected override void OnEnter()
    {
        base.OnEnter();
        UIC_Common.InitCommon(true, "4-30-3");
        UIC_Common.Enter();
    }
    protected override void OnExit()
    {
        Client.NetMessageDispather.removeEventListener(42294, ServerLotteryPlayrespInfo);
        ClearShowData(ref listShowData);
        base.OnExit();
    }
    private void ClearShowData(ref List<ShowData> listData)
    {
        // Destroys each entry's object, empties the list and, through ref, sets the caller's field
        // to null; a null list is left as it is.
        if (listData == null)
        {
            return;
        }
        foreach (ShowData data in listData)
        {
            Destroy(data.obj);
        }
        listData.Clear();
        listData = null;
    }

    public void RefreshData()
    {
        if (TDS != null)
        {
            // The flag, init and button switch all happen only when TDS is set.
            TDS.isAnmation = isScale;
            TDS.Init();
            Buttons.SetActive(true);
            Info.SetActive(false);
        }
    }
    public override void NotifyOnClick(GameObject sender)
    {
        if (mAnmationing)
        {
            return;
        }
        switch (sender.name)
        {
            case "FirBtn":
                {
                    Client.NetMessageDispather.addEventListener(42294, ServerLotteryPlayrespInfo);
                    LotteryReq req = new LotteryReq();
                    // Both buttons send the same request apart from the count taken from listBtn;
                    // the reply comes back as message 42294.
                    req.setTimes(listBtn[0].nTime);
                    req.setLotteryType(HerNo);
                    PromptManager.Instance.ShowConnectToServer();
                    NetUtils.Send(42293, req, true);
                }
                break;
            case "SecBtn":
                {
                    Client.NetMessageDispather.addEventListener(42294, ServerLotteryPlayrespInfo);
                    LotteryReq req = new LotteryReq();
                    req.setTimes(listBtn[1].nTime);
                    req.setLotteryType(HerNo);
                    PromptManager.Instance.ShowConnectToServer();
                    NetUtils.Send(42293, req, true);
                }
                break;
        }
    }
    private void ServerLotteryPlayrespInfo(int messageId, object args)
    {
        PromptManager.Instance.HideConnectToServer();
        // The waiting prompt is hidden before the null check, so an empty reply still clears it.
        if (args == null)
        {
            return;
        }
        LotteryResp sPlayer = (LotteryResp)args;
        int result = sPlayer.getResult();
        // Result 1 is success; 10008 sends the auto-login message and every other code shows an
        // error, with the display left unchanged in either case.
        if (result != 1)
        {
            if (result != 10008)
            {
                PromptManager.Instance.Error(result);
            }
            else
            {
                Client.Instance().SendAutoLoginMessage();
            }
            return;
        }
        GetShowData(sPlayer);
        isScale = true;
        RefreshData();
        SetStateLabel(2);
    }
    private void GetShowData(LotteryResp resp)
    {
        // Previous rewards and their objects are destroyed before the list is rebuilt.
        ClearShowData(ref listShowData);
        listShowData = new List<ShowData>();
        foreach (ActivityCommonItemInfoRe item in resp.getLotteryList())
        {
            // The reward type decides the entry; types 0, 2, 5, 6 and 7, and types with no case
            // such as 3 or 4, add nothing.
            switch (item.getIsResolving())
            {
                case GETTREASURE_UNKNOWN:
                    break;

                case GETTREASURE_HERO:
                    {
                        HeroItemData data = XMLManager.getInstance().HeroXmlVOClass.GetHeroItemData(item.getValue());
                        if (data == null)
                        {
                            break;
                        }
                        UnityEngine.Object prefab = null;
                        string atlasName = string.Empty;
                        MainCityPreloadManager.Instance.GetIconPrefabByHeroNo(data.no, 0, ref prefab, ref atlasName);
                        if (prefab == null)
                        {
                            Debug.LogError(prefab);
                            // A missing prefab ends the whole method, so rewards after this hero
                            // are not added.
                            return;
                        }
                        GameObject heroNode = Instantiate(prefab) as GameObject;
                        // The hero icon is parented to this panel, and its first child's sprite is
                        // set to the returned atlas name and resized to pixel-perfect.
                        heroNode.transform.parent = this.transform;
                        heroNode.transform.GetChild(0).GetComponent<UISprite>().spriteName = atlasName;
                        heroNode.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                        ShowData data_1 = new ShowData();
                        data_1.nType = item.getIsResolving();
                        data_1.obj = heroNode;
                        // For heroes strNum takes getIsExist, because the value here is the hero
                        // number.
                        data_1.strNum = item.getIsExist().ToString();
                        data_1.strIcon = data.iconNo;
                        data_1.strName = LocalizationManager.Instance.GetLocText(data.name);
                        listShowData.Add(data_1);
                    }
                    break;
                case GETTREASURE_PATCH:
                    break;
                case GETTREASURE_EQUIP:
                    break;
                case GETTREASURE_ITEM:
                    break;
                case GETTREASURE_TRANSCRIPT:
                    break;
                case GETTREASURE_COIN:
                    {
                        ShowData data_1 = new ShowData();
                        data_1.nType = item.getIsResolving();
                        data_1.obj = null;
                        // Coin, gold and strength entries have no object and show the reward value
                        // as their amount.
                        data_1.strNum = item.getValue();
                        data_1.strName = LocalizationManager.Instance.GetLocText("4-57-1");
                        listShowData.Add(data_1);
                    }
                    break;
                case GETTREASURE_GOLD:
                    {
                        ShowData data_1 = new ShowData();
                        data_1.nType = item.getIsResolving();
                        data_1.obj = null;
                        data_1.strNum = item.getValue();
                        data_1.strName = LocalizationManager.Instance.GetLocText("4-57-2");
                        listShowData.Add(data_1);
                    }
                    break;
                case GETTREASURE_STRENGTH:
                    {
                        ShowData data_1 = new ShowData();
                        data_1.nType = item.getIsResolving();
                        data_1.obj = null;
                        data_1.strNum = item.getValue();
                        data_1.strName = LocalizationManager.Instance.GetLocText("4-57-3");
                        listShowData.Add(data_1);
                    }
                    break;
            }
        }
    }

    public void SetStateLabel(int state)
    {
        string text = string.Empty;
        // States 1, 2 and 3 pick a localized text; any other state clears the label.
        if (state == 1)
        {
            text = LocalizationManager.Instance.GetLocText("4-58-31");
        }
        else if (state == 2)
        {
            text = LocalizationManager.Instance.GetLocText("4-58-32");
        }
        else if (state == 3)
        {
            text = LocalizationManager.Instance.GetLocText("4-58-33");
        }
        else
        {

        }
        if (StateLabel != null)
        {
            StateLabel.text = text;
        }

    }


}

/// <summary>
/// One reward ready for display: type code, localized name, amount text, icon name and, for heroes,
/// the created icon object.
/// </summary>
public class ShowData
{
    public byte nType;
    public string strName;
    public string strNum;
    public string strIcon;
    public GameObject obj;
}
/// <summary>
/// Settings of one draw button; nTime is sent as the draw count.
/// </summary>
public class BtnData
{
    public int nTime;
    public string strText;
    public int nCost;
    public byte nType;
}
