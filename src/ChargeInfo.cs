/*
 * Drives a purchase-confirmation panel for one chargeable item. SetInfo fills the item name and
 * price from the item record and asks the server for the player's balance; the balance reply fills
 * the remaining labels. Awake subscribes to the balance and buy replies on the shared network
 * dispatcher, then uses InitEvent to route every child collider's clicks into ClickEvent. The
 * close and charge buttons are recognised by a substring of the clicked object's name.
 */
using UnityEngine;
using Meteor2._2_Protocol;

public class ChargeInfo
    : UIController
{

    public UIC_20_Charge Root;
    public GameObject BtnPay;
    public UILabel labTitle;
    public UILabel lab1;
    public UILabel lab1_1;
    public UILabel lab2;
    public UILabel lab2_1;
    public UILabel lab3;
	public UILabel lab3_1;

	public UILabel lab4;
    private QueryItemRe re;
    private Meteor2._2_Protocol.QueryMoneyResp respMoney;

    private void OnDestroy()
    {
        Root = null;

        BtnPay = null;
        labTitle = null;
        lab1 = null;
        lab1_1 = null;
        lab2 = null;
        lab2_1 = null;
        lab3 = null;
        lab3_1 = null;

		lab4 = null;
    }

    

	void Awake()
	{
        // Subscribing in Awake means both handlers exist before any SetInfo call sends a request.
        Client.NetMessageDispather.addEventListener((int)(ProtocolMessage.BuyItemResp), ServerBuyItemRespInfo);
        Client.NetMessageDispather.addEventListener((int)(ProtocolMessage.QueryMoneyResp), QueryMoneyRespInfo);

		InitEvent();
	}

    void OnEnable()
    {
        initTxt();
    }

    void initTxt()
    {
        labTitle.text = LocalizationManager.Instance.GetLocText("04-02-1");
        lab1.text = LocalizationManager.Instance.GetLocText("04-02-2");
        lab2.text = LocalizationManager.Instance.GetLocText("04-02-3");
        lab3.text = LocalizationManager.Instance.GetLocText("04-02-4");
    }


    /// <summary>
    /// Buttons are matched with Contains on the object name, so any child whose name includes one
    /// of these substrings takes the same branch.
    /// </summary>
    protected override void ClickEvent(GameObject sender)
    {

        if (sender.name.Contains("BtnClose"))
        {
            gameObject.SetActive(false);

            
        }
        else if (sender.name.Contains("BtnPay"))
        { 
        }
        else if (sender.name.Contains("BtnCharge"))
        {
            //打开充值界面
            Application.OpenURL("http://www3.recharge.example/imprest/mobile/index.html"); 
            // The panel hides right after the external charge page is opened.
            gameObject.SetActive(false);
        }

      
    }


    /// <summary>
    /// QueryMoneyRespInfo hides the connecting prompt shown here. Until that reply arrives, the
    /// balance label is cleared and the shortfall label hidden. re must be stored here before the
    /// reply comes, since SetMoney reads its price.
    /// </summary>
    public void SetInfo(QueryItemRe re)
    {
        PromptManager.Instance.ShowConnectToServer();
        this.re = re;

        ChargeItemVo cVo = XMLManager.Instance.ChargeItemXMLClass.GetText(re.getNo());

        lab1_1.text = LocalizationManager.Instance.GetLocText(cVo.name);
        lab2_1.text = LocalizationManager.Instance.GetMixLocText("04-02-8", re.getPrice());

		lab4.gameObject.SetActive(false);

		lab3_1.text = string.Empty;

        NetUtils.Send((int)Protocol2.QueryMoney);//获取余额
    }


    /// <summary>
    /// On success the balance is shown. A session error triggers an automatic re-login instead of
    /// an error prompt; any other result code is shown as an error.
    /// </summary>
    void QueryMoneyRespInfo(int messageId, object args)
    {
        PromptManager.Instance.HideConnectToServer();
        Debug.LogError("respMoney");
        respMoney = (QueryMoneyResp)args;
        int result = respMoney.getResult();
        if (result == (int)Protocol3Result.SUCCESS)
        {
            SetMoney(respMoney.getRemainMoney());
        }
        else if (result == (int)Protocol3Result.SESSIONERROR)
        {

            Client.Instance().SendAutoLoginMessage();
        }
        else
        {
            PromptManager.Instance.Error(result);
        }


       

       
    }

    /// <summary>
    /// 设置充值金额
    /// </summary>
    /// <param name="money"></param>
    void SetMoney(int money)
    {
        lab3_1.text = LocalizationManager.Instance.GetMixLocText("04-02-08", money);

        // lab4 is shown only when the balance is below the price, with the shortfall coloured.
        // Example: price 30 and balance 10 give b false, so lab4 appears showing 20.
        bool b = money >= re.getPrice();


		lab4.gameObject.SetActive(!b);

        string mss = LocalizationManager.Instance.GetMixLocText("04-02-05", TaijiTools.Color((re.getPrice() - money)+"", "b9271d"));
		

		lab4.text = mss;

       


       
    }




    /// <summary>
    /// A not-enough-gold result gets no error prompt. Any failure other than that or a session
    /// error goes to PromptManager.Error.
    /// </summary>
    void ServerBuyItemRespInfo(int messageId, object args)
    {
       
		PromptManager.Instance.HideConnectToServer();

        BuyItemResp buyItemResp = (BuyItemResp)args;

		int result = buyItemResp.getResult();

        if (result == (int)Protocol3Result.SUCCESS)
        {
            Debug.Log("购买成功");
        }
        else if (result == (int)Protocol3Result.SESSIONERROR)
        {
          
            Client.Instance().SendAutoLoginMessage();
        }
        else
        {
            if (result == (int)ProtocolReslt.BongLess_GOLD)
            {
            }
            else
            {
                PromptManager.Instance.Error(result);
            }
        }

       
    }
}
