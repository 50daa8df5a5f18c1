/// <summary>
/// Sends a request: the id goes in the head, the body (if any) after it.
/// </summary>
public static class NetUtils
{
	public static void Send (int messageId)
	{
		Send (messageId, null, true);
	}

	public static void Send (int messageId, bool waitResponse)
	{
		Send (messageId, null, waitResponse);
	}

	public static void Send (int messageId, MessageBody body, bool waitResponse)
	{
		GameMessageHead head = new GameMessageHead ();
		head.setProtocolId (messageId);
		SnailMessage message = new SnailMessage ();
		message.setHead (head);
		message.setBody (body);
		UnitySocket.Instance.sendData (message);
	}
}
