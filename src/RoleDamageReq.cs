/*
 * A request body for a fight id and a list of RoleDamageRe records, declared after a sequence
 * number. The int count goes into ProtocolSequence ahead of the list and is named as its count.
 */
using System.Collections.Generic;

public class RoleDamageReq : MessageBody
{
	private int sequence;
	private string fightId;
	/// <summary>
	/// This is an int count, unlike the short count in MonDeadReq.
	/// </summary>
	private int roleDamageReListCount;
	private List<object> roleDamageReList;
	public RoleDamageReq()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
		ps.add("sequence", 0);
		ps.addString("fightId", "flashCode", 0);
		ps.add("roleDamageReListCount", 0);
		ps.addObjectArray("roleDamageReList", "RoleDamageRe", "roleDamageReListCount");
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
	public int getRoleDamageReListCount()
	{
		return this.roleDamageReListCount;
	}

	public void setRoleDamageReListCount(int roleDamageReListCount)
	{
		this.roleDamageReListCount = roleDamageReListCount;
	}
	public List<object> getRoleDamageReList()
	{
		return this.roleDamageReList;
	}

	/// <summary>
	/// Stores the caller's list reference as passed, without copying it and without setting
	/// roleDamageReListCount.
	/// </summary>
	public void setRoleDamageReList(List<object> list)
	{
		this.roleDamageReList = list;
	}
}
