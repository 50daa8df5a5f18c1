/// <summary>
/// Describes a skill use: a long hero id, three strings and an int. These are declared to
/// ProtocolSequence in field order, with add for numbers and addString for strings.
/// </summary>
public class SkillRe : MessageBody
{
	/// <summary>
	/// heroId is long but is registered through the same add call as the int propAddAttack.
	/// </summary>
	private long heroId;
	/// <summary>
	/// skillNo is a string here, as in ActivityNumReq.
	/// </summary>
	private string skillNo;
	private string objectNum;
	private string reverse;
	private int propAddAttack;
	public SkillRe()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
		ps.add("heroId", 0);
		ps.addString("skillNo", "flashCode", 0);
		ps.addString("objectNum", "flashCode", 0);
		ps.addString("reverse", "flashCode", 0);
		ps.add("propAddAttack", 0);
	}
	public long getHeroId()
	{
		return this.heroId;
	}

	public void setHeroId(long heroId)
	{
		this.heroId = heroId;
	}
	public string getSkillNo()
	{
		return this.skillNo;
	}

	public void setSkillNo(string skillNo)
	{
		this.skillNo = skillNo;
	}
	public string getObjectNum()
	{
		return this.objectNum;
	}

	public void setObjectNum(string objectNum)
	{
		this.objectNum = objectNum;
	}
	public string getReverse()
	{
		return this.reverse;
	}

	public void setReverse(string reverse)
	{
		this.reverse = reverse;
	}
	public int getPropAddAttack()
	{
		return this.propAddAttack;
	}

	public void setPropAddAttack(int propAddAttack)
	{
		this.propAddAttack = propAddAttack;
	}
}
