/*
 * Shows a purchase prompt whose cost comes from SpiritSpringState. TryActive registers a one-shot
 * "QueryCost" handler and sends the query, and that handler fills the title and info labels.
 * NotifyOnClick then either sends the buy request or just hides the panel.
 */
using UnityEngine;

public class BuySpilit : NotifyOnClickRoot
{
    public UILabel Title;

    public UILabel Info;

    public GameObject BtnBuy;

    public GameObject BtnCancel;

    private bool isActive = false;

    private int sceneCode;

    /// <summary>
    /// Localization key pairs indexed by the code passed to TryActive; row 0 or 1 picks the title
    /// key and the info format key.
    /// </summary>
    private string[][] CodeModeData=new string[2][]{new string[2]{"4-26-1","4-26-2"},
    new string[2]{"4-26-1","4-26-3"}};

    public void TryActive(int code)
    {
        if (!isActive)
        {
            isActive = true;
        }
        this.gameObject.SetActive(true);
        sceneCode = code;

        // Registered before the request is sent; the handler removes itself on the first reply, so
        // each TryActive call handles one response.
        SpiritSpringState.Instance.AddEventHandler("QueryCost", new SpiritSpringState.Eventhandler(QueryBuySpilitResp));
        SpiritSpringState.Instance.SendQueryCostRequest();
    }

    private void QueryBuySpilitResp(object args)
    {
        SpiritSpringState.Instance.RemoveEnventHandler("QueryCost", new SpiritSpringState.Eventhandler(this.QueryBuySpilitResp));
        QueryAddForceResp resp = args as QueryAddForceResp;
        // A cost of zero or less leaves the labels as they were, while the panel stays active from
        // TryActive.
        if (resp.getCostCoin()<=0)
        {
            return;
        }
        this.gameObject.SetActive(true);
        Title.text = "[492516]" + XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(CodeModeData[sceneCode][0]) + "[-]";
        // The info format receives the coin cost as {0} and the force point value as {1}, wrapped
        // in NGUI colour markup like the title.
        Info.text = "[492516]" + string.Format(LocalizationManager.Instance.GetLocText(CodeModeData[sceneCode][1]), resp.getCostCoin().ToString(), resp.getForcePoint().ToString()) + "[-]";

    }


    private void TryBuyResp(object args)
    {
        // Only unregisters the handler; the panel was already hidden when Confirm was clicked.
        SpiritSpringState.Instance.RemoveEnventHandler("Buy", new SpiritSpringState.Eventhandler(this.TryBuyResp));
    }

    public override void NotifyOnClick(GameObject sender)
    {
        // Matching is by substring of the clicked object's name, so any name containing "Confirm"
        // or "Cancel" triggers these branches.
        if (sender.name.Contains("Confirm"))
        {
            SpiritSpringState.Instance.AddEventHandler("Buy", new SpiritSpringState.Eventhandler(TryBuyResp));
            SpiritSpringState.Instance.SendBuyRequest();
            this.gameObject.SetActive(false);
            isActive = false;
        }
        if (sender.name.Contains("Cancel"))
        {
            this.gameObject.SetActive(false);
            isActive = false;
        }
    }
}
