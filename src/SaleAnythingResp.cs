/// <summary>
/// 出售物品(道具）响应 响应
/// @version 出售物品(道具）响应 
/// 类创建于：2013-3-28 11:58:55
/// </summary>
public class SaleAnythingResp : MessageBody
{

	/** 出售结果(OperateResultConstant.NOT_USE 未使用 OperateResultConstant.SUCCESSFUL 成功OperateResultConstant.FAIL失败)  */
	private int result;

	/// <summary>
	/// Reply to a single sale; the whole body is one int outcome code.
	/// </summary>
	public SaleAnythingResp ()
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
				// Any added field must sit where the server writes it, not just be appended here.
				ps.add ("result", 0);
	}
	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}



}
