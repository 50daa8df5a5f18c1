/// <summary>
/// Singleton that sends the mail requests; MailDataService receives the replies.
/// </summary>
public class MailManager
{
	private static MailManager _Instance;

	public static MailManager Instance {
		get {
			if (_Instance == null)
				_Instance = new MailManager ();
			return _Instance;
		}
	}

	/// <summary>A page of the mailbox: count mails from start, of mailType (0 inbox).</summary>
	public void RequireInMails (int start, int count, byte mailType)
	{
		MailListReq req = new MailListReq ();
		req.setStartIndex (start);
		req.setSize (count);
		req.setMailType (mailType);
		NetUtils.Send (ServerMessage.SERVER_MAILLIST_REQ, req, true);
	}

	public void RequireReadMail (long mailId)
	{
		ReadMailReq req = new ReadMailReq ();
		req.setMailId (mailId);
		NetUtils.Send (ServerMessage.SERVER_READMAIL_REQ, req, true);
	}

	/// <summary>mailIds: the ids joined by commas.</summary>
	public void RequireDeleteMail (string mailIds)
	{
		DelMailReq req = new DelMailReq ();
		req.setMailIds (mailIds);
		NetUtils.Send (ServerMessage.SERVER_DELMAIL_REQ, req, true);
	}

	public void RequireGetMailAttachment (long mailId)
	{
		GetMailAttachmentReq req = new GetMailAttachmentReq ();
		req.setMailId (mailId);
		NetUtils.Send (ServerMessage.SERVER_GETMAILATTACHMENT_REQ, req, true);
	}

	public void SendSendMailMessage (SendMailReq req)
	{
		NetUtils.Send (ServerMessage.SERVER_SENDMAIL_REQ, req, true);
	}
}
