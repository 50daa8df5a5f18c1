/// <summary>
/// Implementers get a buy request as an untyped object, plus paired calls that lock and unlock a
/// panel.
/// </summary>
public interface IShopModuleCallBack
{
    void RequireBuyItem(object req);
    void ShopItemModuleLockPanel();
    void ShopItemModuleUnlockPanel();
}
