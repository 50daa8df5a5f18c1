/// <summary>
/// The head of a message: the protocol id that the frame carries before the body.
/// </summary>
public class GameMessageHead
{
	private long protocolId;

	public long getProtocolId ()
	{
		return protocolId;
	}

	public void setProtocolId (long protocolId)
	{
		this.protocolId = protocolId;
	}
}
