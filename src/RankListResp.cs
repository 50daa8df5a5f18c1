using System.Collections.Generic;

/// <summary>
/// The endless-battle rank list: time left, own rank and the top entries.
/// @version Sender:Server Receiver:Client
/// </summary>
public class RankListResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  活动剩余时间(毫秒)  */
	private long remainTime;
	/**  自己的排名 0为无  */
	private int rank;
	/**  排行数量  */
	private int topRankListCount;
	/**  排行列表  */
	private List<object> topRankList;

	/// <summary>
	/// Reply to the rank list query (0xA552), kept by InfiniteBattleDataService.mRankListResp.
	/// remainTime is in milliseconds.
	/// </summary>
	public RankListResp ()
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
				ps.add ("remainTime", 0);
				ps.add ("rank", 0);
				ps.add ("topRankListCount", 0);
				ps.addObjectArray ("topRankList", "RankRe", "topRankListCount");
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public long getRemainTime ()
	{
		return remainTime;
	}
	
	public void setRemainTime (long remainTime)
	{
		this.remainTime = remainTime;
	}
	
	public int getRank ()
	{
		return rank;
	}
	
	public void setRank (int rank)
	{
		this.rank = rank;
	}
	
	public int getTopRankListCount ()
	{
		return topRankListCount;
	}
	
	public void setTopRankListCount (int topRankListCount)
	{
		this.topRankListCount = topRankListCount;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are RankRe.
	/// </summary>
	public List<object> getTopRankList ()
	{
		return topRankList;
	}
	
	public void setTopRankList (List<object> list)
	{
		this.topRankList = list;
	}



	
}
