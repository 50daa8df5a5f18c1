/// <summary>
/// Base of every message body. setSequnce names the fields in wire order; ProtocolSequence reads
/// and writes them.
/// </summary>
public abstract class MessageBody
{
	public MessageBody ()
	{
	}

	public abstract void setSequnce (ProtocolSequence ps);
}
