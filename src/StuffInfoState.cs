/*
 * Replies are handled only after Instance is first read, because the private constructor is what
 * subscribes to the stuff reply. Screens add or remove delegates under an event name. A failing
 * reply goes to auto-login or an error prompt instead of the handlers.
 */
using System.Collections.Generic;

/// <summary>
/// The materials (stuff) query with the server: SendRequest asks for it (41235, no body); a successful reply
/// (41236 QueryStuffInfoResp) goes to the handlers added for event "Query".
/// </summary>
public class StuffInfoState
{
    public delegate void Eventhandler(object args);

    private static StuffInfoState _Instance;

    public static StuffInfoState Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new StuffInfoState();
            }
            return _Instance;
        }
    }

    private Dictionary<string, Eventhandler> mHandlers = new Dictionary<string, Eventhandler>();

    private StuffInfoState()
    {
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_QUERYSTUFF_RESP, OnQueryResp);
    }

    public void AddEventHandler(string evt, Eventhandler handler)
    {
        Eventhandler old;
        mHandlers.TryGetValue(evt, out old);
        // A missing key leaves old null, and null + handler is just handler, so the first add
        // needs no special case. Adding the same handler twice makes it run twice.
        mHandlers[evt] = old + handler;
    }

    public void RemoveEnventHandler(string evt, Eventhandler handler)
    {
        Eventhandler old;
        if (mHandlers.TryGetValue(evt, out old))
        {
            // Removing the last delegate stores null under the key, which OnQueryResp checks
            // before calling.
            mHandlers[evt] = old - handler;
        }
    }

    public void SendRequest()
    {
        NetUtils.Send(ServerMessage.SERVER_QUERYSTUFF_REQ, true);
    }

    private void OnQueryResp(int messageId, object args)
    {
        int result = ((QueryStuffInfoResp)args).getResult();
        Eventhandler handler;
        // Result 10008 sends the automatic login and skips both the prompt and the handlers.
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
