/*
 * Connects an exchange view controller to the shop data service. InitWithController stores the
 * view and subscribes ActivateCallBack. RequreActivate locks the view and sends the code, and the
 * response unlocks the view and passes the result on. InitWithController must run before any
 * request, and End drops both links.
 */
using UnityEngine;

public class ActivateModule : CommonModule
{
    public ExchangeViewController mRelatedViewController;

    protected override void Enter()
    {
    }

    protected override void Exist()
    {
    }

    public override void End()
    {
        MysteriousShopDataService.Instance.mActivateDelegate -= this.ActivateCallBack;
        mRelatedViewController = null;
    }

    public void InitWithController(ExchangeViewController controller)
    {
        mRelatedViewController = controller;
        MysteriousShopDataService.Instance.mActivateDelegate += this.ActivateCallBack;
    }

    public void RequreActivate(string propCardNo)
    {
        mRelatedViewController.ActivateLockPanel();
        MysteriousShopManage.Instance.RequirePropCard(propCardNo);
    }

    public void ActivateCallBack(ActivateResp resp)
    {
        if (this != null)
        {
            mRelatedViewController.ActivateUnLockPanel();
            mRelatedViewController.ActivateCallBack(resp);
        }
    }
}
