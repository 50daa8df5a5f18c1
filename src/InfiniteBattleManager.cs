/// <summary>
/// Sends the endless-battle requests: the rank list, the item shop list and an item purchase. The
/// replies are kept and announced by InfiniteBattleDataService.
/// </summary>
public class InfiniteBattleManager
{
    private static InfiniteBattleManager s_Instance;

    public static InfiniteBattleManager Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new InfiniteBattleManager();
            }
            return s_Instance;
        }
    }

    public void RequireRankList()
    {
        NetUtils.Send(ServerMessage.SERVER_RANKLIST_REQ, true);
    }

    public void RequireRMBList()
    {
        NetUtils.Send(ServerMessage.SERVER_RMBLIST_REQ, true);
    }

    public void RequireBuyRMBItem(int no)
    {
        BuyInfiniteItemReq req = new BuyInfiniteItemReq();
        req.setNo(no);
        NetUtils.Send(ServerMessage.SERVER_RMBITEMBUY_REQ, req, true);
    }
}
