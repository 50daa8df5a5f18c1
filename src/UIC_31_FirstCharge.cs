/*
 * Runs the first-charge gift panel. Start labels the panel, registers the gift-query response,
 * sends the query with the waiting prompt shown, sets the enter button from the role's
 * first-charge flag, and subscribes to role data updates and the claim response; OnDestroy removes
 * all three subscriptions. The query response rebuilds the reward grid from m_ItemClone, with
 * SetInfo filling in hero rewards. UpDataRoleData keeps m_nType and the button text in step, and
 * NotifyOnClick reads m_nType to decide whether the enter button opens the charge panel, sends the
 * claim, or does nothing.
 */
using UnityEngine;

public class UIC_31_FirstCharge : UIC
{
    /// <summary>
    /// Reward type codes compared with each reward's getChuType; SetInfo fills in details only for
    /// REWARD_HERO.
    /// </summary>
    protected const int REWARD_GOLD = 1;
    protected const int REWARD_DIAMOND = 2;
    protected const int REWARD_STRENGTH = 3;
    protected const int REWARD_HERO = 4;
    protected const int REWARD_MONSTER = 5;
    protected const int REWARD_PATCH = 6;
    protected const int REWARD_STUFF = 7;

    /// <summary>
    /// First-charge flag values from role data; UpDataRoleData maps flags 0, 1 and 2 to m_nType 0,
    /// 1 and 2.
    /// </summary>
    protected const int FIRSTCHARGEFLAG_NOT = 0;
    protected const int FIRSTCHARGEFLAG_NOTGET = 1;
    protected const int FIRSTCHARGEFLAG_GET = 2;

    public UIC_0_Common UIC_Common;
    public UIC_20_Charge UIC_Charge;
    public MainUIController UIC_MainCity;
    public GameObject m_ItemClone;
    public UIGrid gird;
    public UILabel m_LabTitle;
    public UILabel m_LabEnterBtn;
    public UILabel m_LabDes;
    private int m_nType; //0 充值 1领取 2已领取
    /// <summary>
    /// Hero number stored by SetInfo from a hero reward; UpDataRoleData compares owned heroes
    /// against it, so that check can only match after a query response has been shown.
    /// </summary>
    private string strHeroNo = string.Empty;
	// Use this for initialization
	void Start () 
	{
        m_nType = 0;
        m_LabTitle.text = LocalizationManager.Instance.GetLocText("4-65-3");
        m_LabEnterBtn.text = LocalizationManager.Instance.GetLocText("4-65-2");
        m_LabDes.text = LocalizationManager.Instance.GetLocText("4-65-1");

        PromptManager.Instance.ShowConnectToServer();
        Client.NetMessageDispather.addEventListener(41024, ServerFirstBuyGiftRespInfo);
        //发送首充礼包查询协议
        NetUtils.Send(41017, true);

        // Applies the flag already in role data right away, then keeps following it through
        // m_UpdateRoleData.
        UpDataRoleData(RoleDataService.Instance.M_RoleData.m_FirstChargeFlag);
        RoleDataService.Instance.m_UpdateRoleData += UpDataRoleData;
        //领取首充礼包
        Client.NetMessageDispather.addEventListener(41026, FirstChargeRewardResp);
        
	}

    void OnDestroy()
    {
        UIC_Common = null;
        UIC_Charge = null;
        UIC_MainCity = null;
        m_ItemClone = null;
        gird = null;
        m_LabTitle = null;
        m_LabEnterBtn = null;
        m_LabDes = null;

        // Detaching from the singleton event and the dispatcher keeps them from calling back into
        // this destroyed panel, whose labels were just cleared.
        RoleDataService.Instance.m_UpdateRoleData -= UpDataRoleData;
        Client.NetMessageDispather.removeEventListener(41024, ServerFirstBuyGiftRespInfo);
        Client.NetMessageDispather.removeEventListener(41026, FirstChargeRewardResp);
    }
	// Update is called once per frame
	void Update () 
	{
	    
	}

	
	private void clickHandle(GameObject go)
	{
		
	}

	public override void Enter()
	{
		base.Enter();
	}

	protected override void OnEnter()
	{
		base.Enter();
	}

	public override void NotifyOnClick(GameObject sender)
	{
        switch (sender.name)
        {
            case "BtnClose":
                Parent.SwitchUICTo(UIC_MainCity);
                break;
            case "BtnEnter":
                {
                    switch (m_nType)
                    {
                        case 0:
                            Parent.SwitchUICTo(UIC_Charge);//充值
                            break;
                        case 1:
                            PromptManager.Instance.ShowConnectToServer();
                            // Claim request; its reply arrives in FirstChargeRewardResp, which
                            // hides the prompt shown here.
                            NetUtils.Send(41025, true);//领取
                            break;
                        case 2:
                            break;
                    }                    
                }
                break;
            case "GrayBG":
                {
                    // The gray background returns to whichever panel was current before this one.
                    Parent.SwitchUICTo(LastUIC);
                }
                break;
        }
	}

    private void ServerFirstBuyGiftRespInfo(int messageId, object args)
    {
        if (messageId != 41024 || args == null)
        {
            return;
        }

        PromptManager.Instance.HideConnectToServer();
        FirstChargeQueryResp sPlayer = (FirstChargeQueryResp)args;

        int result = sPlayer.getResult();
        // Result 1 is success; 10008 sends the auto-login message instead of an error prompt, and
        // every other code is shown as an error.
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
        int nchild = sPlayer.getRewardListCount();

        // An empty reward list leaves the existing grid untouched.
        if (nchild < 1)
        {
            return;
        }
        // Every grid child except the one named itemBack is destroyed before the new items are
        // added.
        TaijiTools.ClearAllChildBut(gird.transform, "itemBack", GameObject.Destroy);//清空
        //设置信息
        foreach (object child in sPlayer.getRewardList())
        {
            // A null entry ends the loop, so rewards after it are not shown.
            if (child == null)
                break;

            FirstChargeQueryRe data = (FirstChargeQueryRe)child;
            GameObject itemNode = Instantiate(m_ItemClone) as GameObject;
            itemNode.transform.parent = gird.transform;
            itemNode.transform.localScale = Vector3.one;
            itemNode.transform.localPosition = Vector3.zero;
            // Item names join type and number, e.g. type 4 with number 1001 gives 4_1001.
            itemNode.name = data.getChuType() + "_" + data.getNo();
            var itemContorl = itemNode.GetComponent<GiftChargeItemCtl>();
			itemContorl.ClickEvent += this.clickHandle;
            SetInfo(itemContorl, data);
			itemNode.SetActive(true);
        }
        gird.sorted = true;
        gird.repositionNow = true;
    }

    /// <summary>
    /// Only hero rewards get details; other types keep what the clone shows. The hero's icon prefab
    /// is placed into the placeholder icon's parent at the placeholder's position, the placeholder
    /// is hidden, and the labels get the start level, the two values computed for that level and
    /// the localized name.
    /// </summary>
    private void SetInfo(GiftChargeItemCtl itemContorl, FirstChargeQueryRe re)
    {
        Debug.LogError(re.getChuType());
        if (re.getChuType() == REWARD_HERO)
        {
            HeroItemData heroData = XMLManager.getInstance().HeroXmlVOClass.GetHeroItemData(re.getNo().ToString());
            if (heroData == null)
            {
                Debug.Log("未找到英雄");
                return;
            }
            strHeroNo = heroData.no.ToString();
            UnityEngine.Object prefab = null;
            string atlasName = string.Empty;
            MainCityPreloadManager.Instance.GetIconPrefabByHeroNo(heroData.no, 1, ref prefab, ref atlasName);
            if (prefab == null)
            {
                Debug.LogError(prefab);
                return;
            }
            GameObject icon = Instantiate(prefab) as GameObject;
            Transform parent = itemContorl.icon.transform.parent;
            TaijiTools.AddChildTo(parent, icon.transform, itemContorl.icon.transform.localPosition, Vector3.zero, new Vector3(1f, 1f, 1f));
            HeroHughFullIcon heroFullIconCtrl = icon.GetComponent<HeroHughFullIcon>();
            heroFullIconCtrl.SetData(heroData.no, atlasName, false);
            icon.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
            // After scaling to 0.8 the icon moves 20 right and 100 down from where AddChildTo left
            // it, e.g. (10, 0) becomes (30, -100).
            icon.transform.localPosition = new Vector3(icon.transform.localPosition.x + 20, icon.transform.localPosition.y - 100f, icon.transform.localPosition.z);
            prefab = null;
            itemContorl.icon.gameObject.SetActive(false);
            int[] resultPro = new int[2];
            XMLManager.Instance.HeroXmlVOClass.CalcaulatePropertiesByLevel(heroData.no, heroData.startLevel, out resultPro);
            itemContorl.LabAtt.text = heroData.startLevel.ToString();
            itemContorl.LabHp.text = resultPro[0].ToString();
            itemContorl.LabGuid.text = resultPro[1].ToString();
            itemContorl.LabHeroName.text = LocalizationManager.Instance.GetLocText(heroData.name);
            Debug.LogError(itemContorl.LabAtt.text + "," + itemContorl.LabHp.text + "," + itemContorl.LabGuid.text + "," + itemContorl.LabHeroName.text);
        }
    }
    //刷新数据
    private void UpDataRoleData()
    {
        // Parameterless form matching the m_UpdateRoleData event; it rereads the current flag from
        // role data.
        UpDataRoleData(RoleDataService.Instance.M_RoleData.m_FirstChargeFlag);
    }
    private void UpDataRoleData(byte FirstChargeFlag)
    {
        QueryHeroInfoRe isHeroInfo = null;
        foreach (QueryHeroInfoRe it in Client.Instance().Data.HeroStateList)
        {
            if (it.getHeroNo().ToString() == strHeroNo)
            {
                isHeroInfo = it;
                break;
            }
        }
        // Owning the rewarded hero in any status other than 3 shows the claimed state and
        // overrides the flag.
        if (isHeroInfo != null && isHeroInfo.getStatus() != 3)//判断是否拥有
        {
            m_LabEnterBtn.text = LocalizationManager.Instance.GetLocText("4-65-5");
            m_nType = 2;
            return;
        }
        // Flag values outside 0 to 2 change nothing, leaving the previous m_nType and button text.
        switch (FirstChargeFlag)
        {
            case FIRSTCHARGEFLAG_NOT:
                m_LabEnterBtn.text = LocalizationManager.Instance.GetLocText("4-65-2");
                m_nType = 0;
                break;
            case FIRSTCHARGEFLAG_NOTGET:
                m_LabEnterBtn.text = LocalizationManager.Instance.GetLocText("4-65-4");
                m_nType = 1;
                break;
            case FIRSTCHARGEFLAG_GET:
                m_LabEnterBtn.text = LocalizationManager.Instance.GetLocText("4-65-5");
                m_nType = 2;
                break;
        }
    }
    //领取奖励
    private void FirstChargeRewardResp(int messageId, object args)
    {
        PromptManager.Instance.HideConnectToServer();
        FirstChargeRewardResp result = (FirstChargeRewardResp)args;
        int res = result.getResult();
        if (res != 1)
        {
            if (res != 10008)
            {
                PromptManager.Instance.Error(res);
            }
            else
            {
                Client.Instance().SendAutoLoginMessage();
            }
            return;
        }
        // A successful claim sets the claimed state locally at once rather than waiting for
        // updated role data.
        UpDataRoleData((byte)FIRSTCHARGEFLAG_GET);
    }
}
