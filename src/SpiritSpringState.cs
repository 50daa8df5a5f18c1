using System.Collections.Generic;

/// <summary>
/// Stamina with the server: the stamina query (event "Query", QueryForceResp), the purchase price
/// query (event "QueryCost", QueryAddForceResp) and the purchase (event "Buy", AddForceResp). Each
/// reply goes to the handlers added for its event; the price reply also keeps the purchases left
/// for display, and a successful purchase asks for the stamina again so its displays update.
/// </summary>
public class SpiritSpringState
{
    public delegate void Eventhandler(object args);

    private static SpiritSpringState _Instance;

    public static SpiritSpringState Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new SpiritSpringState();
            }
            return _Instance;
        }
    }

    /// <summary>Stamina purchases left today, from the last price reply.</summary>
    public int leftTimeForShow;

    private Dictionary<string, Eventhandler> mHandlers = new Dictionary<string, Eventhandler>();

    private SpiritSpringState()
    {
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_QUERYSPIRIT_RESP, OnQueryResp);
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_QUERYBUYSPIRIT_RESP, OnQueryCostResp);
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_BUYSPIRIT_RESP, OnBuyResp);
    }

    public void AddEventHandler(string evt, Eventhandler handler)
    {
        Eventhandler old;
        mHandlers.TryGetValue(evt, out old);
        mHandlers[evt] = old + handler;
    }

    public void RemoveEnventHandler(string evt, Eventhandler handler)
    {
        Eventhandler old;
        if (mHandlers.TryGetValue(evt, out old))
        {
            mHandlers[evt] = old - handler;
        }
    }

    public void SendQuerySpiritRequest()
    {
        NetUtils.Send(ServerMessage.SERVER_QUERYSPIRIT_REQ, true);
    }

    public void SendQueryCostRequest()
    {
        NetUtils.Send(ServerMessage.SERVER_QUERYBUYSPIRIT_REQ, true);
    }

    public void SendBuyRequest()
    {
        NetUtils.Send(ServerMessage.SERVER_BUYSPIRIT_REQ, true);
    }

    private void Dispatch(string evt, object args)
    {
        Eventhandler handler;
        if (mHandlers.TryGetValue(evt, out handler) && handler != null)
        {
            handler(args);
        }
    }

    private void OnQueryResp(int messageId, object args)
    {
        Dispatch("Query", args);
    }

    private void OnQueryCostResp(int messageId, object args)
    {
        leftTimeForShow = ((QueryAddForceResp)args).getLeftBuyForceTimes();
        Dispatch("QueryCost", args);
    }

    private void OnBuyResp(int messageId, object args)
    {
        int result = ((AddForceResp)args).getResult();
        if (result == 1)
        {
            SendQuerySpiritRequest();
        }
        else if (result == 10008)
        {
            Client.Instance().SendAutoLoginMessage();
        }
        else
        {
            PromptManager.Instance.Error(result);
        }
        Dispatch("Buy", args);
    }
}
