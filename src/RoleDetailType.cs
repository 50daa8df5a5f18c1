/// <summary>
/// The views of the role detail screen (RoleDetailRootViewController.SwitchShopView).
/// </summary>
public enum RoleDetailType
{
	MainPage,
	HeadIconPicker,
}
