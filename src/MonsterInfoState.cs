/*
 * Lazily built singleton for the monster stock query: its constructor registers the reply
 * listener, so Instance must be touched before a reply can be handled. Handlers are kept per event
 * name as combined delegates. A reply's result picks one path: 10008 starts an automatic login,
 * any other code but 1 shows its error, and only 1 reaches the handlers.
 */
using System.Collections.Generic;

/// <summary>
/// The monster stock query with the server: SendRequest asks for it (41233, no body); a successful reply
/// (41234 QueryMonsterStockInfoResp) goes to the handlers added for event "Query".
/// </summary>
public class MonsterInfoState
{
    public delegate void Eventhandler(object args);

    private static MonsterInfoState _Instance;

    public static MonsterInfoState Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new MonsterInfoState();
            }
            return _Instance;
        }
    }

    private Dictionary<string, Eventhandler> mHandlers = new Dictionary<string, Eventhandler>();

    private MonsterInfoState()
    {
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_QUERYMONSTER_RESP, OnQueryResp);
    }

    public void AddEventHandler(string evt, Eventhandler handler)
    {
        Eventhandler old;
        mHandlers.TryGetValue(evt, out old);
        // For a new event old stays null, and null plus handler gives just handler; adding the
        // same handler twice makes it run twice per reply.
        mHandlers[evt] = old + handler;
    }

    public void RemoveEnventHandler(string evt, Eventhandler handler)
    {
        Eventhandler old;
        if (mHandlers.TryGetValue(evt, out old))
        {
            // Removing the last handler leaves a null entry under the name, which OnQueryResp
            // checks before calling.
            mHandlers[evt] = old - handler;
        }
    }

    public void SendRequest()
    {
        NetUtils.Send(ServerMessage.SERVER_QUERYMONSTER_REQ, true);
    }

    private void OnQueryResp(int messageId, object args)
    {
        int result = ((QueryMonsterStockInfoResp)args).getResult();
        Eventhandler handler;
        if (result == 10008)
        {
            Client.Instance().SendAutoLoginMessage();
        }
        else if (result != 1)
        {
            PromptManager.Instance.Error(result);
        }
        else if (mHandlers.TryGetValue("Query", out handler) && handler != null)
        {
            handler(args);
        }
    }
}
