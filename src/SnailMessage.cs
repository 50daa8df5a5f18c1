/// <summary>
/// One message to send: its head and its body (no body sends an empty one).
/// </summary>
public class SnailMessage
{
	private GameMessageHead head;
	private MessageBody body;

	public GameMessageHead getHead ()
	{
		return head;
	}

	public void setHead (GameMessageHead head)
	{
		this.head = head;
	}

	public MessageBody getBody ()
	{
		return body;
	}

	public void setBody (MessageBody body)
	{
		this.body = body;
	}
}
