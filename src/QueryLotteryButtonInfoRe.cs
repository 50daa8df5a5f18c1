/// <summary>
/// One draw button of a lottery: cost type, draw count, cost and free draws.
/// @version Sender:Server Receiver:Client
/// </summary>
public class QueryLotteryButtonInfoRe : MessageBody
{
	/**  消耗类型 2金币 3钻石  */
	private int costType;
	/**  抽取次数 1或10  */
	private int times;
	/**  价格  */
	private int cost;
	/**  剩余免费次数  */
	private int leftFreeTimes;
	/**  免费冷却剩余时间(毫秒)  */
	private long leftFreeCDTime;
	/**  总免费次数  */
	private int totalFreeTimes;

	/// <summary>
	/// Element of QueryLotteryInfoRe.buttonList and of QueryLotteryChanceInfoResp.buttonList.
	/// leftFreeCDTime is in milliseconds.
	/// </summary>
	public QueryLotteryButtonInfoRe ()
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
				ps.add ("costType", 0);
				ps.add ("times", 0);
				ps.add ("cost", 0);
				ps.add ("leftFreeTimes", 0);
				ps.add ("leftFreeCDTime", 0);
				ps.add ("totalFreeTimes", 0);
	}


	
	public int getCostType ()
	{
		return costType;
	}
	
	public void setCostType (int costType)
	{
		this.costType = costType;
	}
	
	public int getTimes ()
	{
		return times;
	}
	
	public void setTimes (int times)
	{
		this.times = times;
	}
	
	public int getCost ()
	{
		return cost;
	}
	
	public void setCost (int cost)
	{
		this.cost = cost;
	}
	
	public int getLeftFreeTimes ()
	{
		return leftFreeTimes;
	}
	
	public void setLeftFreeTimes (int leftFreeTimes)
	{
		this.leftFreeTimes = leftFreeTimes;
	}
	
	public long getLeftFreeCDTime ()
	{
		return leftFreeCDTime;
	}
	
	public void setLeftFreeCDTime (long leftFreeCDTime)
	{
		this.leftFreeCDTime = leftFreeCDTime;
	}
	
	public int getTotalFreeTimes ()
	{
		return totalFreeTimes;
	}
	
	public void setTotalFreeTimes (int totalFreeTimes)
	{
		this.totalFreeTimes = totalFreeTimes;
	}



	
}
