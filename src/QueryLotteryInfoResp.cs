using System.Collections.Generic;

/// <summary>
/// The lotteries and their buttons (42296).
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryLotteryInfoResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  抽奖数量  */
	private int lotteryInfoListSize;
	/**  抽奖列表  */
	private List<object> lotteryInfoList;

	/// <summary>
	/// Reply 42296 to 42295, read by DataServiceUpdate and UIC_34_Treasure.
	/// </summary>
	public QueryLotteryInfoResp ()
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
				ps.add ("lotteryInfoListSize", 0);
				ps.addObjectArray ("lotteryInfoList", "QueryLotteryInfoRe", "lotteryInfoListSize");
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getLotteryInfoListSize ()
	{
		return lotteryInfoListSize;
	}
	
	public void setLotteryInfoListSize (int lotteryInfoListSize)
	{
		this.lotteryInfoListSize = lotteryInfoListSize;
	}
	
	/// <summary>
	/// Null until a list is assigned; elements are QueryLotteryInfoRe.
	/// </summary>
	public List<object> getLotteryInfoList ()
	{
		return lotteryInfoList;
	}
	
	public void setLotteryInfoList (List<object> list)
	{
		this.lotteryInfoList = list;
	}



	
}
