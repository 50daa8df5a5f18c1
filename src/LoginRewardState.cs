using System.Collections.Generic;

/// <summary>
/// The login-reward query with the server: SendActivityLoginInfoRequest asks for the login reward
/// days (41987, no body); each reply (41988 QueryActivityLoginInfoResp) goes to the handlers added
/// for event "Query", which read its result themselves (a lost session logs in again first).
/// </summary>
public class LoginRewardState
{
    public delegate void Eventhandler(object args);

    private static LoginRewardState _Instance;

    public static LoginRewardState Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new LoginRewardState();
            }
            return _Instance;
        }
    }

    private Dictionary<string, Eventhandler> mHandlers = new Dictionary<string, Eventhandler>();

    private LoginRewardState()
    {
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_LOGINREWARD_RESP, OnQueryResp);
    }

    /// <summary>A handler already added for the event is not added twice.</summary>
    public void AddEventHandler(string evt, Eventhandler handler)
    {
        Eventhandler old;
        mHandlers.TryGetValue(evt, out old);
        mHandlers[evt] = old - handler + handler;
    }

    public void SendActivityLoginInfoRequest()
    {
        NetUtils.Send(ServerMessage.SERVER_LOGINREWARD_REQ, true);
    }

    private void OnQueryResp(int messageId, object args)
    {
        if (((QueryActivityLoginInfoResp)args).getResult() == 10008)
        {
            Client.Instance().SendAutoLoginMessage();
        }
        Eventhandler handler;
        if (mHandlers.TryGetValue("Query", out handler) && handler != null)
        {
            handler(args);
        }
    }
}
