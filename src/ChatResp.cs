/// <summary>
/// Chat message from the server; msgType 4 is an announcement "title^body".
/// </summary>
public class ChatResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  消息类型（4 公告）  */
	private int msgType;
	/**  消息内容  */
	private string msgContent;

	public ChatResp ()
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
				ps.add ("msgType", 0);
				ps.addString ("msgContent", "flashCode", 0);
	}

	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public int getMsgType ()
	{
		return msgType;
	}
	
	public void setMsgType (int msgType)
	{
		this.msgType = msgType;
	}
	
	public string getMsgContent ()
	{
		return msgContent;
	}
	
	public void setMsgContent (string msgContent)
	{
		this.msgContent = msgContent;
	}
}
