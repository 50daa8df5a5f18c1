/// <summary>
/// Delete mails (42039): their ids joined by commas, e.g. "12,34".
/// @version Sender:Client Receiver:Server
/// </summary>
public class DelMailReq : MessageBody
{
	/**  邮件id列表  */
	private string mailIds;

	public DelMailReq ()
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
				ps.addString ("mailIds", "flashCode", 0);
	}

	
	public string getMailIds ()
	{
		return mailIds;
	}
	
	public void setMailIds (string mailIds)
	{
		this.mailIds = mailIds;
	}
}
