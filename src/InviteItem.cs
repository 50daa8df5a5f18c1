/*
 * One row of the invited-players list. It shows a role's level and name, and a click on ButtonMail
 * passes that role name to the owning InvitePage5ViewController.
 */
using System;
using UnityEngine;

public class InviteItem : UIController
{
	public UILabel mLvLabel;
	public UILabel mNameLabel;
	public int mRoleId;
	public string mRoleName;

	public InvitePage5ViewController mRootController;

	// Use this for initialization
	void Start ()
	{
		InitUI();
	}

	void InitUI()
	{
		InitEvent();
	}

	/// <summary>
	/// Must run before any click, because ClickEvent uses mRoleName and mRootController set here.
	/// </summary>
	public void UpdateData(FamilyRolesInfoRe re, InvitePage5ViewController root)
	{
		mLvLabel.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-21-3") + re.getRoleLevel();
		mRoleId = re.getRoleId();
		mNameLabel.text = re.getRoleName();

		mRoleName = re.getRoleName();

		mRootController = root;

	}

	protected override void ClickEvent (GameObject sender)
	{
		if(sender.name.Equals("ButtonMail"))
		{
			mRootController.RequireSendMailToPlayer(mRoleName);
		}
	}
}
