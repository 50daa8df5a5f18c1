/*
 * Lists the players this account has invited. InitData and ViewDidAppear both install
 * UpdateInviteItemFromResp as FriendDataService's detail handler and request the details. The
 * answer updates a count label and adds one InviteItem clone per new role id under mRoot. Mail
 * requests from rows are passed on to FriendRootViewController.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvitePage5ViewController : UIController
{
	public UILabel mInviteLabel;
	public UIGrid mGrid;
	public GameObject mRoot;
	public GameObject mItemPrefab;
	public Dictionary<int, InviteItem> mInviteDic;
	public FriendRootViewController mFriendRoot;

	string mColorHead = "[FF0000] ";
	string mColorEnd = " [-]";

	void Awake ()
	{
		InitUI();
	}

	void InitUI()
	{
		InitEvent();
		mInviteDic = new Dictionary<int, InviteItem>();
		// The template is hidden in Awake so that only its clones appear in the grid.
		mItemPrefab.SetActive(false);
	}

	public void InitData()
	{
		// Plain assignment replaces any earlier handler, so only one listener receives detail
		// answers.
		FriendDataService.Instance.mFriendDetailDelegate = new FriendDetailDelegate(UpdateInviteItemFromResp);
		FriendManager.Instance.RequireInvitedDetail();
	}

	public override void ViewDidAppear ()
	{
		Debug.Log("ViewDidAppear");
		FriendDataService.Instance.mFriendDetailDelegate = new FriendDetailDelegate(UpdateInviteItemFromResp);
		FriendManager.Instance.RequireInvitedDetail();
	}

	protected override void ClickEvent (GameObject sender)
	{
		if(sender.name.Equals("P5ButtonClose"))
		{
			gameObject.SetActive(false);
		}
	}

	// 显示已邀请的玩家列表
	public void UpdateInviteItemFromResp(FamilyRolesInfoResp resp)
	{
		if (this != null)
		{
			int inviteCount = resp.getFamilyRolesInfoCount();

			string inviteStr = string.Format(XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-17-2"), inviteCount.ToString());

			mInviteLabel.text = inviteStr;

			foreach(var re in resp.getFamilyRolesInfo())
			{
				FamilyRolesInfoRe info = (FamilyRolesInfoRe)re;

				int roleId = info.getRoleId();

				// Rows are never removed or refreshed here: a repeated answer only adds role ids
				// not seen before and logs the rest.
				if (mInviteDic.ContainsKey(roleId) == false)
				{
					GameObject go = (GameObject)Instantiate(mItemPrefab);
					go.transform.parent = mRoot.transform;

					InviteItem tItem = go.GetComponent<InviteItem>();

					tItem.UpdateData(info, this);

					mInviteDic.Add(roleId, tItem);

					go.transform.localPosition = Vector3.zero;

					go.transform.localScale = Vector3.one;

					go.SetActive(true);
				}
				else
				{
					Debug.LogError("Same roleId" + roleId);
				}//end else
			}//end	foreach

			mGrid.repositionNow = true;
		}//end this != null
	}//end	UpdateInviteItemFromResp

	public void RequireSendMailToPlayer(string roleName)
	{
		mFriendRoot.RequireSendMailToPlayer(roleName);
	}
}
