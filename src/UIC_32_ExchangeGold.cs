/*
 * Drives the gold exchange panel. Start registers the exchange response and the refresh event and
 * fills the gold, diamond and remaining-count labels from RoleDataService. The enter button checks
 * the remaining count, sends the exchange request and shows the waiting prompt; the response
 * reports the result and asks MainCityGameState to send its follow-up exchange request, and the
 * refresh event rewrites the labels from role data. Close and background clicks both go through
 * Close.
 */
using UnityEngine;


public class UIC_32_ExchangeGold : UIC
{
    public UILabel m_GoldLabel;
    public UILabel m_CoinLabel;
    public Transform mIconRoot;
    public UILabel mLeftTime;

    int m_coins;
    int m_golds;

    void Start()
    {
        Client.NetMessageDispather.addEventListener(42314, ServerExchangeGoldResp);
        MainCityGameState.Instance.AddEventListener("Event_ReFresh_GoldExchange", OnReFreshGoldExchange);
        m_GoldLabel.text = RoleDataService.Instance.GetGold.ToString();
        m_CoinLabel.text = RoleDataService.Instance.NeedDiamond.ToString();
        // Remaining count over the maximum, e.g. a maximum of 5 with 2 used shows 3/5.
        mLeftTime.text = (RoleDataService.Instance.MaxGoldExchangeTime - RoleDataService.Instance.CurrentGoldExchangeTime).ToString() + "/" + RoleDataService.Instance.MaxGoldExchangeTime;

    }
    void OnDestroy()
    {
        m_GoldLabel = null;
        m_CoinLabel = null;
        mIconRoot = null;
        mLeftTime = null;
    }
    public override void Enter()
    {
        base.Enter();
    }

    protected override void OnEnter()
    {
        base.Enter();
    }

    private void ServerExchangeGoldResp(int messageId, object args)
    {
        PromptManager.Instance.HideConnectToServer();
        ParseGolds2CoinsResp sPlayer = (ParseGolds2CoinsResp)args;
        int result = sPlayer.getResult();
        if (result != 1)
        {
            // Failure and success both fall through to SendExchangeDiamond2Gold; only 10008
            // returns early, after sending the auto-login message.
            if (result != 10008)
                PromptManager.Instance.Error(result);
            else
            {
                Client.Instance().SendAutoLoginMessage();
                return;
            }
        }
        else
        {
            PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-69-1"), false);
        }
        MainCityGameState.Instance.SendExchangeDiamond2Gold();
    }


    private void OnReFreshGoldExchange(object sender, ClientEventArgs cea)
    {
        // Each label is null-checked because OnDestroy clears the label fields.
        if (mLeftTime != null)
        {
            mLeftTime.text = (RoleDataService.Instance.MaxGoldExchangeTime - RoleDataService.Instance.CurrentGoldExchangeTime).ToString() + "/" + RoleDataService.Instance.MaxGoldExchangeTime;

        }
        if (m_GoldLabel != null)
        {
            m_GoldLabel.text = RoleDataService.Instance.GetGold.ToString();
        }
        if (m_CoinLabel != null)
        {
            m_CoinLabel.text = RoleDataService.Instance.NeedDiamond.ToString();
        }
    }

    public override void Exit()
    {
        base.Exit();
    }




    public void UpdateUI()
    {
    }

    /// <summary>
    /// Hides the panel. Opened as the current panel of its parent (the home panel's entrance, the
    /// everyday activities' "go to"), it goes back to the panel it was opened from, which the
    /// switch had hidden; otherwise it only hides.
    /// </summary>
    private void Close()
    {
        if (Parent != null && Parent.CurrUIC == this && LastUIC != null)
        {
            Parent.SwitchUICTo(LastUIC);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
    public override void NotifyOnClick(GameObject sender)
    {
        Debug.Log(sender.name);
        switch (sender.name)
        {
            case "ButClose":
                Close();
                break;
            case "ButEnter":
                {
                    // With no exchanges left, e.g. 5 of 5 used, error 75136 is shown and nothing
                    // is sent.
                    if ((RoleDataService.Instance.MaxGoldExchangeTime - RoleDataService.Instance.CurrentGoldExchangeTime) <= 0)
                    {
                        PromptManager.Instance.Error(75136);
                        return;
                    }

                    ParseGolds2CoinsReq req = new ParseGolds2CoinsReq();
                    // The request carries NeedDiamond in its golds field and GetGold in its coins
                    // field, the same values the labels display.
                    req.setGolds(RoleDataService.Instance.NeedDiamond);
                    req.setCoins(RoleDataService.Instance.GetGold);
                    NetUtils.Send(42313, req, true);
                    PromptManager.Instance.ShowConnectToServer();
                }
                break;
            case "GrayBG":
                {
                    Close();
                }
                break;
        }
    }
}
