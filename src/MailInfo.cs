/// <summary>
/// One mail of the mail list.
/// </summary>
public class MailInfo : MessageBody
{
	/**  邮件编号  */
	private long mailId;
	/**  发件人  */
	private string sendRoleName;
	/**  标题  */
	private string mailTitle;
	/**  发送时间  */
	private long sendTime;
	/**  阅读状态（0 未读 1 已读）  */
	private int readState;
	/**  附件  */
	private string attachment;

	/// <summary>
	/// A public constructor with no arguments; every field starts at its default, 0 or null, until
	/// it is set.
	/// </summary>
	public MailInfo ()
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
				// MailListResp names this class in its addObjectArray call, and MailDataService
				// casts each entry of that list to MailInfo and keeps it in mMailInList.
				ps.add ("mailId", 0);
				ps.addString ("sendRoleName", "flashCode", 0);
				ps.addString ("mailTitle", "flashCode", 0);
				ps.add ("sendTime", 0);
				ps.add ("readState", 0);
				// attachment is a single string, not a list of items; this body does not parse its
				// contents.
				ps.addString ("attachment", "flashCode", 0);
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
	
	/// <summary>
	/// sendTime is a long as sent; nothing here converts it to a date or says its unit.
	/// </summary>
	public long getSendTime ()
	{
		return sendTime;
	}
	
	public void setSendTime (long sendTime)
	{
		this.sendTime = sendTime;
	}
	
	public int getReadState ()
	{
		return readState;
	}
	
	public void setReadState (int readState)
	{
		this.readState = readState;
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
