/// <summary>
/// Reply to SpanMatchReq (45138).
/// @version Sender:Server Receiver:Client
/// </summary>
public class SpanMatchResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  对手名 或剩余次数  */
	private string sideRoleName;

	/// <summary>
	/// Reply 45138. With result 1 sideRoleName holds the attempts left as text; 2 means matching started.
	/// </summary>
	public SpanMatchResp ()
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
				ps.addString ("sideRoleName", "flashCode", 0);
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public string getSideRoleName ()
	{
		return sideRoleName;
	}
	
	public void setSideRoleName (string sideRoleName)
	{
		this.sideRoleName = sideRoleName;
	}



	
}
