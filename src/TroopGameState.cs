/// <summary>
/// The troop query with the server: SendRequest asks for the role's troop types and levels (41729,
/// no body); a successful reply (41730 QuerySoldierResp) replaces ClientData.SoldierReList.
/// </summary>
public class TroopGameState
{
    private static TroopGameState _Instance;

    public static TroopGameState Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new TroopGameState();
            }
            return _Instance;
        }
    }

    /// <summary>
    /// Because the listener is added here, it is in place once Instance is first read, before
    /// SendRequest can send anything.
    /// </summary>
    private TroopGameState()
    {
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_QUERYSOLDIER_RESP, OnSoldierResp);
    }

    public void SendRequest()
    {
        NetUtils.Send(ServerMessage.SERVER_QUERYSOLDIER_REQ, true);
    }

    private void OnSoldierResp(int messageId, object args)
    {
        QuerySoldierResp resp = (QuerySoldierResp)args;
        int result = resp.getResult();
        // Result 10008 starts an automatic re-login instead of showing an error, and the soldier
        // list keeps its old entries.
        if (result == 10008)
        {
            Client.Instance().SendAutoLoginMessage();
            return;
        }
        // Any result other than 1 or 10008 shows the error and also leaves the list untouched.
        if (result != 1)
        {
            PromptManager.Instance.Error(result);
            return;
        }
        ClientData data = Client.Instance().Data;
        // The list is cleared and refilled in place, so an empty reply leaves it empty.
        data.SoldierReList.Clear();
        foreach (object o in resp.getSoldierList())
        {
            data.SoldierReList.Add((QuerySoldierRe)o);
        }
    }
}
