/// <summary>
/// 
/// @version 使用弹出道具 请求
/// 类创建于：2013-8-1 11:2:44
/// </summary>
public class UsePropReq : MessageBody
{
	/** 道具编号  */
	private int propNo;
	/** 道具数量  */
	private int count;

	/// <summary>
	/// Request to use count of item propNo; unlike SalePropRe it has no item type byte.
	/// </summary>
	public UsePropReq ()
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
				ps.add ("propNo", 0);
				// Both fields are int, so swapping these lines would not fail, it would swap the
				// two values.
				ps.add ("count", 0);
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



}
