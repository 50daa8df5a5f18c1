/// <summary>
/// Open one mail (42037); the reply is ReadMailResp.
/// @version Sender:Client Receiver:Server
/// </summary>
public class ReadMailReq : MessageBody
{
	/**  邮件id  */
	private long mailId;

	public ReadMailReq ()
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
				ps.add ("mailId", 0);
	}

	
	public long getMailId ()
	{
		return mailId;
	}
	
	public void setMailId (long mailId)
	{
		this.mailId = mailId;
	}
}
