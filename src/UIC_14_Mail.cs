/*
 * Mail screen. On entering it sets the shared top bar with its title key, enters the bar and opens
 * the mail title list. CloseXBtn switches Parent back to the main-city screen.
 */
using System;
using UnityEngine;

public class UIC_14_Mail : UIC
{
	public UIC UIC_Maincity;
	
	public MailRootViewController mMailRootViewController;
	
	public UIC_0_Common UIC_Common;

	public override void Enter()
	{
		base.Enter();
	}

	public override void Exit()
	{
		base.Exit();
	}

	protected override void OnEnter()
	{
		base.OnEnter();
		this.UIC_Common.InitCommon(true, "04-30-8");
		this.UIC_Common.Enter();
		this.mMailRootViewController.SwitchMailView(MailViewType.MailTitle);
	}

	protected override void OnExit()
	{
		base.OnExit();
	}

	public override void NotifyOnClick(GameObject sender)
	{
		base.NotifyOnClick(sender);
		// Exact name match, unlike the Contains checks in UIC_0_Common.
		if (sender.name.Equals("CloseXBtn"))
		{
			this.Parent.SwitchUICTo(this.UIC_Maincity);
		}
	}
}
