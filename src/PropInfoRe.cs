/// <summary>
/// One prop the player holds.
/// </summary>
public class PropInfoRe : MessageBody
{
	/**  道具编号  */
	private int propNo;
	/**  数量  */
	private int count;
	/**  冷却时间  */
	private int coldCountDownTime;

	public PropInfoRe ()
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
				// propNo, count and coldCountDownTime are all ints, so nothing tells them apart
				// but their place here: swapping two of these adds would put each value into the
				// other's field.
				ps.add ("propNo", 0);
				ps.add ("count", 0);
				ps.add ("coldCountDownTime", 0);
	}

	
	public int getPropNo ()
	{
		return propNo;
	}
	
	public void setPropNo (int propNo)
	{
		this.propNo = propNo;
	}
	
	public int getCount ()
	{
		return count;
	}
	
	public void setCount (int count)
	{
		this.count = count;
	}
	
	/// <summary>
	/// The cooldown is a plain int whose unit this class does not fix; it is 0 until
	/// setColdCountDownTime runs.
	/// </summary>
	public int getColdCountDownTime ()
	{
		return coldCountDownTime;
	}
	
	public void setColdCountDownTime (int coldCountDownTime)
	{
		this.coldCountDownTime = coldCountDownTime;
	}
}
