using System;
using System.Collections.Generic;
using static Client;

/// <summary>
/// Singleton that receives the mail replies and keeps what they carry: the last mailbox page
/// (mMailInList, mTotalMailCount) and the mailbox-full flag. Each reply then calls the delegate
/// the mail views subscribed.
/// </summary>
public class MailDataService
{
	public Action<bool> mSendMailSuccess;
	public MailArrived mMailArrived;
	public MailContentArrived mMailContentArrived;
	public MailBoxFullDelegate mMailBoxFull;
	public DelMailSuccessDelegate mDelMailSuccess;
	public GetMailAttachmentSuccess mGetMailAttachmentSuccess;

	/// <summary>Set by the mailbox-full notice; the list view shows it once and clears it.</summary>
	public bool mMailBoxFullNotify;

	public List<MailInfo> mMailInList = new List<MailInfo> ();
	public int mTotalMailCount;

	private static MailDataService _Instance;

	public static MailDataService Instance {
		get {
			if (_Instance == null)
				_Instance = new MailDataService ();
			return _Instance;
		}
	}

	/// <summary>The listeners are registered once, when the first view asks for the service.</summary>
	private MailDataService ()
	{
		NetMessageDispather.addEventListener (ServerMessage.SERVER_MAILLIST_RESP, ServerMailListResp);
		NetMessageDispather.addEventListener (ServerMessage.SERVER_SENDMAIL_RESP, ServerSendMailResp);
		NetMessageDispather.addEventListener (ServerMessage.SERVER_READMAIL_RESP, ServerReadMailResp);
		NetMessageDispather.addEventListener (ServerMessage.SERVER_DELMAIL_RESP, ServerDelMailResp);
		NetMessageDispather.addEventListener (ServerMessage.SERVER_GETMAILATTACHMENT_RESP, ServerGetMailAttachmentResp);
		NetMessageDispather.addEventListener (ServerMessage.SERVER_MAILFULL_RESP, ServerMailFullResp);
	}

	/// <summary>Drops every subscriber (the mail screen is being destroyed).</summary>
	public void ClearAllDelegate ()
	{
		mSendMailSuccess = null;
		mMailArrived = null;
		mMailContentArrived = null;
		mMailBoxFull = null;
		mDelMailSuccess = null;
		mGetMailAttachmentSuccess = null;
	}

	/// <summary>
	/// Every reply ends the wait a view may have shown (ShowConnectToServer); a result other than
	/// 1 is shown as its error text.
	/// </summary>
	private bool Ok (int result)
	{
		PromptManager.Instance.HideConnectToServer ();
		if (result != 1) {
			PromptManager.Instance.Error (result);
			return false;
		}
		return true;
	}

	private void ServerMailListResp (int messageId, object args)
	{
		MailListResp resp = (MailListResp)args;
		if (!Ok (resp.getResult ())) {
			return;
		}
		mMailInList.Clear ();
		foreach (object mail in resp.getMailList ()) {
			mMailInList.Add ((MailInfo)mail);
		}
		mTotalMailCount = resp.getTotalCount ();
		if (mMailArrived != null) {
			mMailArrived ();
		}
	}

	/// <summary>The compose view is told either way: it unlocks its send button and leaves only on success.</summary>
	private void ServerSendMailResp (int messageId, object args)
	{
		bool ok = Ok (((SendMailResp)args).getResult ());
		if (mSendMailSuccess != null) {
			mSendMailSuccess (ok);
		}
	}

	private void ServerReadMailResp (int messageId, object args)
	{
		ReadMailResp resp = (ReadMailResp)args;
		if (!Ok (resp.getResult ())) {
			return;
		}
		if (mMailContentArrived != null) {
			mMailContentArrived (resp);
		}
	}

	private void ServerDelMailResp (int messageId, object args)
	{
		DelMailResp resp = (DelMailResp)args;
		if (!Ok (resp.getResult ())) {
			return;
		}
		if (mDelMailSuccess != null) {
			mDelMailSuccess ();
		}
	}

	private void ServerGetMailAttachmentResp (int messageId, object args)
	{
		GetMailAttachmentResp resp = (GetMailAttachmentResp)args;
		if (!Ok (resp.getResult ())) {
			return;
		}
		if (mGetMailAttachmentSuccess != null) {
			mGetMailAttachmentSuccess ();
		}
	}

	/// <summary>Push without a body: the mailbox is full.</summary>
	private void ServerMailFullResp (int messageId, object args)
	{
		mMailBoxFullNotify = true;
		if (mMailBoxFull != null) {
			mMailBoxFull ();
		}
	}
}
