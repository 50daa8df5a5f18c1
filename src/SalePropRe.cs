/// <summary>
/// 
/// @version 道具批量出售 请求
/// 类创建于：2013-3-18 12:4:6
/// </summary>
public class SalePropRe : MessageBody
{
	/** 道具类型  */
	private byte propType;
	/** 道具编号  */
	private int propNo;
	/** 道具数量  */
	private int count;

	/// <summary>
	/// Element type for SalePropReq's propList; each instance names one prop type, number and
	/// count.
	/// </summary>
	public SalePropRe ()
	{
	}

	/**
	* 得到报文的协议序列，顺序不可改变
	* 协议序列内字段名必须和属性保持一致
	* add方法的第二个参数，在client端是不生效的，服务端会读
	*  @return  协议序列 
	*  报文协议
	*/
	public override void setSequnce (ProtocolSequence ps)
	{
				// propType is a byte but uses the same add call as the two int fields after it.
				ps.add ("propType", 0);
				ps.add ("propNo", 0);
				ps.add ("count", 0);
	}
	
	public byte getPropType ()
	{
		return propType;
	}
	
	public void setPropType (byte propType)
	{
		this.propType = propType;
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
	
	/// <summary>
	/// count is stored unchecked, including 0 or negative values.
	/// </summary>
	public void setCount (int count)
	{
		this.count = count;
	}



}
