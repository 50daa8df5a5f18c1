/// <summary>
/// One damage record: a string position, an int skill number, the strings attackBuf and
/// beAttackBuf, and an int damage. RoleDamageRe names "RoleDamageRe" as the element type of its
/// list.
/// </summary>
public class RoleDamageRe : MessageBody
{
	private string position;
	private int skillNo;
	private string attackBuf;
	private string beAttackBuf;
	private int damage;
	public RoleDamageRe()
	{
	}

	/// <summary>
	/// Strings and ints alternate here, so reordering these calls changes the order
	/// ProtocolSequence receives them in even though the field types stay the same.
	/// </summary>
	public override void setSequnce(ProtocolSequence ps)
	{
		ps.addString("position", "flashCode", 0);
		ps.add("skillNo", 0);
		ps.addString("attackBuf", "flashCode", 0);
		ps.addString("beAttackBuf", "flashCode", 0);
		ps.add("damage", 0);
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
	public string getAttackBuf()
	{
		return this.attackBuf;
	}

	public void setAttackBuf(string attackBuf)
	{
		this.attackBuf = attackBuf;
	}
	public string getBeAttackBuf()
	{
		return this.beAttackBuf;
	}

	public void setBeAttackBuf(string beAttackBuf)
	{
		this.beAttackBuf = beAttackBuf;
	}
	public int getDamage()
	{
		return this.damage;
	}

	public void setDamage(int damage)
	{
		this.damage = damage;
	}
}
