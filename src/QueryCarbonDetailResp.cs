/*
 * Holds the details of one sub-stage: a result code, the total and remaining challenge counts, a
 * reward list with its size, and the NPC helper string. setSequnce gives the six fields in wire
 * order, with rewardListSize placed just before the rewardList that names it. Each getter and
 * setter reads or writes one field with no checks, so the list and the string stay null until they
 * are set.
 */
using System.Collections.Generic;

/// <summary>
/// Reply to QueryCarbonDetailReq: the outcome, challenge counts, rewards and the NPC helper.
/// </summary>
public class QueryCarbonDetailResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  总挑战次数（-1 不限）  */
	private int totalChallengeTimes;
	/**  剩余挑战次数  */
	private int leftChallengeTimes;
	private int rewardListSize;
	private List<object> rewardList;
	/**  助战英雄（空或 heroNo_level）  */
	private string npcHero;

	public QueryCarbonDetailResp ()
	{
	}

	/**
	* 得到报文的协议序列，顺序不可改变
	* 协议序列内字段名必须和属性保持一致
	* add方法的第二个参数，在client端是不生效的，服务端会读
	*  @return  协议序列 
	* 报文协议
	*/
	public override void setSequnce (ProtocolSequence ps)
	{
				ps.add ("result", 0);
				ps.add ("totalChallengeTimes", 0);
				ps.add ("leftChallengeTimes", 0);
				ps.add ("rewardListSize", 0);
				// The third argument names rewardListSize, which is added on the line before, so
				// these two lines must keep this order and matching names; the elements are given
				// as ActivityCommonItemInfoRe but are held as plain objects.
				ps.addObjectArray ("rewardList", "ActivityCommonItemInfoRe", "rewardListSize");
				ps.addString ("npcHero", "flashCode", 0);
	}

	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getTotalChallengeTimes ()
	{
		return totalChallengeTimes;
	}
	
	public void setTotalChallengeTimes (int totalChallengeTimes)
	{
		this.totalChallengeTimes = totalChallengeTimes;
	}
	
	public int getLeftChallengeTimes ()
	{
		return leftChallengeTimes;
	}
	
	public void setLeftChallengeTimes (int leftChallengeTimes)
	{
		this.leftChallengeTimes = leftChallengeTimes;
	}
	
	public int getRewardListSize ()
	{
		return rewardListSize;
	}
	
	public void setRewardListSize (int rewardListSize)
	{
		this.rewardListSize = rewardListSize;
	}
	
	/// <summary>
	/// Returns null until setRewardList runs; callers cast each element themselves.
	/// </summary>
	public List<object> getRewardList ()
	{
		return rewardList;
	}
	
	public void setRewardList (List<object> list)
	{
		this.rewardList = list;
	}
	
	public string getNpcHero ()
	{
		return npcHero;
	}
	
	public void setNpcHero (string npcHero)
	{
		this.npcHero = npcHero;
	}
}
