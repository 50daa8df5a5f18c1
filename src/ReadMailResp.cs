/// <summary>
/// One mail's content (42038); also used as a blank reply form.
/// @version Sender:Server Receiver:Client
/// </summary>
public class ReadMailResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  邮件id  */
	private long mailId;
	/**  发件人  */
	private string sendRoleName;
	/**  标题  */
	private string mailTitle;
	/**  内容  */
	private string mailContent;
	/**  类型 1系统 2玩家  */
	private int mailType;
	/**  附件 type:no:num#  */
	private string attachment;

	/// <summary>
	/// Reply 42038 to RequireReadMail; MailRootViewController also builds one with only the
	/// sender set, to prefill the send form.
	/// </summary>
	public ReadMailResp ()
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
				ps.add ("mailId", 0);
				ps.addString ("sendRoleName", "flashCode", 0);
				ps.addString ("mailTitle", "flashCode", 0);
				ps.addString ("mailContent", "flashCode", 0);
				ps.add ("mailType", 0);
				ps.addString ("attachment", "flashCode", 0);
	}


	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}
	
	public long getMailId ()
	{
		return mailId;
	}
	
	public void setMailId (long mailId)
	{
		this.mailId = mailId;
	}
	
	public string getSendRoleName ()
	{
		return sendRoleName;
	}
	
	public void setSendRoleName (string sendRoleName)
	{
		this.sendRoleName = sendRoleName;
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
	
	public string getAttachment ()
	{
		return attachment;
	}
	
	public void setAttachment (string attachment)
	{
		this.attachment = attachment;
	}



	
}
