/// <summary>
/// 
/// @version 
/// 类创建于：2013-4-24 16:29:15
/// </summary>
public class ActivityAwardInfoRe : MessageBody
{
	/**  1代表是Resolving  */
	private byte isResolving;
	/**  值  */
	private string value;

	/// <summary>
	/// All fields keep their defaults, isResolving 0 and value null, because this constructor sets
	/// nothing.
	/// </summary>
	public ActivityAwardInfoRe ()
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
				// isResolving is a byte but uses the same add call as int fields;
				// ActivityAwardResp names this class as its rewardList element type.
				ps.add ("isResolving", 0);
				ps.addString ("value", "flashCode", 0);
	}


	
	public byte getIsResolving ()
	{
		return isResolving;
	}
	
	public void setIsResolving (byte isResolving)
	{
		this.isResolving = isResolving;
	}
	
	public string getValue ()
	{
		return value;
	}
	
	public void setValue (string value)
	{
		this.value = value;
	}



	
}
