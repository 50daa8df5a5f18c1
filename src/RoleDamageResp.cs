/// <summary>
/// A response body with result and sequence as ints, handed to ProtocolSequence by setSequnce in
/// that order.
/// </summary>
public class RoleDamageResp : MessageBody
{
	private int result;
	private int sequence;
	public RoleDamageResp()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
		ps.add("result", 0);
		ps.add("sequence", 0);
	}
	public int getResult()
	{
		return this.result;
	}

	public void setResult(int result)
	{
		this.result = result;
	}
	public int getSequence()
	{
		return this.sequence;
	}

	public void setSequence(int sequence)
	{
		this.sequence = sequence;
	}
}
