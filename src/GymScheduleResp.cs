/// <summary>
/// The arena opponent's progress, as the text of a ratio.
/// </summary>
public class GymScheduleResp : MessageBody
{
	/**  对方进度  */
	private string shedule;

	public GymScheduleResp ()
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
				ps.addString ("shedule", "flashCode", 0);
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
