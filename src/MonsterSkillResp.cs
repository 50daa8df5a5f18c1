/// <summary>
/// A response body with the ints result and sequence, which setSequnce declares in that order
/// through add under their field names.
/// </summary>
public class MonsterSkillResp : MessageBody
{
	private int result;
	private int sequence;
	public MonsterSkillResp()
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
