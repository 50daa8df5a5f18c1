/// <summary>
/// Asks for a lottery draw.
/// </summary>
public class LotteryReq : MessageBody
{
	/**  抽奖编号  */
	private int lotteryType;
	/**  次数（1 或 10）  */
	private int times;
	/**  是否免费（1 免费）  */
	private byte isFree;

	public LotteryReq ()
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
				ps.add ("lotteryType", 0);
				ps.add ("times", 0);
				ps.add ("isFree", 0);
	}

	
	public int getLotteryType ()
	{
		return lotteryType;
	}
	
	public void setLotteryType (int lotteryType)
	{
		this.lotteryType = lotteryType;
	}
	
	public int getTimes ()
	{
		return times;
	}
	
	public void setTimes (int times)
	{
		this.times = times;
	}
	
	public byte getIsFree ()
	{
		return isFree;
	}
	
	public void setIsFree (byte isFree)
	{
		this.isFree = isFree;
	}
}
