/*
 * Mail-compose screen: SendMail trims and checks the three inputs and sends a request through
 * MailManager, and SendMailSuccess, subscribed in Start, handles the reply. mHasClickSend stops
 * repeat sends until that reply arrives. A successful reply clears the inputs and switches back to
 * the mail list.
 */
using UnityEngine;
public class SendMailUIController : UIController
{

	public UIInput mReceiverName;
	public UIInput mTitle;
	public UIInput mContent;
	public GameObject mBlockingObj;
	public bool mIsBlocking;

	public MailRootViewController mRootViewController;
	public bool mHasClickSend = false;
	void Start()
	{
		MailDataService.Instance.mSendMailSuccess += SendMailSuccess;
		InitUI ();
	}

	//初始化游戏界面
	void InitUI ()
	{
		InitEvent ();
	}

	protected override void ClickEvent (GameObject sender)
	{
		Debug.Log (sender.name);
		// While blocked, every button click is ignored.
		if(mIsBlocking)
		{
			return;
		}
		if (sender.name.Equals ("ButtonSend")) {
			SendMail();
		}else if(sender.name.Equals("CloseXBtn1"))
		{
			mRootViewController.SwitchMailView(MailViewType.MailTitle);
		}
	}

	/// <summary>
	/// Pre-fills the title and receiver from a received mail and allows sending again.
	/// </summary>
	public void FillWithReplyData(ReadMailResp mailResp)
	{
		mTitle.text = mailResp.getMailTitle();
		mReceiverName.text = mailResp.getSendRoleName();
		mHasClickSend = false;
	}

	public void SendMail ()
	{
		string mName = mReceiverName.text;
		string mTitle_tmp = mTitle.text;
		string mContent_tmp = mContent.text;
		// The title is cut to 20 characters and the content to 200; a 25-character title keeps its
		// first 20.
		if (mTitle_tmp.Length >= 20) {
			mTitle_tmp = mTitle_tmp.Substring (0, 20);					
		}
		if (mContent_tmp.Length >= 200) {
			mContent_tmp = mContent_tmp.Substring (0, 200);
		}
		// All three fields must be non-empty after cutting; otherwise only a warning is logged and
		// nothing is sent.
		if (mName.Length > 0 && mTitle_tmp.Length > 0 && mContent_tmp.Length > 0) {
			if(mHasClickSend)
			{
				return;
			}
			mHasClickSend = true;
			PromptManager.Instance.ShowConnectToServer();
			SendMailReq sendMailReq = new SendMailReq ();
			sendMailReq.setSendRoleName (RoleDataService.Instance.M_RoleData.m_RoleName);
			sendMailReq.setReceRoleName (mName);
			sendMailReq.setSendRoleId (RoleDataService.Instance.M_RoleData.mRoleId);
			sendMailReq.setMailTitle (mTitle_tmp);
			sendMailReq.setMailContent (mContent_tmp);
			// Player mail is sent with mail type 2.
			sendMailReq.setMailType (2);
			MailManager.Instance.SendSendMailMessage (sendMailReq);
		} else {
			Debug.LogWarning ("所有内容均不能为空");
		}
	}
	
	void ShowBlockObj ()
	{
		mBlockingObj.SetActive(true);
	}
	
	void HideBlockingObj ()
	{
		mBlockingObj.SetActive(false);
	}
	
	void Block ()
	{
		mIsBlocking = true;
		ShowBlockObj ();
	}
	
	void UnBlock()
	{
		mIsBlocking = false;
		HideBlockingObj ();
	}

	void SendMailSuccess (bool res)
	{
		if (this != null) {
			UnBlock ();
			PromptManager.Instance.HideConnectToServer();
			if (res) {
				mReceiverName.text = string.Empty;
				mTitle.text = string.Empty;
				mContent.text = string.Empty;
				mRootViewController.SwitchMailView (MailViewType.MailTitle);
			}
		}
		// This reset sits outside the null check, so a reply allows sending again even after the
		// view is destroyed.
		mHasClickSend = false;
	}

	public void QuickApply (string receiverName)
	{
		mReceiverName.text = receiverName;
	}

	public override void ClearUIReferences ()
	{
		mReceiverName = null;
		mTitle = null;
		mContent = null;
		mBlockingObj = null;
		mRootViewController = null;
	}
}
