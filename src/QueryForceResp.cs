/// <summary>
/// Stamina state: current, limit and the time to the next point in milliseconds.
/// </summary>
public class QueryForceResp : MessageBody
{
	/**  当前体力  */
	private int force;
	/**  体力上限  */
	private int upperLimit;
	/**  恢复倒计时（毫秒）  */
	private long countDownTime;

	public QueryForceResp ()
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
				ps.add ("force", 0);
				ps.add ("upperLimit", 0);
				ps.add ("countDownTime", 0);
	}

	
	public int getForce ()
	{
		return force;
	}
	
	public void setForce (int force)
	{
		this.force = force;
	}
	
	public int getUpperLimit ()
	{
		return upperLimit;
	}
	
	public void setUpperLimit (int upperLimit)
	{
		this.upperLimit = upperLimit;
	}
	
	public long getCountDownTime ()
	{
		return countDownTime;
	}
	
	public void setCountDownTime (long countDownTime)
	{
		this.countDownTime = countDownTime;
	}
}
