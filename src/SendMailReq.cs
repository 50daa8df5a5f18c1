/// <summary>
/// Send a mail to a player (42035).
/// @version Sender:Client Receiver:Server
/// </summary>
public class SendMailReq : MessageBody
{
	/**  发件人  */
	private string sendRoleName;
	/**  收件人  */
	private string receRoleName;
	/**  发件人id  */
	private int sendRoleId;
	/**  标题  */
	private string mailTitle;
	/**  内容  */
	private string mailContent;
	/**  类型  */
	private int mailType;

	/// <summary>
	/// Request 42035 built by SendMailUIController in this field order; mailType 2 is a player mail.
	/// </summary>
	public SendMailReq ()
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
				ps.addString ("sendRoleName", "flashCode", 0);
				ps.addString ("receRoleName", "flashCode", 0);
				ps.add ("sendRoleId", 0);
				ps.addString ("mailTitle", "flashCode", 0);
				ps.addString ("mailContent", "flashCode", 0);
				ps.add ("mailType", 0);
	}


	
	public string getSendRoleName ()
	{
		return sendRoleName;
	}
	
	public void setSendRoleName (string sendRoleName)
	{
		this.sendRoleName = sendRoleName;
	}
	
	public string getReceRoleName ()
	{
		return receRoleName;
	}
	
	public void setReceRoleName (string receRoleName)
	{
		this.receRoleName = receRoleName;
	}
	
	public int getSendRoleId ()
	{
		return sendRoleId;
	}
	
	public void setSendRoleId (int sendRoleId)
	{
		this.sendRoleId = sendRoleId;
	}
	
	public string getMailTitle ()
	{
		return mailTitle;
	}
	
	public void setMailTitle (string mailTitle)
	{
		this.mailTitle = mailTitle;
	}
	
	public string getMailContent ()
	{
		return mailContent;
	}
	
	public void setMailContent (string mailContent)
	{
		this.mailContent = mailContent;
	}
	
	public int getMailType ()
	{
		return mailType;
	}
	
	public void setMailType (int mailType)
	{
		this.mailType = mailType;
	}



	
}
