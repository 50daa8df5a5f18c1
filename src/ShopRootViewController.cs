using UnityEngine;

/// <summary>
/// Root of the shop screen (mysterious shop, arena shop): on first show it opens the shop view;
/// later shows end and reopen the current view.
/// </summary>
public class ShopRootViewController : RootViewController
{
    public UIController mShopView;

    protected override void ShowInitView()
    {
        RequireSwitchView(mShopView);
    }
}
