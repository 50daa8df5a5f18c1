namespace NetMessage
{
	/// <summary>
	/// Message ids of the revive and level-end exchanges.
	/// </summary>
	public class EventTypes
	{
		public const int SEND_LEVEL_END = ServerMessage.SERVER_ENDFIGHT_REQ;
		public const int QUERY_REVIVE = ServerMessage.SERVER_RBORNQUERY_REQ;
		public const int QUERY_REVIVE_RESP = ServerMessage.SERVER_RBORNQUERY_RESP;
		public const int ROLE_REVIVE = ServerMessage.SERVER_REBORN_REQ;
		public const int ROLE_REVIVE_RESP = ServerMessage.SERVER_REBORN_RESP;
	}
}
