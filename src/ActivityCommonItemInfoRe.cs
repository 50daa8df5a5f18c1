/// <summary>
/// 
/// @version 通用物品信息实体
/// 类创建于：2013-3-1 12:4:31
/// </summary>
public class ActivityCommonItemInfoRe : MessageBody
{
	/**  1代表是Resolving  */
	private byte isResolving;
	/**  值  */
	private string value;
	/**  是否有解析文本 　　0表示没有 1表示有  */
	private byte isExist;

	/// <summary>
	/// Shared element type: the quest, rate, reward and time-left lists of the activity info
	/// classes, and UsePropResp's propBoxList, all name this class in addObjectArray.
	/// </summary>
	public ActivityCommonItemInfoRe ()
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
				ps.add ("isResolving", 0);
				ps.addString ("value", "flashCode", 0);
				// isExist follows value as the third entry, while ActivityAwardInfoRe stops after
				// value.
				ps.add ("isExist", 0);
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
	
	public byte getIsExist ()
	{
		return isExist;
	}
	
	public void setIsExist (byte isExist)
	{
		this.isExist = isExist;
	}



	
}
