/*
 * One row of the mail list: it shows a mail's sender, title, send time and read or attachment
 * icons, holds a delete checkbox for edit mode, and forwards clicks to its MailTitleController.
 * Rows are reused, so InitWithMailData resets the checkbox before filling the labels.
 */
using UnityEngine;

public class SingleMailItem : MonoBehaviour
{
	public MailInfo mMailInfo;
	public UILabel mMailName;
	public UILabel mMailTime;
	public UILabel mMailTitle;
	public UISprite mUnReadSprite;
	public UISprite mReadSprite;
	public UISprite mAttachMentSprite;
	public UICheckbox mDelMark;
	public MailTitleController mRootController;

	void InitUI ()
	{
		mMailName.text = mMailInfo.getSendRoleName ().ToString ();
		mMailTitle.text = mMailInfo.getMailTitle ();
		mMailTime.text = CommonHelper.Instance.GetRequiredTimeString (mMailInfo.getSendTime ());
		UpdateMailState ();
	}

	public void InitWithMailData (MailInfo info, MailTitleController controller)
	{
		mMailInfo = info;
		// The checkbox is cleared because a reused row could still be checked from its previous
		// mail.
		EndEdit();
		mRootController = controller;
		InitUI ();
	}

	public void SetReadThisMail ()
	{
		mMailInfo.setReadState(1);
		UpdateMailState();
	}

	void UpdateMailState ()
	{
		// State 0 shows the unread icon and state 1 the read icon; any other value leaves both as
		// they were.
		if (mMailInfo.getReadState () == 0) {
				//未读邮件显示
				mReadSprite.gameObject.SetActive (false);
				mUnReadSprite.gameObject.SetActive (true);
		} else if (mMailInfo.getReadState () == 1) {
				//已读邮件
				mReadSprite.gameObject.SetActive (true);
				mUnReadSprite.gameObject.SetActive (false);
		}
		// The attachment icon shows only for unread mail with a non-empty attachment, so
		// SetReadThisMail hides it.
		if (mMailInfo.getAttachment ().Length > 0) {
			//有附件
			if (mMailInfo.getReadState () == 0) {
				//未读有附件
				mAttachMentSprite.gameObject.SetActive (true);
			}else
			{
				mAttachMentSprite.gameObject.SetActive (false);
			}
		} else {
			//没附件
			mAttachMentSprite.gameObject.SetActive (false);
		}
	}

	public void RequireEdit ()
	{
		mDelMark.gameObject.SetActive (true);
	}

	public void EndEdit ()
	{
		mDelMark.isChecked = false;
		mDelMark.gameObject.SetActive (false);
	}

	public void DeleteMail ()
	{
		if (mDelMark.isChecked) {
			MailDeleted ();
		}
	}

	void MailDeleted ()
	{
		// The row is hidden and renamed rather than destroyed, and it stays cached in the
		// controller's row dictionary.
		gameObject.name = "z";
		mDelMark.isChecked = false;
		gameObject.SetActive (false);
	}

	void OnClick ()
	{
		Debug.Log ("you click:" + mMailInfo.getMailId ());
		// NGUI sends OnClick to the clicked object; the controller decides whether the mail may be
		// read.
		mRootController.ClickMailForId (this);
	}

	void OnDestroy ()
	{
		ClearUIRefrence ();
	}

	void ClearUIRefrence ()
	{
		mMailName = null;
		mMailTime = null;
		mMailTitle = null;
		mUnReadSprite = null;
		mReadSprite = null;
		mAttachMentSprite = null;
		mDelMark = null;
		mRootController = null;
	}
}
