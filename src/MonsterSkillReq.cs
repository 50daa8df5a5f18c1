/// <summary>
/// A request body with a sequence number, a string position and an int skill number, declared to
/// ProtocolSequence in field order.
/// </summary>
public class MonsterSkillReq : MessageBody
{
	private int sequence;
	private string position;
	/// <summary>
	/// skillNo is an int registered with add, whereas ActivityNumReq keeps skillNo as a string.
	/// </summary>
	private int skillNo;
	public MonsterSkillReq()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
		ps.add("sequence", 0);
		ps.addString("position", "flashCode", 0);
		ps.add("skillNo", 0);
	}
	public int getSequence()
	{
		return this.sequence;
	}

	public void setSequence(int sequence)
	{
		this.sequence = sequence;
	}
	public string getPosition()
	{
		return this.position;
	}

	public void setPosition(string position)
	{
		this.position = position;
	}
	public int getSkillNo()
	{
		return this.skillNo;
	}

	public void setSkillNo(int skillNo)
	{
		this.skillNo = skillNo;
	}
}
