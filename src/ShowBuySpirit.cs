/*
 * Runs the stamina-purchase dialog. TryActive asks SpiritSpringState for the price, and the reply
 * either shows the offer or closes the notice. Confirm sends the buy request, and its reply closes
 * everything and, when CODE is 1, enters the stage. Each handler is added just before its request
 * is sent and removed when its reply arrives.
 */
using UnityEngine;

public class ShowBuySpirit : NotifyOnClickRoot {

	public NoticeShow NS=null;
	
	public UILabel INFOLABEL;
	
	/// <summary>
	/// Allows Confirm once per activation; it is cleared after the buy request is sent and on Exit.
	/// </summary>
	private bool isActive=false;
	/// <summary>
	/// A value of 1 enters the stage after a successful buy; NewShowCarbonInfo passes 0, so buying
	/// from a failed sweep only closes the view.
	/// </summary>
	public int CODE=0;
	
	void OnDestroy()
	{
		NS=null;
		SpiritSpringState.Instance.RemoveEnventHandler("QueryCost",new SpiritSpringState.Eventhandler(this.QueryBuySpilitResp));
		SpiritSpringState.Instance.RemoveEnventHandler("Buy",new SpiritSpringState.Eventhandler(this.TryBuyResp));
	}
	
	public void TryActive(int code)
	{
		if(!isActive)
		{
			isActive=true;
		}
		CODE=code;
		SpiritSpringState.Instance.AddEventHandler("QueryCost",new SpiritSpringState.Eventhandler(this.QueryBuySpilitResp));
		SpiritSpringState.Instance.SendQueryCostRequest();
	}
	
	private void Show(string info)
	{
		gameObject.SetActive(true);
		NS.SMIF.gameObject.SetActive(false);
		NS.gameObject.SetActive(true);
		INFOLABEL.text="[492516]"+info+"[-]";
	}
	
	private void QueryBuySpilitResp(object args)
	{
		SpiritSpringState.Instance.RemoveEnventHandler("QueryCost",new SpiritSpringState.Eventhandler(this.QueryBuySpilitResp));
		QueryAddForceResp resp=args as QueryAddForceResp;
		int result=resp.getResult();
		if(result!=1)
		{
			PromptManager.Instance.Error(result);
			NS.gameObject.SetActive(false);
			return;
		}
		// The notice closes without showing the offer when the result is an error, when no
		// purchases are left, or when the cost is zero or less.
		if(resp.getLeftBuyForceTimes()<=0)
		{
			PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("3-1-70230"),false,null);
			NS.gameObject.SetActive(false);
			return;
		}
		if(resp.getCostCoin()<=0)
		{
			PromptManager.Instance.ShowText("当前不能购买体力",false,null);
			NS.gameObject.SetActive(false);
			return;
		}
		Show(string.Format(LocalizationManager.Instance.GetLocText("4-26-3"),new object[]{resp.getCostCoin().ToString(),resp.getForcePoint().ToString()}));
	}
	
	private void TryBuyResp(object args)
	{
		SpiritSpringState.Instance.RemoveEnventHandler("Buy",new SpiritSpringState.Eventhandler(this.TryBuyResp));
		// Exit also closes the root view, and only after that is the stage entered for CODE 1;
		// CODE is then reset so a later buy does not enter again.
		Exit();
		
		//接泉点体力入坑
		if(CODE==1)
		{
			NS.ROOT.SCU.EnterSubCarbon();
			CODE=0;
		}
	}
	
	void ExceptionExit()
	{
		Exit();
	}
	
	void Exit()
	{
		INFOLABEL.text=string.Empty;
		isActive=false;
		gameObject.SetActive(false);
		NS.ROOT.Exit();
	}
	
	public override void NotifyOnClick (GameObject sender)
	{
		
		if(sender.name.Contains("Confirm"))
		{	
			if(!isActive)
			{
				return;
			}
			SpiritSpringState.Instance.AddEventHandler("Buy",new SpiritSpringState.Eventhandler(this.TryBuyResp));
			SpiritSpringState.Instance.SendBuyRequest();
			isActive=false;
		}
		// Cancel closes the dialog and the root view without buying.
		if(sender.name.Contains("Cancel"))
		{
			Exit();
		}
		
	}
}
