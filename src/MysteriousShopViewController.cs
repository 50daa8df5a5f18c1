/// <summary>
/// The shop view that ShopRootViewController shows (its mShopView). mShopType tells which shop the
/// opening screen asked for: 0 the endless-battle records' shop, 1 the arena's shop.
/// </summary>
public class MysteriousShopViewController : UIController
{
    public int mShopType;
}
