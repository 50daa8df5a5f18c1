/// <summary>
/// Describes one attack as four strings followed by two ints. setSequnce declares them to
/// ProtocolSequence in field order, with strings going through addString and ints through add.
/// MonDeadRe names "AttackRe" as the element type of its attackReList.
/// </summary>
public class AttackRe : MessageBody
{
	private string attackId;
	private string attackBuf;
	private string beAttackBuf;
	private string reverse;
	private int damage;
	private int maxHP;
	public AttackRe()
	{
	}

	/// <summary>
	/// Each name string equals a private field name, so renaming a field means changing its string
	/// here too.
	/// </summary>
	public override void setSequnce(ProtocolSequence ps)
	{
		ps.addString("attackId", "flashCode", 0);
		ps.addString("attackBuf", "flashCode", 0);
		ps.addString("beAttackBuf", "flashCode", 0);
		ps.addString("reverse", "flashCode", 0);
		ps.add("damage", 0);
		ps.add("maxHP", 0);
	}
	public string getAttackId()
	{
		return this.attackId;
	}

	public void setAttackId(string attackId)
	{
		this.attackId = attackId;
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
	public string getReverse()
	{
		return this.reverse;
	}

	public void setReverse(string reverse)
	{
		this.reverse = reverse;
	}
	public int getDamage()
	{
		return this.damage;
	}

	public void setDamage(int damage)
	{
		this.damage = damage;
	}
	public int getMaxHP()
	{
		return this.maxHP;
	}

	public void setMaxHP(int maxHP)
	{
		this.maxHP = maxHP;
	}
}
