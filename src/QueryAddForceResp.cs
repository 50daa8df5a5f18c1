/// <summary>
/// Reply to the stamina purchase query: the outcome, the price and what it buys.
/// </summary>
public class QueryAddForceResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  花费  */
	private int costCoin;
	/**  购买的体力  */
	private int forcePoint;
	/**  剩余购买次数  */
	private int leftBuyForceTimes;

	public QueryAddForceResp ()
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
				ps.add ("costCoin", 0);
				ps.add ("forcePoint", 0);
				ps.add ("leftBuyForceTimes", 0);
	}

	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getCostCoin ()
	{
		return costCoin;
	}
	
	public void setCostCoin (int costCoin)
	{
		this.costCoin = costCoin;
	}
	
	public int getForcePoint ()
	{
		return forcePoint;
	}
	
	public void setForcePoint (int forcePoint)
	{
		this.forcePoint = forcePoint;
	}
	
	public int getLeftBuyForceTimes ()
	{
		return leftBuyForceTimes;
	}
	
	public void setLeftBuyForceTimes (int leftBuyForceTimes)
	{
		this.leftBuyForceTimes = leftBuyForceTimes;
	}
}
