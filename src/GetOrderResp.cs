/*
 * Message body holding one order string; setSequnce registers its field with the protocol
 * sequence, and the getter and setter read and write it.
 */
using UnityEngine;

public class GetOrderResp  : MessageBody{

	private string orderInfo;
	
	public GetOrderResp()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
        ps.addString("orderInfo", "flashCode", 0);

	}
	
	public string getOrderInfo()
	{
		return orderInfo;			
	}
		
	public void setOrderInfo(string orderInfo)
	{
		this.orderInfo=orderInfo;
	}
}
