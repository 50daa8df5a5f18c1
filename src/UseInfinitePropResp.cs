/// <summary>
/// A response body whose only field, the int result, is declared to ProtocolSequence through add.
/// </summary>
public class UseInfinitePropResp : MessageBody
{
	private int result;
	public UseInfinitePropResp()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
		ps.add("result", 0);
	}
	public int getResult()
	{
		return this.result;
	}

	public void setResult(int result)
	{
		this.result = result;
	}
}
