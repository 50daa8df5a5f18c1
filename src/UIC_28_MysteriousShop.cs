/*
 * Shop panel controller: entering it sets up the shared common bar with a title key and enters it,
 * then has the shop root controller show its current view; the close button switches the parent
 * back to the main city panel.
 */
using UnityEngine;

/// <summary>
/// 神秘商人UIC（H5中使用，需要控制其在场景中的开启关闭状态）
/// </summary>
public class UIC_28_MysteriousShop : UIC
{
    public ShopRootViewController mShopRootController;
    public UIC UIC_Maincity;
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
        UIC_Common.ShowLongLinCoinWithTitle("04-30-7");
        UIC_Common.Enter();
        mShopRootController.ShowCurrentView();
    }

    protected override void OnExit()
    {
        base.OnExit();
    }

    public override void NotifyOnClick(GameObject sender)
    {
        base.NotifyOnClick(sender);
        if (sender.name.Equals("CloseXBtn"))
        {
            Parent.SwitchUICTo(UIC_Maincity);
        }
    }
}
