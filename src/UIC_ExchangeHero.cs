/*
 * Star exchange popup for one hero. Start reads the current level and star count, looks up the
 * required stars and the reward hero, builds the hero item and sets the claim button.
 * NotifyOnClick sends message 41475, and ServerExangeHeroRespInfo handles the 41476 reply and
 * marks the hero claimed.
 */
using UnityEngine;

public class UIC_ExchangeHero : UIC
{
    public UIGrid gird;
    public GameObject m_ItemClone;

    public UILabel LabTitle;
    public UILabel LabExchange;
    public UILabel LabEnter;


    public UISprite mStarCount;

    public UILabel mDes;


    private int CurStarsNum;
    private int CurLevel;
    private int CostStarsNum;
    //是否兑换了1或者未兑换0
    private int nType;

    private HeroItemData ItemData;

    /// <summary>
    /// Set by SetInfo and matched against the hero state list by SetButEnter, so SetButEnter finds
    /// nothing before SetInfo has run.
    /// </summary>
    string strHeroNo = string.Empty;


	void Start()
	{
        LabTitle.text="立刻领取";

        // Registered here and removed in OnDestroy, so replies are handled only while this object
        // exists.
        Client.NetMessageDispather.addEventListener(41476, ServerExangeHeroRespInfo);

        CurLevel = RoleDataService.Instance.clickCarbonIndex;
        // The parent's star label must hold a plain integer, because int.Parse throws otherwise.
        CurStarsNum = int.Parse(transform.parent.GetComponent<SubCarbonUI>().Star.text);

        // An empty exchange table ends setup early and leaves the labels and the item list unset.
        if (XMLManager.Instance.CarbonStarExchangeXmlClass.SettingsDict.Count < 1)
        {
            return;
        }
        CarbonStarExchange exchange = XMLManager.Instance.CarbonStarExchangeXmlClass.SettingsDict[CurLevel];
        if (exchange == null)
        {
            return;
        }
        StarExchangeData b = exchange.GetStarExchange();
        if (b == null)
        {
            return;
        }
        CostStarsNum = b.m_CostStars;

        LabExchange.text = CurStarsNum.ToString() + "/" + CostStarsNum.ToString();

        if (CurStarsNum <= CostStarsNum)
        {
            // Scales the bar's width toward 340 units with integer division: 6 of 12 stars gives
            // 170. When the stars exceed the cost, the width is left unchanged.
            mStarCount.transform.localScale = new Vector3(340 * CurStarsNum / CostStarsNum, mStarCount.gameObject.transform.localScale.y, mStarCount.gameObject.transform.localScale.z);
        }
        string c = string.Format(XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-65-6"), CostStarsNum.ToString());
        mDes.text = c;
        this.ItemData = XMLManager.getInstance().HeroXmlVOClass.GetHeroItemData(b.m_strStarExchange);
        if (this.ItemData == null)
        {
            return;
        }

        SetInfo(this.ItemData);
        SetButEnter();
	}
    
	void Update () {
    
	}

    void OnDestroy()
    {
        Client.NetMessageDispather.removeEventListener(41476, ServerExangeHeroRespInfo);
    }

    /// <summary>
    /// Refreshes the claim state on every entry, before activating the screen.
    /// </summary>
    public override void Enter()
    {
        SetButEnter();
        base.Enter();
    }

    /// <summary>
    /// 外部呼叫设定此项目
    /// </summary>
    public void SetInfo(HeroItemData ItemData)
    {
        if (ItemData == null)
        {
            return;
        }
        strHeroNo = ItemData.no;
        GameObject item = GameObject.Instantiate(m_ItemClone) as GameObject;
        item.transform.parent = gird.transform;
        item.transform.localScale = new Vector3(1, 1, 1);
        item.transform.localPosition = new Vector3(0, 0, 0);
        item.name = ItemData.no;
        GiftChargeItemCtl ctl = item.GetComponent<GiftChargeItemCtl>();
        ctl.ClickEvent += new GiftChargeItemCtl.ItemClickHandle(clickHandle);
        UnityEngine.Object obj = null;
        string iconPreBack = string.Empty;
        MainCityPreloadManager.Instance.GetIconPrefabByHeroNo(ItemData.no, 1, ref obj, ref iconPreBack);
        // Without an icon prefab the method stops here, leaving the cloned item without its icon
        // or stats.
        if (obj == null)
        {
            Debug.LogError(obj);
            return;
        }
        GameObject iconobj = GameObject.Instantiate(obj) as GameObject;
        Transform tparent = ctl.icon.transform.parent;
        // The hero icon is placed at the template icon's position, then shifted 20 right and 100
        // down at 0.8 scale, and the template icon is hidden.
        TaijiTools.AddChildTo(tparent, iconobj.transform, ctl.icon.transform.localPosition,
            Vector3.zero, new Vector3(1, 1, 1));
        HeroHughFullIcon iconscript = iconobj.GetComponent<HeroHughFullIcon>();
        iconscript.SetData(ItemData.no, iconPreBack, false);
        iconobj.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        iconobj.transform.localPosition = new Vector3(iconobj.transform.localPosition.x + 20, iconobj.transform.localPosition.y - 100, iconobj.transform.localPosition.z);
        obj = null;

        ctl.icon.gameObject.SetActive(false);

        int[] AttrBase = new int[2];
        // Attributes at the hero's start level: index 0 goes to LabHp and index 1 to LabGuid,
        // while LabAtt shows the level itself.
        XMLManager.Instance.HeroXmlVOClass.CalcaulatePropertiesByLevel(ItemData.no, ItemData.startLevel, out AttrBase);

        ctl.LabAtt.text = ItemData.startLevel.ToString();
        ctl.LabHp.text = AttrBase[0].ToString();
        ctl.LabGuid.text = AttrBase[1].ToString();

        ctl.LabHeroName.text = LocalizationManager.Instance.GetLocText(ItemData.name);

        item.gameObject.SetActive(true);
    }

    void clickHandle(GameObject go)
    {
    }

    protected override void OnEnter()
    {
        base.Enter();
    }


    private void ServerExangeHeroRespInfo(int messageId, object args)
    {
        PromptManager.Instance.HideConnectToServer();
        CarbonStarExchangeResp resp = (CarbonStarExchangeResp)args;
        int result = resp.getResult();
        // Result 1 marks the hero claimed, 10008 triggers an automatic re-login, and any other
        // code is shown through PromptManager.Error.
        switch (result)
        {
            case 1:
                Debug.Log("兑换成功");

                LabEnter.text = "已领取";
                this.nType = 1;
            	break;
            case 10008:
                Client.Instance().SendAutoLoginMessage();
            	break;
            default:
                PromptManager.Instance.Error(result);
            	break;
        }
    }


	public override void NotifyOnClick (GameObject sender)
	{
		switch (sender.name)
		{
		case "BtnClose":
			this.gameObject.SetActive(false);
			break;

		case "BtnEnter":
            // A claimed hero or too few stars only logs a message. Otherwise the request carries
            // the current level and the hero number, which must parse as an integer.
            if (nType == 1)
            {
                Debug.Log("已拥有该英雄");
            }
            else
            {
                if (CurStarsNum < CostStarsNum)
                {
                    Debug.Log("星星数量不足");
                }
                else
                {
                    CarbonStarExchangeReq req = new CarbonStarExchangeReq();
                    req.setDuplicateNo(CurLevel);
                    req.setHeroNo(int.Parse(this.ItemData.no));
                    NetUtils.Send(41475, req, true);

                    // The connecting prompt stays until ServerExangeHeroRespInfo hides it when the
                    // reply arrives.
                    PromptManager.Instance.ShowConnectToServer();
                }
                
            }
			break;

        case "GrayBG":
            this.gameObject.SetActive(false);
			break;
		}
    }
    /// <summary>
    /// 兑换字体是否是可兑换
    /// </summary>
    private void SetButEnter()
    {
        if (LabEnter == null)
        {
            return;
        }
        QueryHeroInfoRe heroInfo = null;
        //根据已经兑换的结果设置
        foreach (QueryHeroInfoRe info in Client.Instance().Data.HeroStateList)
        {
            if (info.getHeroNo().ToString() == strHeroNo)
            {
                heroInfo = info;
                break;
            }
        }
        if (heroInfo == null)
        {
            return;
        }
        // Any status other than 3 counts as already claimed; only status 3 leaves the button
        // claimable and nType at 0.
        if (heroInfo.getStatus() != 3)
        {
            LabEnter.text = "已领取";
            nType = 1;
        }
        else
        {
            LabEnter.text = "立即领取";
            nType = 0;
        }
    }
   


}
