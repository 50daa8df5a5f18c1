/// <summary>
/// One material held: its number, count and cool-down.
/// @version Sender:Server Receiver:Client
/// </summary>
public class StuffInfoRe : MessageBody
{
	/**  材料编号  */
	private int stuffNo;
	/**  数量  */
	private int count;
	/**  冷却时间  */
	private int coldDownTime;

	/// <summary>
	/// Element of QueryStuffInfoResp.stuffList, shown by PropDataSet.
	/// </summary>
	public StuffInfoRe ()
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
				ps.add ("stuffNo", 0);
				ps.add ("count", 0);
				ps.add ("coldDownTime", 0);
	}


	
	public int getStuffNo ()
	{
		return stuffNo;
	}
	
	public void setStuffNo (int stuffNo)
	{
		this.stuffNo = stuffNo;
	}
	
	public int getCount ()
	{
		return count;
	}
	
	public void setCount (int count)
	{
		this.count = count;
	}
	
	public int getColdDownTime ()
	{
		return coldDownTime;
	}
	
	public void setColdDownTime (int coldDownTime)
	{
		this.coldDownTime = coldDownTime;
	}



	
}
