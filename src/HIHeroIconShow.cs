/*
 * Holds editor-assigned references to the label and sprites that make up one hero icon; it has no
 * behavior of its own.
 */
using UnityEngine;

public class HIHeroIconShow : MonoBehaviour
{
	public UILabel mHeroLevelLabel;
	public UISprite mHeroIconSprite;
	public UISprite mHeroQualitySprite;
	public UISprite mStarSprite;
	public UISprite mTroopSprite;
}
