/// <summary>
/// 
/// @version 
/// 类创建于：2013-4-24 16:26:53
/// </summary>
public class ActivityAwardReq : MessageBody
{
	/**  传递真实数值  */
	private int value;

	/// <summary>
	/// Single int request; ActivityAwardResp carries a value field right after its result.
	/// </summary>
	public ActivityAwardReq ()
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
				ps.add ("value", 0);
	}


	
	public int getValue ()
	{
		return value;
	}
	
	public void setValue (int value)
	{
		this.value = value;
	}



	
}
