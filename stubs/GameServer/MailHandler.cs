// Stand-in of the game's server: the mailbox. Each account's mails are its <mails max> element with
// <mail> rows named as MailInfo's and ReadMailResp's fields (mailType 1 system, 2 player; attachment
// "type:no:num#..."). The list answers a page of them (type 0: all) and, while the box holds max
// mails or more, first pushes the mailbox-full notice (42052, no body); reading marks a mail read;
// claiming hands out each attachment as ShopHandler.Give adds it, pushes what changed and the role, and empties the
// attachment, so a second claim is refused; a sent mail goes into the box of the role so named.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

public static class MailHandler
{
	/// <summary>"This mail has nothing to claim." in the ErrorCode table.</summary>
	public const int NOTHING_TO_CLAIM = 70511;
	/// <summary>"No player bears that name." in the ErrorCode table.</summary>
	public const int RECEIVER_UNKNOWN = 70512;
	/// <summary>"The receiver's mailbox is full." in the ErrorCode table.</summary>
	public const int MAILBOX_FULL = 70513;
	/// <summary>"This mail no longer exists." in the ErrorCode table.</summary>
	public const int NO_SUCH_MAIL = 70514;
	/// <summary>The box's size when &lt;mails&gt; names none (the client shows n/1000).</summary>
	public const int MaxMails = 1000;

	public static void Register (GameServer server)
	{
		server.Handlers [ServerMessage.SERVER_MAILLIST_REQ] = List;
		server.Handlers [ServerMessage.SERVER_READMAIL_REQ] = Read;
		server.Handlers [ServerMessage.SERVER_GETMAILATTACHMENT_REQ] = Claim;
		server.Handlers [ServerMessage.SERVER_SENDMAIL_REQ] = Send;
		server.Handlers [ServerMessage.SERVER_DELMAIL_REQ] = Delete;
	}

	private static bool Full (Account account)
	{
		XElement mails = account.Part ("mails");
		return mails.Elements ("mail").Count () >= ((int?)mails.Attribute ("max") ?? MaxMails);
	}

	private static XElement Mail (Account account, long mailId)
	{
		return account.Part ("mails").Elements ("mail").FirstOrDefault (m => (long)m.Attribute ("mailId") == mailId);
	}

	private static void List (Session session, byte[] body)
	{
		MailListReq request = GameServer.Decode<MailListReq> (body);
		List<XElement> mails = session.Account.Part ("mails").Elements ("mail")
			.Where (m => request.getMailType () == 0 || (int)m.Attribute ("mailType") == request.getMailType ()).ToList ();
		if (Full (session.Account)) {
			session.Send (ServerMessage.SERVER_MAILFULL_RESP, null);
		}
		MailListResp response = new MailListResp ();
		response.setResult (1);
		response.setTotalCount (mails.Count);
		response.setMailList (mails.Skip (request.getStartIndex ()).Take (request.getSize ()).Select (m => (object)World.Message<MailInfo> (m)).ToList ());
		response.setMailListCount (response.getMailList ().Count);
		session.Send (ServerMessage.SERVER_MAILLIST_RESP, response);
	}

	private static void Read (Session session, byte[] body)
	{
		XElement mail = Mail (session.Account, GameServer.Decode<ReadMailReq> (body).getMailId ());
		ReadMailResp response = new ReadMailResp ();
		if (mail == null) {
			response.setResult (NO_SUCH_MAIL);
		} else {
			mail.SetAttributeValue ("readState", 1);
			response = World.Message<ReadMailResp> (mail);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_READMAIL_RESP, response);
	}

	private static void Claim (Session session, byte[] body)
	{
		XElement mail = Mail (session.Account, GameServer.Decode<GetMailAttachmentReq> (body).getMailId ());
		GetMailAttachmentResp response = new GetMailAttachmentResp ();
		string attachment = mail == null ? string.Empty : (string)mail.Attribute ("attachment") ?? string.Empty;
		if (attachment.Length == 0) {
			response.setResult (NOTHING_TO_CLAIM);
		} else {
			List<byte> types = new List<byte> ();
			foreach (string entry in attachment.Split (new[] { '#' }, StringSplitOptions.RemoveEmptyEntries)) {
				string[] part = entry.Split (':');
				ShopHandler.Give (session.Account, int.Parse (part [0]), part [1], int.Parse (part [2]));
				types.Add (byte.Parse (part [0]));
			}
			ItemHandler.Push (session, types);
			mail.SetAttributeValue ("attachment", string.Empty);
			LoginHandler.PushRole (session);
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_GETMAILATTACHMENT_RESP, response);
	}

	/// <summary>The mail takes the next id of the whole world and the sender's role name.</summary>
	private static void Send (Session session, byte[] body)
	{
		SendMailReq request = GameServer.Decode<SendMailReq> (body);
		World world = session.Server.World;
		Account receiver = world.FindRole (request.getReceRoleName ());
		SendMailResp response = new SendMailResp ();
		if (receiver == null) {
			response.setResult (RECEIVER_UNKNOWN);
		} else if (Full (receiver)) {
			response.setResult (MAILBOX_FULL);
		} else {
			long id = world.Accounts ().SelectMany (a => a.Part ("mails").Elements ("mail")).Select (m => (long)m.Attribute ("mailId")).DefaultIfEmpty (0).Max () + 1;
			receiver.Part ("mails").Add (new XElement ("mail",
				new XAttribute ("mailId", id),
				new XAttribute ("sendRoleName", (string)session.Account.Role.Attribute ("roleName")),
				new XAttribute ("mailTitle", request.getMailTitle ()),
				new XAttribute ("mailContent", request.getMailContent ()),
				new XAttribute ("sendTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds ()),
				new XAttribute ("readState", 0),
				new XAttribute ("mailType", request.getMailType ()),
				new XAttribute ("attachment", string.Empty)));
			response.setResult (1);
		}
		session.Send (ServerMessage.SERVER_SENDMAIL_RESP, response);
	}

	/// <summary>mailIds: the ids joined by commas; ids the box does not hold are passed over.</summary>
	private static void Delete (Session session, byte[] body)
	{
		foreach (string id in GameServer.Decode<DelMailReq> (body).getMailIds ().Split (new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) {
			XElement mail = Mail (session.Account, long.Parse (id));
			if (mail != null) {
				mail.Remove ();
			}
		}
		DelMailResp response = new DelMailResp ();
		response.setResult (1);
		session.Send (ServerMessage.SERVER_DELMAIL_RESP, response);
	}
}
