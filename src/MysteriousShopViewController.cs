using UnityEngine;

/// <summary>
/// The shop view that ShopRootViewController shows (its mShopView). mShopType tells which shop the
/// opening screen asked for: 0 the endless-battle records' shop, 1 the arena's shop.
/// Each time it appears it asks for the mysterious shop's goods (42337, answered by 42338 with
/// QueryInfiniteItemResp) and lists them, one clone of mItemPrefab per good in mGrid: the prop's
/// name, the amount, the price and the coin it costs (costType 1 gold coins "jinbi2", else
/// diamonds "baoshi2"). A row's BuyBtn buys that good (42339, answered by 42340); the goods are
/// then asked again.
/// </summary>
public class MysteriousShopViewController : UIController
{
    public int mShopType;
    public GameObject mItemPrefab;
    public UIGrid mGrid;

    private bool mHasInited;

    public override void ViewWillAppear()
    {
        base.ViewWillAppear();
        if (!mHasInited)
        {
            mHasInited = true;
            Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_QUERYMYSTERY_RESP, QueryMysteryResp);
            Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_BUYMYSTERY_RESP, BuyMysteryResp);
        }
        PromptManager.Instance.ShowConnectToServer();
        NetUtils.Send(ServerMessage.SERVER_QUERYMYSTERY_REQ, true);
    }

    private void QueryMysteryResp(int messageId, object args)
    {
        PromptManager.Instance.HideConnectToServer();
        QueryInfiniteItemResp resp = (QueryInfiniteItemResp)args;
        if (resp.getResult() != 1)
        {
            PromptManager.Instance.Error(resp.getResult());
            return;
        }
        TaijiTools.ClearAllChildBut(mGrid.transform, "itemBack", GameObject.Destroy);
        for (int i = 0; i < resp.getInfiniteItemListCount(); i++)
        {
            InfiniteItemInfoRe re = (InfiniteItemInfoRe)resp.getInfiniteItemList()[i];
            GameObject go = Instantiate(mItemPrefab) as GameObject;
            go.name = "Good_" + i;
            go.transform.parent = mGrid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            PropData prop = XMLManager.Instance.PropXmlClass.GetPropData(re.getNo().ToString());
            go.transform.Find("Name").GetComponent<UILabel>().text = prop != null ? LocalizationManager.Instance.GetLocText(prop.Name) : re.getNo().ToString();
            go.transform.Find("Num").GetComponent<UILabel>().text = "x" + re.getNum();
            go.transform.Find("Price").GetComponent<UILabel>().text = re.getPrice().ToString();
            go.transform.Find("Cost").GetComponent<UISprite>().spriteName = re.getCostType() == 1 ? "jinbi2" : "baoshi2";
            int no = re.getNo();
            UIEventListener.Get(go.transform.Find("BuyBtn").gameObject).onClick = delegate(GameObject sender) { Buy(no); };
            go.SetActive(true);
        }
        mGrid.repositionNow = true;
    }

    private void Buy(int no)
    {
        PromptManager.Instance.ShowConnectToServer();
        BuyMysteryReq message = new BuyMysteryReq();
        message.setNo(no);
        NetUtils.Send(ServerMessage.SERVER_BUYMYSTERY_REQ, message, true);
    }

    private void BuyMysteryResp(int messageId, object args)
    {
        PromptManager.Instance.HideConnectToServer();
        int result = ((BuyItemResp)args).getResult();
        if (result != 1)
        {
            PromptManager.Instance.Error(result);
            return;
        }
        PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-96-9"), false, null);
        NetUtils.Send(ServerMessage.SERVER_QUERYMYSTERY_REQ, true);
    }
}
