/// <summary>
/// Chat request (42017); ChatState sends it with msgType 4 to ask for the announcement.
/// @version Sender:Client Receiver:Server
/// </summary>
public class ChatReq : MessageBody
{
	/**  消息类型（4 公告）  */
	private int msgType;

	public ChatReq ()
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
				ps.add ("msgType", 0);
	}

	
	public int getMsgType ()
	{
		return msgType;
	}
	
	public void setMsgType (int msgType)
	{
		this.msgType = msgType;
	}
}
