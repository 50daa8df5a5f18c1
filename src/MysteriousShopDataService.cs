/// <summary>
/// Holds the shop's reply listeners: the activation-code (prop card) reply is handed to the
/// subscribers of mActivateDelegate (the redeem-code screen's ActivateModule).
/// </summary>
public class MysteriousShopDataService
{
    public delegate void ActivateDelegate(ActivateResp resp);

    public ActivateDelegate mActivateDelegate;

    private static MysteriousShopDataService _Instance;

    public static MysteriousShopDataService Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new MysteriousShopDataService();
            }
            return _Instance;
        }
    }

    private MysteriousShopDataService()
    {
        Client.NetMessageDispather.addEventListener(ServerMessage.SERVER_ACTIVATE_RESP, ServerActivateResp);
    }

    private void ServerActivateResp(int messageId, object args)
    {
        if (mActivateDelegate != null)
        {
            mActivateDelegate((ActivateResp)args);
        }
    }
}
