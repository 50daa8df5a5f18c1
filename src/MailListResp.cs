using System.Collections.Generic;
/// <summary>
/// A page of the mailbox (42034): the mails asked for and the total in the box.
/// @version Sender:Server Receiver:Client
/// </summary>
public class MailListResp : MessageBody
{
	/**  结果  */
	private int result;
	/**  邮件总数  */
	private int totalCount;
	/**  本页数量  */
	private int mailListCount;
	/**  邮件列表  */
	private List<object> mailList;

	public MailListResp ()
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
				ps.add ("totalCount", 0);
				ps.add ("mailListCount", 0);
				ps.addObjectArray ("mailList", "MailInfo", "mailListCount");
	}

	
	public int getResult ()
	{
		return result;
	}
	
	public void setResult (int result)
	{
		this.result = result;
	}

	
	public int getTotalCount ()
	{
		return totalCount;
	}
	
	public void setTotalCount (int totalCount)
	{
		this.totalCount = totalCount;
	}

	
	public int getMailListCount ()
	{
		return mailListCount;
	}
	
	public void setMailListCount (int mailListCount)
	{
		this.mailListCount = mailListCount;
	}

	
	public List<object> getMailList ()
	{
		return mailList;
	}
	
	public void setMailList (List<object> mailList)
	{
		this.mailList = mailList;
	}
}
