/*
 * Friends screen that runs inside a parent screen switcher. On entering, it logs the current role
 * id and asks the friend view root to show its current view. A click on a sender whose name
 * contains "CloseXBtn" switches the parent back to UIC_Maincity. Other code can call QuickSendMail
 * to jump straight to UIC_Mail.
 */
#define Rush
using System;
using UnityEngine;

public class UIC_15_Friend : UIC
{
    //===============UIC===============
    public UIC UIC_Maincity;
    //===============View==============
    public FriendRootViewController mFriendRoot;
    public UIC UIC_Mail;
    //===============Logic==============

    //===============System==============
    //===========UIC==========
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
        Debug.LogWarning("role id is:" + RoleDataService.Instance.M_RoleData.mRoleId);

        mFriendRoot.ShowCurrentView();
    }

    protected override void OnExit()
    {
        base.OnExit();
    }

    //==================================MonoBehaviour========================

    //===============NotifyOnClick=============

    public override void NotifyOnClick(GameObject sender)
    {
        base.NotifyOnClick(sender);

        // The match is by substring, so any sender whose name merely contains this text closes the
        // screen.
        if (sender.name.Contains("CloseXBtn"))
        {
            Parent.SwitchUICTo(UIC_Maincity);
        }
    }

    //============Outer Link================
    /// <summary>
    /// 其他快速导航发送记录到这里执行跳转操作
    /// </summary>
    public void QuickSendMail()
    {
        Parent.SwitchUICTo(UIC_Mail);
    }
}
