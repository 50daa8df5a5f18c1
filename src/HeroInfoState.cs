using System.Collections.Generic;

/// <summary>
/// The hero query with the server: SendHeroInfoMessage asks for the heroes (41217
/// QueryHeroInfoReq, hero id 0 = all of them) and adds the handler; each successful reply (41218)
/// hands its list of QueryHeroInfoRe to every handler added, until it is removed.
/// </summary>
public class HeroInfoState
{
    public delegate void HeroInfoRespEventHandler(List<object> heroInfoList);

    private static HeroInfoState _Instance;

    public static HeroInfoState Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new HeroInfoState();
            }
            return _Instance;
        }
    }

    private HeroInfoRespEventHandler mHandlers;

    private HeroInfoState()
    {
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_QUERYHEROINFO_RESQ, OnHeroInfoResp);
    }

    /// <summary>A handler already added is not added twice.</summary>
    public void AddHeroInfoRespEventHandler(HeroInfoRespEventHandler handler)
    {
        mHandlers -= handler;
        mHandlers += handler;
    }

    public void RemoveHeroInfoRespEnventHandler(HeroInfoRespEventHandler handler)
    {
        mHandlers -= handler;
    }

    public void SendHeroInfoMessage(long heroId, HeroInfoRespEventHandler handler)
    {
        AddHeroInfoRespEventHandler(handler);
        QueryHeroInfoReq req = new QueryHeroInfoReq();
        req.setHeroId(heroId);
        NetUtils.Send(ServerMessage.SERVER_QUERYHEROINFO_REQ, req, true);
    }

    private void OnHeroInfoResp(int messageId, object args)
    {
        QueryHeroInfoResp resp = (QueryHeroInfoResp)args;
        int result = resp.getResult();
        if (result == 10008)
        {
            Client.Instance().SendAutoLoginMessage();
        }
        else if (result != 1)
        {
            PromptManager.Instance.Error(result);
        }
        else if (mHandlers != null)
        {
            mHandlers(resp.getHeroInfoList());
        }
    }
}
