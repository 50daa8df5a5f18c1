namespace Meteor2._2_Protocol
{
	/// <summary>
	/// Response ids of the shop's purchase exchanges.
	/// </summary>
	public enum ProtocolMessage
	{
		BuyItemResp = ServerMessage.SERVER_BUYITEM_RESP,
		QueryMoneyResp = ServerMessage.SERVER_QUERYMONEYRESP_RESP,
	}
}
