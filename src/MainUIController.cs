using UnityEngine;

/// <summary>
/// The main-city home panel: the top bar with the role's money, the buildings and the entrances
/// to the other screens. Each building is named as its CityRequireLevel CityName and is open or
/// locked as CityBuildingModule keeps it (the role's level against RequireLevel): a locked one
/// shows its "Lock" child and, clicked, its tip; an open one leads to its screen (zhandoufuben the
/// dungeon, shaota the trial tower, diaoxiang the arena, tushuguan the endless records, jiangying
/// the heroes, yishiting the treasure house). The other entrances are always open. Other panels
/// of the main city switch back here, and it shows the activity-8 notice on its activity entrance
/// while that operating activity runs. Entering it checks the main-city tutorial's home checkpoint.
/// </summary>
public class MainUIController : UIC
{
    public GameObject mActivity8;
    public UIC_0_Common UIC_Common;
    public DataServiceUpdate DataService;
    public GameObject PopRecords;
    public GameObject mArena;
    public GameObject[] mBuildings;

    private CityBuildingModule mCityModule;

    public void OnActivity8Update(bool v)
    {
        mActivity8.SetActive(v);
    }

    protected override void OnEnter()
    {
        base.OnEnter();
        UIC_Common.InitCommon(true, string.Empty);
        UIC_Common.Enter();
        if (mCityModule == null)
        {
            mCityModule = new CityBuildingModule();
            mCityModule.EnterState();
        }
        ShowBuildings();
        RoleDataService.Instance.m_UpdateRoleData += ShowBuildings;
        if (UserGuide.Instance.MAINCITY != null)
        {
            UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInMainCity();
        }
    }

    protected override void OnExit()
    {
        RoleDataService.Instance.m_UpdateRoleData -= ShowBuildings;
        base.OnExit();
    }

    private void OnDestroy()
    {
        RoleDataService.Instance.m_UpdateRoleData -= ShowBuildings;
        if (mCityModule != null)
        {
            mCityModule.End();
        }
    }

    private void ShowBuildings()
    {
        foreach (GameObject building in mBuildings)
        {
            building.transform.Find("Lock").gameObject.SetActive(mCityModule.GetCityBuildingInfo(building.name).mCityState == 0);
        }
    }

    public override void NotifyOnClick(GameObject sender)
    {
        base.NotifyOnClick(sender);
        UIC_Root root = (UIC_Root)Parent;
        if (System.Array.IndexOf(mBuildings, sender) >= 0)
        {
            CityInfo info = mCityModule.GetCityBuildingInfo(sender.name);
            if (info.mCityState == 0)
            {
                PromptManager.Instance.ShowText(info.mTip);
                return;
            }
        }
        switch (sender.name)
        {
        case "zhandoufuben":
            MainCityPreloadManager.Instance.Clear();
            SwitchLevel.Instance.Switch("CarbonMain");
            break;
        case "shaota":
            MainCityPreloadManager.Instance.Clear();
            SwitchLevel.Instance.Switch("DragonFight");
            break;
        case "diaoxiang":
            mArena.SetActive(true);
            break;
        case "tushuguan":
            PopRecords.SetActive(true);
            break;
        case "jiangying":
            root.SwitchUICTo(UIC_0_Common.Tabs.HeroGroup);
            break;
        case "yishiting":
            root.SwitchUICToType(typeof(UIC_34_Treasure));
            break;
        case "RoleBtn":
            ((UIC_29_RoleDetail)root.GetUICByType(typeof(UIC_29_RoleDetail))).SpecialEnter();
            break;
        case "LoginRewardBtn":
            DataService.ShowLoginReward();
            break;
        case "MailBtn":
            root.SwitchUICToType(typeof(UIC_14_Mail));
            break;
        case "FriendBtn":
            root.SwitchUICToType(typeof(UIC_15_Friend));
            break;
        case "ChargeBtn":
            root.SwitchUICTo(UIC_0_Common.Tabs.Recharge);
            break;
        case "VipBtn":
            root.SwitchUICToType(typeof(UIC_36_Vip));
            break;
        case "FirstChargeBtn":
            root.SwitchUICToType(typeof(UIC_31_FirstCharge));
            break;
        case "ShopBtn":
            root.SwitchUICToType(typeof(UIC_28_MysteriousShop));
            break;
        case "ExchangeGoldBtn":
            root.SwitchUICToType(typeof(UIC_32_ExchangeGold));
            break;
        case "PropBtn":
            root.SwitchUICTo(UIC_0_Common.Tabs.PropGroup);
            break;
        }
    }
}
