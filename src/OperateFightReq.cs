/*
 * A request body carrying a sequence number, a fight id and a list of OperateStepRe entries, each
 * of which is one string of ball ids. setSequnce registers the int count immediately before the
 * list it counts.
 */
using System.Collections.Generic;

public class OperateFightReq : MessageBody
{
	private int sequence;
	private string fightId;
	private int operateStepListCount;
	private List<object> operateStepList;
	public OperateFightReq()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
		ps.add("sequence", 0);
		ps.addString("fightId", "flashCode", 0);
		ps.add("operateStepListCount", 0);
		// The third argument ties the list to operateStepListCount. The setters do not update each
		// other, so callers must set the count and the list together.
		ps.addObjectArray("operateStepList", "OperateStepRe", "operateStepListCount");
	}
	public string getFightId()
	{
		return this.fightId;
	}

	public void setFightId(string fightId)
	{
		this.fightId = fightId;
	}
	public int getOperateStepListCount()
	{
		return this.operateStepListCount;
	}

	public void setOperateStepListCount(int operateStepListCount)
	{
		this.operateStepListCount = operateStepListCount;
	}
	public List<object> getOperateStepList()
	{
		return this.operateStepList;
	}

	public void setOperateStepList(List<object> operateStepList)
	{
		this.operateStepList = operateStepList;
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
