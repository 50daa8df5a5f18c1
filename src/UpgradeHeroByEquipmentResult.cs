/// <summary>
/// The result panel of a promotion with full equipment (转职): the same panel as the fragment
/// promotion's, on its own prefab.
/// </summary>
public class UpgradeHeroByEquipmentResult : UpgradeHeroByFragmentResult
{
}
