using UnityEngine;

/// <summary>
/// Endless-battle part of the fight scene, registered in Client.Data on Awake (every fight has
/// one: the skills add AttackandGUID_AddValue, which stays 0 outside endless fights). In an
/// endless fight it applies the run's mystery blessing, counts the coins and gold that fly to the
/// HUD, offers the owned endless items whose ShowTime matches the moment (Cost) and opens the final
/// rewards. Using an item sends 45095; at the revive moment a used item revives the team, while
/// closing the panel or owning none ends the fight as a loss.
/// </summary>
public class InfiniteBattleUI : MonoBehaviour
{
    /// <summary>
    /// The moments that offer items, as numbered by the ShowTime column of InfiniteItem.
    /// </summary>
    public enum Cost
    {
        eStart = 1,
        eRelive = 2,
    }

    public GameObject HUD;
    public UILabel CoinLabel;
    public UILabel GoldLabel;
    public GameObject RMBPanel;
    public UIGrid ItemGrid;
    public GameObject ItemTemplate;
    public GameObject CloseBtn;
    public RebornWindowController Reborn;
    public FinalRewards FinalRewards;

    public int MysteryBlessNo;
    public int AttackandGUID_AddValue;

    private int mCoin;
    private int mGold;
    private int mShowTime;
    private int mUsingNo;

    void Awake()
    {
        Client.Instance().Data.InfiniteBattleUI = this;
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_USERMBITEM_RESP, ServerUseItemResp);
        UIEventListener.Get(CloseBtn).onClick = OnClickClose;
        RMBPanel.SetActive(false);
        HUD.SetActive(FightProxy.Instance.FightType == 2);
        if (FightProxy.Instance.FightType == 2)
        {
            MysteryBlessNo = InfiniteBattleDataService.Instance.mRMBListResp.getMysteryNo();
            MesteryBlessData bless = null;
            XMLManager.Instance.MesteryBlessClass.MyDict.TryGetValue(MysteryBlessNo.ToString(), out bless);
            if (bless != null && bless.Type == BlessEffectType.ATTACKandGUID_ADD)
            {
                AttackandGUID_AddValue = bless.Reverse;
            }
        }
    }

    public void CoinPlus(int num)
    {
        mCoin += num;
        CoinLabel.text = mCoin.ToString();
    }

    public void GoldPlus(int num)
    {
        mGold += num;
        GoldLabel.text = mGold.ToString();
    }

    /// <summary>
    /// Lists the owned items for this moment, one row (Icon, Num, Desc) per item, named
    /// "Item_" + item number.
    /// </summary>
    public void ShowRMBItems(int showTime)
    {
        mShowTime = showTime;
        ItemTemplate.SetActive(false);
        TaijiTools.ClearAllChildBut(ItemGrid.transform, ItemTemplate.name, Destroy);
        int shown = 0;
        QueryInfiniteItemResp list = InfiniteBattleDataService.Instance.mRMBListResp;
        for (int i = 0; i < list.getInfiniteItemListCount(); i++)
        {
            InfiniteItemInfoRe item = (InfiniteItemInfoRe)list.getInfiniteItemList()[i];
            InfiniteItemData data = XMLManager.Instance.InfiniteItemClass.MyDict[item.getNo().ToString()];
            if (item.getNum() <= 0 || data.ShowTime != showTime)
            {
                continue;
            }
            GameObject row = NGUITools.AddChild(ItemGrid.gameObject, ItemTemplate);
            row.name = "Item_" + item.getNo();
            UISprite icon = row.transform.FindChild("Icon").GetComponent<UISprite>();
            icon.spriteName = data.Icon;
            icon.MakePixelPerfect();
            row.transform.FindChild("Num").GetComponent<UILabel>().text = item.getNum().ToString();
            row.transform.FindChild("Desc").GetComponent<UILabel>().text = string.Format(LocalizationManager.Instance.GetLocText(data.Detail), data.Reverse);
            UIEventListener.Get(row).onClick = OnClickItem;
            row.SetActive(true);
            shown++;
        }
        ItemGrid.repositionNow = true;
        RMBPanel.SetActive(shown > 0);
        if (shown == 0 && showTime == (int)Cost.eRelive)
        {
            Reborn.CancelReborn();
        }
    }

    public void ShowFinalRewards(SendFightEndResp resp)
    {
        RMBPanel.SetActive(false);
        FinalRewards.gameObject.SetActive(true);
        FinalRewards.ShowFinalRewards(resp);
    }

    void OnClickItem(GameObject go)
    {
        mUsingNo = int.Parse(go.name.Substring("Item_".Length));
        UseInfinitePropReq req = new UseInfinitePropReq();
        req.setPropNo(mUsingNo);
        PromptManager.Instance.ShowConnectToServer();
        NetUtils.Send(ServerMessage.SERVER_USERMBITEM_REQ, req, true);
    }

    void OnClickClose(GameObject go)
    {
        RMBPanel.SetActive(false);
        if (mShowTime == (int)Cost.eRelive)
        {
            Reborn.CancelReborn();
        }
    }

    /// <summary>
    /// A used item leaves the owned count one lower. At the revive moment the panel closes and the
    /// team revives as a paid revive does (the revive window's SuccessReborn: the time scale that
    /// the revive slowed comes back and a later fall may offer the revive again).
    /// </summary>
    void ServerUseItemResp(int messageId, object args)
    {
        PromptManager.Instance.HideConnectToServer();
        int result = ((UseInfinitePropResp)args).getResult();
        if (result != 1)
        {
            PromptManager.Instance.Error(result);
            return;
        }
        foreach (object o in InfiniteBattleDataService.Instance.mRMBListResp.getInfiniteItemList())
        {
            InfiniteItemInfoRe item = (InfiniteItemInfoRe)o;
            if (item.getNo() == mUsingNo)
            {
                item.setNum(item.getNum() - 1);
            }
        }
        if (mShowTime == (int)Cost.eRelive)
        {
            RMBPanel.SetActive(false);
            EnemyItemManager.m_Instence.fighOver = false;
            Reborn.SendMessage("SuccessReborn");
        }
        else
        {
            ShowRMBItems(mShowTime);
        }
    }
}
