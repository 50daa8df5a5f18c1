/*
 * A response body with a result code and a list of SweepRewardRe entries, each carrying its own
 * drop item list, coin and experience. The int count precedes the list in setSequnce.
 */
using System.Collections.Generic;

public class SweepResp : MessageBody
{
	private int result;
	private int rewardListCount;
	private List<object> rewardList;
	public SweepResp()
	{
	}

	public override void setSequnce(ProtocolSequence ps)
	{
		ps.add("result", 0);
		ps.add("rewardListCount", 0);
		ps.addObjectArray("rewardList", "SweepRewardRe", "rewardListCount");
	}
	public int getResult()
	{
		return this.result;
	}

	public void setResult(int result)
	{
		this.result = result;
	}
	public int getRewardListCount()
	{
		return this.rewardListCount;
	}

	public void setRewardListCount(int rewardListCount)
	{
		this.rewardListCount = rewardListCount;
	}
	public List<object> getRewardList()
	{
		return this.rewardList;
	}

	public void setRewardList(List<object> list)
	{
		// Count and list are set separately; this setter leaves rewardListCount as it was.
		this.rewardList = list;
	}
}
