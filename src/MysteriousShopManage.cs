/// <summary>
/// Sends the shop's requests: redeeming an activation code (prop card). The reply reaches
/// MysteriousShopDataService.
/// </summary>
public class MysteriousShopManage
{
    private static MysteriousShopManage _Instance;

    public static MysteriousShopManage Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new MysteriousShopManage();
            }
            return _Instance;
        }
    }

    public void RequirePropCard(string propCardNo)
    {
        ActivateReq message = new ActivateReq();
        message.setPropCardNo(propCardNo);
        NetUtils.Send(ServerMessage.SERVER_ACTIVATE_REQ, message, true);
    }
}
