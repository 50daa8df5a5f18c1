/*
 * Drives the invite screen. Page 1 holds a name input sent through AddFamilyCode, pages 2 and 3
 * show the player's family code and a list of invite-count rewards, page 4 is a share panel and
 * page 5 lists invited players. Start subscribes three FriendDataService handlers, and
 * ClearUIReferences removes them again. ViewWillAppear requests the invite info, and
 * InviteInfoArrived decides whether page 1 shows, fills the code label and rebuilds the reward
 * list. Claiming a reward triggers another info request, so the list is rebuilt from fresh data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InviteViewController : UIController
{
	public UIInput mNameInput;

	public GameObject mPage1;
	public GameObject mPage2;
	public GameObject mPage3;
	public GameObject mPage4;
	public GameObject mPage5;


	/// <summary>
	/// PageUp moves pages 2 and 3 to these local positions once page 1 is no longer shown.
	/// </summary>
	private Vector3 mPage2DesireLocalPos = new Vector3(0f, 92.14f, 0f);

	private Vector3 mPage3DesireLocalPos = new Vector3(0f, -495.66f, 0f);


	bool mClickedFamilyCode = false;

	public UILabel mFamilyCodeLabel;


	void Awake()
	{
		mPage1.SetActive(false);
		mPage2.SetActive(false);
		mPage3.SetActive(false);
		mPage4.SetActive(false);
		mPage5.SetActive(false);
		InitShareContent();
	}

	void Start () {
		
		mPage1.SetActive(false);
		mPage2.SetActive(false);
		mPage3.SetActive(false);
		mPage4.SetActive(false);
		mPage5.SetActive(false);
		mItemPrefab.SetActive(false);
		InitUI();
		// These subscriptions come after InitUI, so mFriendAchDic already exists when
		// InviteInfoArrived first runs.
		FriendDataService.Instance.mInviteInfoDelegate += InviteInfoArrived;
		FriendDataService.Instance.mInviteRewardDelegate += RequireRewardCallBack;
		FriendDataService.Instance.mFamilyCodeDelegate += EnterFamilyCodeCallBack;



	}

	public override void ViewWillAppear ()
	{
		base.ViewWillAppear ();
		FriendManager.Instance.RequireInviteinfo();
	}

	void OnDisable()
	{

	}

	void InitUI () {

		InitEvent();
		mFriendAchDic = new Dictionary<int, FriendAchieve>();
	}


	protected override void ClickEvent (GameObject sender)
	{
		if(sender.name.Equals("ButtonEnter"))
		{
			string name = mNameInput.text;
			if(name.Length < 1)
			{
				Debug.Log("长度不足");
				return;

			}//end	if

			AddFamilyCode(name);

		}//end	if
		else if(sender.name.Equals("ButtonFacebook"))
		{

			DoShareEvent();

		}//end	
		else if(sender.name.Equals("ButtonTwitter"))
		{

			DoShareEvent();

		}//end	else if
		else if(sender.name.Equals("ButtonInviteClose"))
		{
			mPage4.SetActive(false);
		}//end	else if
		else if(sender.name.Equals("ButtonShare"))
		{

			DoShareEvent();

		}//end	else if


	}//end	ClickEvent

	public void ShowFriendDetailPage()
	{
		mPage5.SetActive(true);
		// The page is activated first so its Awake has created its item dictionary before
		// InitData's answer can arrive.
		mPage5.GetComponent<InvitePage5ViewController>().InitData();
	}//end	ShowFriendDetailPage


	void DoShareEvent()
	{
		string cont = mShareInput.text;

		mPage4.SetActive(false);


	
	}//end	DoShareEvent


	void InitShareContent()
	{

	
	}//end	InitShareContent


	public UILabel mShareTitleLabel;
	public UIInput mShareInput;


	public ShareType mCurrentShareType;


	private string imageName = "inviteCode.png";
	Hashtable content = new Hashtable();
	
	
	void ShowSharePanel(ShareType shareType)
	{
		// Remembers the chosen share type and sets the panel title to match.
		mCurrentShareType = shareType;
		mPage4.SetActive(true);
		if(shareType == ShareType.faceBook)
		{
			mShareTitleLabel.text = "FaceBook";
		}
		else if(shareType == ShareType.twitter)
		{
			mShareTitleLabel.text = "Twitter";
		}




	}//end	ShowSharePanel


	void AddFamilyCode(string friendName)
	{
		// Page 1 is hidden right after sending. EnterFamilyCodeCallBack shows it again on failure
		// or moves pages 2 and 3 up on success.
		if(mClickedFamilyCode == false)
		{
			FriendManager.Instance.AddFamilyCode(friendName);
			mPage1.SetActive(false);
		}

	}//end	AddFamilyCode


	void EnterFamilyCodeCallBack(bool success)
	{
		Debug.LogWarning("输入Familycode 结果：" + success);
		if(success)
		{

			mPage1.SetActive(false);
			PageUp();


		}
		else
		{
			mPage1.SetActive(true);
		}

	}








	void FamilyCodeSuccess()
	{
		string str = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-08-11");
	}

	// 获得邀请信息

	void InviteInfoArrived(QueryInviteInfoResp resp)
	{
		if (this !=	null)
		{
			Debug.Log("resp.getCanBeInvite() is:" + resp.getCanBeInvite());
			// A value of 1 means a code can still be entered, so page 1 stays visible; any other
			// value hides page 1 and moves the remaining pages up.
			if (resp.getCanBeInvite() == 1)
			{
				mPage1.SetActive(true);
				
			}
			else
			{
				mPage1.SetActive(false);
				PageUp();
				
			}//end else
			
			string familyCode = resp.getFamilyCode();
			
			mFamilyCodeLabel.text = familyCode;
			
			
			mPage3.SetActive(true);
			mPage2.SetActive(true);
			
			
			InitAchievementList(resp);
			
		}//end this != null
	}//end	InviteInfoArrived

	void PageUp()
	{
		mPage2.transform.localPosition = mPage2DesireLocalPos;
		mPage3.transform.localPosition = mPage3DesireLocalPos;

	}//end	PageUp

	// 判断还未达到的成就---------															
	void InitAchievementList(QueryInviteInfoResp resp)
	{
		// Every existing reward row is destroyed and the list is rebuilt from this answer.
		// DestroyImmediate removes the rows at once, before new rows are created under the same
		// root.
		foreach (KeyValuePair<int, FriendAchieve> kProperty in mFriendAchDic)
		{
			UnityEngine.Object.DestroyImmediate(kProperty.Value.gameObject);
		}
		mFriendAchDic.Clear();
		mGrid.repositionNow	=	true;
		
		// When there are no award entries, the list is left empty.
		if (resp.getAwardInfoCount() == 0)
		{
			Debug.LogError("empty return...");
			return;
		}
		
		foreach(var re in resp.getAwardInfo())
		{
			ActivityInviteInfoRe info = (ActivityInviteInfoRe)re;
			
			int inviteNum = info.getInviteNum();
			
			int activityInviteNum = info.getActivityInviteNum();

			Debug.Log("activityInviteNum is:" + activityInviteNum);
			
			// Rows are keyed by activity invite number, and values of zero or less get no row.
			if (mFriendAchDic.ContainsKey(activityInviteNum) == false)
			{
				if (activityInviteNum > 0)
				{
					GameObject go = (GameObject)Instantiate(mItemPrefab);
					go.transform.parent = mRoot.transform;
					
					FriendAchieve tItem =go.GetComponent<FriendAchieve>();
					
					tItem.UpdataData(info,activityInviteNum, this);
					
					mFriendAchDic.Add(activityInviteNum,tItem);
					
					go.transform.localPosition = Vector3.zero;
					
					go.transform.localScale = Vector3.one;
					
					go.SetActive(true);
				}//end	if
			}
			else
			{
				Debug.LogWarning("Same inviteNum:" + activityInviteNum);
				mFriendAchDic[activityInviteNum].UpdataData(info,inviteNum,this);
			}//end else
		}//end	foreach
		
		
		mGrid.repositionNow = true;
		
	}//end	InitAchievementList
	
	public void RequireReward(int inviteNum)
	{
		FriendManager.Instance.RequireReward(inviteNum);
	}//end	RequireReward
	
	void RequireRewardCallBack(ActivityAwardResp resp)
	{

		if (this != null)
		{
			// The response value is matched against the activity invite numbers used as keys, so
			// the claimed row is marked before the alert appears.
			int value = resp.getValue();

			if(mFriendAchDic.ContainsKey (value))
			{
				mFriendAchDic[value].RewardCallBack(true);
			}

			string title = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-26-1");

			string message = ActivityManager.Instance.GetAwardStr(resp);


			AlertViewManager.Instance.ShowAlertView(title,message,true,null, false);
	

			// Re-requests the invite info, and its answer destroys and rebuilds all reward rows.
			FriendManager.Instance.RequireInviteinfo();
		}
	}//end	RequireRewardCallBack

	public GameObject mRoot;
	public GameObject mItemPrefab;
	public Dictionary<int , FriendAchieve>	mFriendAchDic;


	public override void ClearUIReferences ()
	{
		// Removes the handlers added in Start so FriendDataService no longer calls into this view.
		FriendDataService.Instance.mInviteInfoDelegate -= InviteInfoArrived;
		FriendDataService.Instance.mInviteRewardDelegate -= RequireRewardCallBack;
		FriendDataService.Instance.mFamilyCodeDelegate -= EnterFamilyCodeCallBack;
		mNameInput = null;

		mPage1 = null;

		mPage2 = null;

		mPage3 = null;

		mPage4 = null;

		mPage5 = null;

		mFamilyCodeLabel = null;

		mGrid = null;

		mRoot = null;

		mItemPrefab = null;

		mFriendAchDic.Clear();
		mFriendAchDic = null;

		mShareTitleLabel = null;

		mShareInput = null;
	}



	public UIGrid mGrid;
}
