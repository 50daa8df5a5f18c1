/*
 * Holds one dead monster's position, an HP gain and a list of AttackRe entries. setSequnce
 * registers the list's short count field just before the list and names it as the list's count.
 */
using System.Collections.Generic;

public class MonDeadRe : MessageBody
{
	private string deadPosition;
	private int addHP;
	private short attackReListCount;
	/// <summary>
	/// List&lt;object&gt; leaves the element type unchecked at compile time; only the "AttackRe"
	/// string in setSequnce states what belongs here.
	/// </summary>
	private List<object> attackReList;
	public MonDeadRe()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
		ps.addString("deadPosition", "flashCode", 0);
		ps.add("addHP", 0);
		ps.add("attackReListCount", 0);
		ps.addObjectArray("attackReList", "AttackRe", "attackReListCount");
	}
	public string getDeadPosition()
	{
		return this.deadPosition;
	}

	public void setDeadPosition(string deadPosition)
	{
		this.deadPosition = deadPosition;
	}
	public int getAddHP()
	{
		return this.addHP;
	}

	public void setAddHP(int addHP)
	{
		this.addHP = addHP;
	}
	public short getAttackReListCount()
	{
		return this.attackReListCount;
	}

	public void setAttackReListCount(short attackReListCount)
	{
		this.attackReListCount = attackReListCount;
	}
	public List<object> getAttackReList()
	{
		return this.attackReList;
	}

	public void setAttackReList(List<object> list)
	{
		this.attackReList = list;
	}
}
