/// <summary>
/// Sends the player's arena progress, as the text of a ratio.
/// </summary>
public class GymSheduleReq : MessageBody
{
	/**  跨服战斗编号  */
	private string spanFightId;
	/**  用户编号  */
	private string uid;
	/**  进度  */
	private string shedule;

	public GymSheduleReq ()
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
				ps.addString ("spanFightId", "flashCode", 0);
				ps.addString ("uid", "flashCode", 0);
				ps.addString ("shedule", "flashCode", 0);
	}

	
	public string getSpanFightId ()
	{
		return spanFightId;
	}
	
	public void setSpanFightId (string spanFightId)
	{
		this.spanFightId = spanFightId;
	}
	
	public string getUid ()
	{
		return uid;
	}
	
	public void setUid (string uid)
	{
		this.uid = uid;
	}
	
	public string getShedule ()
	{
		return shedule;
	}
	
	public void setShedule (string shedule)
	{
		this.shedule = shedule;
	}
}
