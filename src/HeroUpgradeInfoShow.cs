/*
 * Holds editor-assigned hero icon slots and the skill icon, name and description widgets; it has
 * no behavior of its own.
 */
using UnityEngine;

public class HeroUpgradeInfoShow : MonoBehaviour
{
	public HIHeroIconShow[] mHeroIcons;
	public UISprite mSkillIconSprite;
	public UILabel mSkillNameLabel;
	public UILabel mSkillDescLabel;
}
