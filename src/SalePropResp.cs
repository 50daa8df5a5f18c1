/// <summary>
/// 
/// @version 道具出售 响应
/// 类创建于：2013-3-28 11:52:29
/// </summary>
public class SalePropResp : MessageBody
{
	/** 结果(OperateResultConstant.NOT_USE 未使用 OperateResultConstant.SUCCESSFUL 成功OperateResultConstant.FAIL失败  */
	private int result;

	/// <summary>
	/// Reply to the batch sale; like SaleAnythingResp it holds only an outcome code.
	/// </summary>
	public SalePropResp ()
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
				// A single int; any new field must follow the server's placement.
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
