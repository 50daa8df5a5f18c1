/// <summary>
/// A request body holding an int sequence and two strings, fightId and skillNo; setSequnce declares
/// them to ProtocolSequence in that same field order, each under its field name.
/// </summary>
public class ActivityNumReq : MessageBody
{
	private int sequence;
	private string fightId;
	/// <summary>
	/// skillNo is a string here, registered with addString, unlike the int skillNo in
	/// MonsterSkillReq.
	/// </summary>
	private string skillNo;
	public ActivityNumReq()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
		ps.add("sequence", 0);
		ps.addString("fightId", "flashCode", 0);
		ps.addString("skillNo", "flashCode", 0);
	}
	public int getSequence()
	{
		return this.sequence;
	}

	public void setSequence(int sequence)
	{
		this.sequence = sequence;
	}
	public string getFightId()
	{
		return this.fightId;
	}

	public void setFightId(string fightId)
	{
		this.fightId = fightId;
	}
	public string getSkillNo()
	{
		return this.skillNo;
	}

	public void setSkillNo(string skillNo)
	{
		this.skillNo = skillNo;
	}
}
