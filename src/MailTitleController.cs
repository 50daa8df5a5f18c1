/*
 * Mail list screen: it requests a page of mail from the server, builds or reuses one row per mail
 * from a hidden prefab, and handles reading, editing, deleting and switching between inbox and
 * system mail. Requests go out through MailManager, and results come back through the
 * MailDataService events subscribed in Init. MailArrived then rebuilds the rows from the service's
 * list. Block and BeginInterval together gate new requests: the block stays until a reply lifts
 * it, while the interval lifts itself after 0.2 seconds. Rows are cached by mail id in
 * mReceivedMailDic, and mCurrentMailDic holds only the rows shown for the current page.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
public class MailTitleController : UIController
{
	public UIGrid mTitleGrid;
	public GameObject mRoot;
	public UILabel mMailNumLabel;
	public bool mIsBlocking;
	public GameObject mBlockingObj;

	public UIScrollBar mScrollerBar;
	/// <summary>
	/// Rows of the page shown now, keyed by mail id; edit mode and delete act only on these.
	/// </summary>
	private Dictionary<long,SingleMailItem> mCurrentMailDic;
	/// <summary>
	/// Every row created so far, keyed by mail id, so a mail that arrives again reuses its row
	/// instead of cloning a new one.
	/// </summary>
	private Dictionary<long,SingleMailItem> mReceivedMailDic;
	private List<MailInfo> mCurrentMailList;
	private SingleMailItem mCurrentReadMail;
	public MailRootViewController mMailRoot;
	
	/// <summary>
	/// Page size used for requests and for GetMaxPage; each page offset is a multiple of it.
	/// </summary>
	private int mMailPerPage = 50;

	private bool mHasInited;
	private float mRequestMailInterval = 0.2f;
	public bool mInInterval;
	public GameObject mHugeBlock;
	private bool mInEditMode;
	public int mCurrentPage;
	public PreviousPageOperate mMailOperate;

	public UIDraggablePanel mDraggablePanel;
	public SpringPanel mSpringPanel;
	public GameObject mButtonDel;

	private Vector3 mDragOrgPos;
	public MailPageType mMailPageType;

	/// <summary>
	/// Vertical distance the panel was dragged from its starting y, recorded when the spring
	/// finishes; DeterminRequirePage compares it with ±3.
	/// </summary>
	public float mChangeValue = -1f;
	private bool mIsReadingContent;
	public float mDragPanelOrgY;


	public UILabel mNum1Label;
	public UILabel mNum2Label;
	public UILabel mTitleLabel;

	public GameObject mMailItemPrefab;

	void Start()
	{
		InitUI ();
		
		// The starting position is kept so SpringBack can return the panel there after each drag.
		mDragOrgPos = mDraggablePanel.transform.localPosition;
		mDragPanelOrgY = mDragOrgPos.y;

		RoleDataService.Instance.m_UpdateRoleData += UpdateUI;

		mMailItemPrefab.SetActive(false);
	}

	/// <summary>
	/// Subscribes to the mail service events; ViewWillAppear calls this only while mHasInited is
	/// false, so the handlers are added once.
	/// </summary>
	public override void Init ()
	{
		base.Init ();
		mHugeBlock.SetActive (false);
		MailDataService.Instance.mMailArrived += MailArrived;
		MailDataService.Instance.mMailContentArrived += ReadMailContentSuccess;
		MailDataService.Instance.mMailBoxFull += CheckMailBoxFull;
		mCurrentMailDic = new Dictionary<long, SingleMailItem>();
		mReceivedMailDic = new Dictionary<long, SingleMailItem>();
		mCurrentMailList = new List<MailInfo>();
		mMailOperate = PreviousPageOperate.nothing;
		mHasInited = true;
	}

	//初始化游戏界面
	void InitUI ()
	{
		mButtonDel.SetActive (false);
		mDraggablePanel.onDragFinished += new UIDraggablePanel.OnDragFinished(PanelDragFinished);
		mTitleGrid.sorted = true;
		mTitleLabel.text = LocalizationManager.Instance.GetLocText ("4-13-2");
		InitEvent ();
	}

	public void UpdateUI()
	{
		// Unity's overloaded equality makes a destroyed component compare equal to null, so an
		// event that arrives after destruction skips the labels.
		if(this != null)
		{
			mNum1Label.text = RoleDataService.Instance.M_RoleData.m_Gold.ToString();
			mNum2Label.text = RoleDataService.Instance.M_RoleData.m_Coin.ToString();
		}
	}
		

	public override void ViewWillAppear ()
	{
		if (!mHasInited) {
			Init();
		}
		mIsReadingContent = false;
		RequireCurrentPageMail ();
	}

	public override void ViewDidAppear ()
	{
		base.ViewDidAppear ();
		UpdateUI ();
		CheckMailBoxFull ();
	}

	void CheckMailBoxFull ()
	{
		// The notify flag is cleared after the prompt is shown, so the full-mailbox message
		// appears once per notification.
		if (this != null && MailDataService.Instance.mMailBoxFullNotify) {
			string mText = XMLManager.Instance.TextXmlClass.GetText ("MailBoxFull");
			PromptManager.Instance.ShowText(mText,false);
			MailDataService.Instance.mMailBoxFullNotify = false;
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

	void PanelDragFinished ()
	{
	}

	/// <summary>
	/// When a drag settles, a mail read in progress suppresses paging. Otherwise a long enough drag
	/// may request another page, and the panel is always sprung back.
	/// </summary>
	void SpringPanelFinished ()
	{
		if (mIsReadingContent) {
			Debug.LogWarning("reading mail wait..");
			return;
		}
		mChangeValue = mDraggablePanel.transform.localPosition.y - mDragPanelOrgY;
		if (!mIsBlocking && !mInEditMode) {
			DeterminRequirePage ();
		}
		StartCoroutine (SpringBack ());
	}

	IEnumerator SpringBack ()
	{
		// Any running spring is disabled first so the new SpringPanel.Begin target takes over.
		if (mDraggablePanel.gameObject.GetComponent<SpringPanel> () != null) {
			mDraggablePanel.gameObject.GetComponent<SpringPanel> ().enabled = false;
		}
		//直接dragAction或者多次点击会打不回去,使用此方法弹出
		SpringPanel.Begin (mDraggablePanel.gameObject,mDragOrgPos,20.0f);
		yield return new WaitForSeconds(0.8f);
		
		// If the panel is still more than 0.1 from the origin after 0.8 seconds, the drag amount
		// is reset to force it back.
		if (Mathf.Abs(mDraggablePanel.transform.position.y - mDragOrgPos.y) > 0.1f) {
			mDraggablePanel.SetDragAmount(0f,0f,false);
		}
	}

	void DeterminRequirePage ()
	{
		float mChangeBound = 3.0f;
		// A change of -5 reaches -3 and requests the previous page; +5 only logs, and anything
		// between -3 and 3 does nothing.
		if (mChangeValue >= mChangeBound) {
			Debug.Log ("上");
		} else if (mChangeValue <= -mChangeBound) {
				RequirePreviousPage();
			Debug.Log("下");
		}
	}

	void RequireCurrentPageMail ()
	{
		//向服务器发送获取邮件请求		
		if (mIsBlocking) {
			Debug.Log ("通讯阻塞中");
			return;
		}
		if (mInInterval) {
			return;
		}
		BeginInterval ();
		Block ();
		MailManager.Instance.RequireInMails(0, mMailPerPage, GetMailType ());
		mMailOperate = PreviousPageOperate.prePage;
	}

	void RequirePreviousPage ()
	{
		if (mIsBlocking) {
			Debug.Log ("通讯阻塞中");
			return;
		}
		if (mInInterval) {
			return;
		}
		BeginInterval ();
		Block ();
		// Offset of the page before the current one, clamped at 0. On page 3 it is (3-2)*50 = 50
		// and the page becomes 2. On page 1 it is -50, clamped to 0, and the page stays 1.
		int mOffset = (mCurrentPage-2)*mMailPerPage;
		mOffset = Math.Max(mOffset,0);
		if (mCurrentPage > 1) {
			mCurrentPage--;
		}
		MailManager.Instance.RequireInMails(mOffset, mMailPerPage, GetMailType ());
	}

	void BeginInterval ()
	{
		mInInterval = true;
		mHugeBlock.SetActive (true);
		// Invoke finds the method by its name string, so renaming ResetInInterval would leave
		// requests locked.
		Invoke ("ResetInInterval", mRequestMailInterval);
	}

	void ResetInInterval ()
	{
		mInInterval = false;
		mHugeBlock.SetActive (false);
	}

	byte GetMailType ()
	{
		byte mailType = 0;
		return mailType;
	}

	/// <summary>
	/// A mail qualifies only while its read state is not 1 and its attachment length is at most 1.
	/// </summary>
	bool CanAddToCurrentMailPage (MailInfo mailInfo)
	{
		bool mFlag = true;
		if (mailInfo.getReadState() == 1 || mailInfo.getAttachment().Length > 1) {
			mFlag = false;
		}
		return mFlag;
	}

	//接收到服务器返回的邮件消息
	void MailArrived ()
	{
		if (this != null) {
			mCurrentMailList.Clear ();

			Debug.Log ("MailArrived count is:" + MailDataService.Instance.mMailInList.Count);
			// Any reply, even an empty one, lifts the block set by the request.
			UnBlock ();
			if (MailDataService.Instance.mMailInList.Count == 0) {
				Debug.Log ("receive count is 0");
			}

			for (int i=0; i < MailDataService.Instance.mMailInList.Count; i ++) {
				MailInfo mInfo = MailDataService.Instance.mMailInList [i];
				mCurrentMailList.Add (mInfo);
			}
			UpdateMailListUI ();
		}
	}

	/// <summary>
	/// Rounds up: 120 mails at 50 per page give 2 full pages plus a remainder of 20, so 3; 0 mails
	/// give 0.
	/// </summary>
	public int GetMaxPage ()
	{
		int maxPage = 0;
		maxPage = MailDataService.Instance.mTotalMailCount/mMailPerPage;
		float lastMailRemainCount = MailDataService.Instance.mTotalMailCount % mMailPerPage;
		if (lastMailRemainCount != 0) {
			maxPage = maxPage + 1;
		}
		return maxPage;
	}

	void UpdateMailListUI ()
	{
		// An empty page while mail still exists and the page is above 1 steps back one page; with
		// no mail at all the empty list is simply shown.
		if(mCurrentMailList.Count == 0)
		{
			if(MailDataService.Instance.mTotalMailCount == 0)
			{
				
			}else if(mCurrentPage > 1)
			{
				Debug.LogError ("RequirePreviousPage");
				//往上放一页
				RequirePreviousPage();
			}
		}
		
		int mIndex = 0;
		// Every cached row is hidden first, and then only the rows in this reply are shown again.
		foreach(KeyValuePair<long,SingleMailItem> mPair in mReceivedMailDic)
		{
			mPair.Value.gameObject.SetActive(false);
		}
		// The rows shown now are the rows that edit mode checks and deletes.
		mCurrentMailDic.Clear ();
		foreach (MailInfo mMailInfo in mCurrentMailList) {
			if(!mReceivedMailDic.ContainsKey(mMailInfo.getMailId()))
			{
				// A new row is cloned, named after the mail id, parented under mRoot and reset to
				// zero position and unit scale.
				GameObject mObj = Instantiate(mMailItemPrefab) as GameObject;
				mObj.name = mMailInfo.getMailId().ToString();
				mObj.GetComponent<SingleMailItem>().InitWithMailData(mMailInfo,this);
				mObj.transform.parent = mRoot.transform;
				mObj.transform.localPosition = Vector3.zero;
				mObj.transform.localScale = Vector3.one;
				mObj.SetActive(true);
				mReceivedMailDic.Add(mMailInfo.getMailId(),mObj.GetComponent<SingleMailItem>());
			}else
			{
				// A reused row is refilled with the new data, which also clears its delete
				// checkbox.
				mReceivedMailDic[mMailInfo.getMailId()].GetComponent<SingleMailItem>().InitWithMailData(mMailInfo,this);
				mReceivedMailDic[mMailInfo.getMailId()].gameObject.SetActive(true);
			}
			mCurrentMailDic[mMailInfo.getMailId()] = mReceivedMailDic[mMailInfo.getMailId()];
			mIndex ++;
		}
		
		UpdateMailNumLabel ();
		mTitleGrid.repositionNow = true;
	}

	void UpdateMailNumLabel ()
	{
		mMailNumLabel.text = LocalizationManager.Instance.GetMixLocText ("04-13-1", MailDataService.Instance.mTotalMailCount,1000);
	}

	protected override void ClickEvent (GameObject sender)
	{
		Debug.Log (sender.name);
		// Buttons are told apart only by GameObject name, so renaming one in the scene stops its
		// action.
		if (sender.name.Equals ("ButtonEdit")) {
			RequireEditMail();
		}else if(sender.name.Equals("ButtonWrite"))
		{
			if(!mInEditMode)
			{
				mMailRoot.SwitchMailView(MailViewType.MailSend);
			}
		}else if(sender.name.Equals("ButtonDel"))
		{
			RequireDeleteMail(false);
		}else if(sender.name.Equals("ButtonInBox"))
		{
			SwitchInbox();
		}else if(sender.name.Equals("ButtonSystem"))
		{
			SwitchSystemBox();
		}
	}

	void SwitchInbox ()
	{
		if (mMailPageType != MailPageType.inbox) {
			if(mInEditMode)
			{
				EndEditMail();
			}
			mTitleLabel.text = LocalizationManager.Instance.GetLocText("4-13-2");
			mMailPageType = MailPageType.inbox;
			// The page resets to 0 and the first page of the new box is requested; edit mode ends
			// first so no checkbox carries over.
			mCurrentPage = 0;
			RequireCurrentPageMail();
		}
	}

	void SwitchSystemBox ()
	{
		if (mMailPageType != MailPageType.systemMail) {
			if(mInEditMode)
			{
				EndEditMail();
			}
			mTitleLabel.text = LocalizationManager.Instance.GetLocText("4-13-3");
			mMailPageType = MailPageType.systemMail;
			mCurrentPage = 0;
			RequireCurrentPageMail();
		}
	}

	void RequireEditMail ()
	{
		if (!mInEditMode) {
			// Entering edit mode shows the delete checkbox on each row of the current page; a
			// second press ends it.
			foreach(KeyValuePair<long,SingleMailItem> mPair in mCurrentMailDic)
			{
				mPair.Value.RequireEdit();
			}
			mInEditMode = true;
			mButtonDel.SetActive(true);
		} else {
			EndEditMail();
		}
	}

	void EndEditMail ()
	{
		foreach(KeyValuePair<long,SingleMailItem> mPair in mCurrentMailDic)
		{
			mPair.Value.EndEdit();
		}
		mInEditMode = false;
		mButtonDel.SetActive(false);
		mTitleGrid.repositionNow = true;
	}

	void DelMailSuccess ()
	{
		// Steps back a page once the current page has no rows left.
		if (this != null && mCurrentMailDic.Count == 0) {
			RequirePreviousPage();
		}
	}

	void RequireDeleteMail (bool forceDel = false)
	{
		string mIdStr = string.Empty;
		List<long> mCurrentRemoved = new List<long>();
		bool mFlag = false;
		foreach(KeyValuePair<long,SingleMailItem> mPair in mCurrentMailDic)
		{
			// First pass: any checked mail with an attachment length above 1 needs confirmation.
			if(mPair.Value.mDelMark.isChecked && mPair.Value.mMailInfo.getAttachment().Length > 1)
			{
				mFlag = true;
			}
		}
		// Runs without asking when no checked mail has attachments, or when forceDel comes from
		// the alert's confirm.
		if (!mFlag || forceDel) {
			foreach (KeyValuePair<long,SingleMailItem> mPair in mCurrentMailDic) {
				if (mPair.Value.mDelMark.isChecked) {
					//ID删除邮件
					mIdStr = mIdStr + mPair.Key.ToString () + ",";
					mPair.Value.DeleteMail ();
					if (!mCurrentRemoved.Contains (mPair.Key)) {
						mCurrentRemoved.Add (mPair.Key);
					}
				}
			}
			// Removal happens after the loop because a Dictionary cannot be changed while it is
			// being enumerated.
			foreach (long mIndex in mCurrentRemoved) {
				mCurrentMailDic.Remove (mIndex);
			}


			mIdStr = mIdStr.TrimEnd (new char[]{ ',' });
			if (mIdStr.Length > 0) {
				MailManager.Instance.RequireDeleteMail (mIdStr);
			}
			mTitleGrid.repositionNow = true;
			EndEditMail ();
		}else
		{
			ShowAttachmentAlert();
		}
	}

	void ShowAttachmentAlert ()
	{
		string mDetailText = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-13-4");
		string mTitle = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-26-1");
		// Confirm calls DelMails, which repeats the delete with forceDel true; cancel ends edit
		// mode.
		AlertViewManager.Instance.ShowAlertView(mTitle,mDetailText,true,DelMails,true,CancelDelMails);
	}

	void DelMails ()
	{
		if (this != null) {
			RequireDeleteMail (true);
		}
	}

	void CancelDelMails ()
	{
		if (this != null) {
			EndEditMail();
		}
	}

	public void ClickMailForId (SingleMailItem mailItem)
	{
		Debug.LogWarning ("ClickMailForId");
		// Reading is refused while blocked or editing; the row is remembered so the reply can be
		// matched against it.
		if (!mIsBlocking && !mInEditMode) {
			Block();
			mCurrentReadMail = mailItem;
			mIsReadingContent = true;
			// Clears mIsReadingContent after 2 seconds even without a reply, so drags can page
			// again; the block itself stays until a reply arrives.
			Invoke ("ResetReadingContent", 2f);
			MailManager.Instance.RequireReadMail (mailItem.mMailInfo.getMailId ());
		}
	}

	void ResetReadingContent ()
	{
		mIsReadingContent = false;
	}

	void ReadMailContentSuccess (ReadMailResp mailResp)
	{
		if (this != null) {
			UnBlock ();
			mIsReadingContent = false;
			// Only a reply for the remembered mail marks its row read and opens the content view;
			// any other id is logged.
			if (mailResp.getMailId () == mCurrentReadMail.mMailInfo.getMailId ()) {
				mCurrentReadMail.SetReadThisMail ();
				mMailRoot.SwitchMailView (MailViewType.MailContent);
			} else {
				Debug.LogError ("不是同一id:" + mailResp.getMailId () + "," + mCurrentReadMail.mMailInfo.getMailId ());
			}
		}
	}

	public override void ClearUIReferences ()
	{
		base.ClearUIReferences ();
		mTitleGrid = null;
		mRoot = null;
		mMailNumLabel = null;
		mScrollerBar = null;
		mCurrentMailDic.Clear ();
		mCurrentMailDic = null;
		mReceivedMailDic.Clear ();
		mReceivedMailDic = null;
		mCurrentMailList.Clear ();
		mCurrentMailList = null;
		mCurrentReadMail = null;
		mMailRoot = null;
		mDraggablePanel = null;
		mSpringPanel = null;
		mButtonDel = null;
	}
}
