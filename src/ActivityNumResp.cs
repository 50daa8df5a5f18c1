/// <summary>
/// A response body of two ints, result and sequence, which setSequnce declares to ProtocolSequence
/// in that order, each by its field name.
/// </summary>
public class ActivityNumResp : MessageBody
{
	private int result;
	private int sequence;
	public ActivityNumResp()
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
