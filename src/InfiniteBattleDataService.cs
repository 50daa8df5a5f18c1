/// <summary>
/// Keeps the endless-battle replies: the rank list (42322) and the item shop list (42324, and
/// 42326 after a purchase), then tells the subscribers. A refused shop reply shows its error and
/// keeps the last good list. Listens from its first use on.
/// </summary>
public class InfiniteBattleDataService
{
    private static InfiniteBattleDataService s_Instance;

    public static InfiniteBattleDataService Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new InfiniteBattleDataService();
            }
            return s_Instance;
        }
    }

    public RankListRespDelegate mRankListRespDelegate;
    public RMBListRespDelegate mRMBListRespDelegate;

    public RankListResp mRankListResp;
    public QueryInfiniteItemResp mRMBListResp;

    /// <summary>
    /// Whole seconds of game time at the last rank reply; -1 before the first.
    /// </summary>
    public int mLastRankTime = -1;

    private InfiniteBattleDataService()
    {
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_RANKLIST_RESP, ServerRankListResp);
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_RMBLIST_RESP, ServerRMBListResp);
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_RMBITEMBUY_RESP, ServerRMBListResp);
    }

    private void ServerRankListResp(int messageId, object args)
    {
        mRankListResp = (RankListResp)args;
        mLastRankTime = UnityEngine.Mathf.FloorToInt(UnityEngine.Time.time);
        if (mRankListRespDelegate != null)
        {
            mRankListRespDelegate(mRankListResp);
        }
    }

    private void ServerRMBListResp(int messageId, object args)
    {
        QueryInfiniteItemResp resp = (QueryInfiniteItemResp)args;
        if (resp.getResult() == 1)
        {
            mRMBListResp = resp;
        }
        else
        {
            PromptManager.Instance.Error(resp.getResult());
        }
        if (mRMBListRespDelegate != null)
        {
            mRMBListRespDelegate(resp);
        }
    }
}
