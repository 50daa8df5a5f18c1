/// <summary>
/// Ask for a page of the mailbox (42033): from startIndex, size mails, of mailType (0 inbox).
/// @version Sender:Client Receiver:Server
/// </summary>
public class MailListReq : MessageBody
{
	/**  起始位置  */
	private int startIndex;
	/**  数量  */
	private int size;
	/**  邮件类型  */
	private byte mailType;

	public MailListReq ()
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
				ps.add ("startIndex", 0);
				ps.add ("size", 0);
				ps.add ("mailType", 0);
	}

	
	public int getStartIndex ()
	{
		return startIndex;
	}
	
	public void setStartIndex (int startIndex)
	{
		this.startIndex = startIndex;
	}

	
	public int getSize ()
	{
		return size;
	}
	
	public void setSize (int size)
	{
		this.size = size;
	}

	
	public byte getMailType ()
	{
		return mailType;
	}
	
	public void setMailType (byte mailType)
	{
		this.mailType = mailType;
	}
}
