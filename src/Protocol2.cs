namespace Meteor2._2_Protocol
{
	/// <summary>
	/// Request ids of the shop's purchase exchanges.
	/// </summary>
	public enum Protocol2
	{
		QueryMoney = ServerMessage.SERVER_QUERYMONEYRESP_REQ,
	}
}
