/// <summary>
/// Reply to the stamina purchase: the outcome only.
/// </summary>
public class AddForceResp : MessageBody
{
	/**  结果  */
	private int result;

	public AddForceResp ()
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
