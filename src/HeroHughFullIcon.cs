/*
 * Fills a full-size hero card from the hero table. It sets the icon sprite and tint, one star
 * object for the starting star level, a branch sprite for the color tier, and a pair of blade
 * objects for the step within that tier. An unknown hero number leaves the card unchanged. Without
 * a Branch sprite, only the icon is updated.
 */
using UnityEngine;

public class HeroHughFullIcon : MonoBehaviour
{
	public UISprite BG;
	public UISprite Branch;
	public UISprite HeroIcon;
	public GameObject Star1;
	public GameObject Star2;
	public GameObject Star3;
	public GameObject Star4;
	public GameObject Star5;
	public UISprite[] Star;
	public GameObject BladeLeft1;
	public GameObject BladeLeft2;
	public GameObject BladeLeft3;
	public GameObject BladeRight1;
	public GameObject BladeRight2;
	public GameObject BladeRight3;
	private void OnDestroy()
	{
		this.BG = null;
		this.Branch = null;
		this.HeroIcon = null;
		this.Star = null;
		this.Star1 = null;
		this.Star2 = null;
		this.Star3 = null;
		this.Star4 = null;
		this.Star5 = null;
		this.BladeLeft1 = null;
		this.BladeLeft2 = null;
		this.BladeLeft3 = null;
		this.BladeRight1 = null;
		this.BladeRight2 = null;
		this.BladeRight3 = null;
	}
	public void SetData(string heroNo, string heroSpriteName, bool needShake)
	{
		HeroItemData heroItemData = null;
		XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue(heroNo, out heroItemData);
		if (heroItemData == null)
		{
			return;
		}
		this.HeroIcon.spriteName = heroSpriteName;
		this.HeroIcon.color = XMLManager.Instance.HeroColorConfigClass.GetColorRGB(heroNo);
		this.HeroIcon.MakePixelPerfect();
		if (this.Branch != null)
		{
			HeroItemData heroItemData2 = XMLManager.Instance.HeroXmlVOClass.HeroDict[heroNo];
			string text = heroItemData2.startLevel.ToString();
			// Only values 1 to 5 are handled; any other start level leaves the star objects as
			// they were.
			switch (text)
			{
			case "1":
				this.Star1.SetActive(true);
				this.Star2.SetActive(false);
				this.Star3.SetActive(false);
				this.Star4.SetActive(false);
				this.Star5.SetActive(false);
				break;
			case "2":
				this.Star1.SetActive(false);
				this.Star2.SetActive(true);
				this.Star3.SetActive(false);
				this.Star4.SetActive(false);
				this.Star5.SetActive(false);
				break;
			case "3":
				this.Star1.SetActive(false);
				this.Star2.SetActive(false);
				this.Star3.SetActive(true);
				this.Star4.SetActive(false);
				this.Star5.SetActive(false);
				break;
			case "4":
				this.Star1.SetActive(false);
				this.Star2.SetActive(false);
				this.Star3.SetActive(false);
				this.Star4.SetActive(true);
				this.Star5.SetActive(false);
				break;
			case "5":
				this.Star1.SetActive(false);
				this.Star2.SetActive(false);
				this.Star3.SetActive(false);
				this.Star4.SetActive(false);
				this.Star5.SetActive(true);
				break;
			}
			string text2 = string.Empty;
			int color;
			// Colors are grouped into tiers starting at 1, 2, 4 and 7, and the tier's starting
			// value doubles as the branch sprite name.
			if ((color = heroItemData2.color) < 2)
			{
				text2 = "1";
			}
			else if (color >= 2 && color < 4)
			{
				text2 = "2";
			}
			else if (color >= 4 && color < 7)
			{
				text2 = "4";
			}
			else if (color >= 7)
			{
				text2 = "7";
			}
			this.Branch.spriteName = text2;
			this.Branch.MakePixelPerfect();
			// The color's offset inside its tier picks the blade pair. Color 5 falls in tier 4
			// with offset 1, showing blade pair 1; color 9 falls in tier 7 with offset 2. Offsets
			// outside 0 to 3, such as -1 for color 0, match no case and leave the blades
			// untouched.
			int num = heroItemData2.color - int.Parse(text2);
			switch (num)
			{
			case 0:
				this.BladeLeft1.SetActive(false);
				this.BladeRight1.SetActive(false);
				this.BladeLeft2.SetActive(false);
				this.BladeRight2.SetActive(false);
				this.BladeLeft3.SetActive(false);
				this.BladeRight3.SetActive(false);
				break;
			case 1:
				this.BladeLeft1.SetActive(true);
				this.BladeRight1.SetActive(true);
				this.BladeLeft2.SetActive(false);
				this.BladeRight2.SetActive(false);
				this.BladeLeft3.SetActive(false);
				this.BladeRight3.SetActive(false);
				break;
			case 2:
				this.BladeLeft1.SetActive(false);
				this.BladeRight1.SetActive(false);
				this.BladeLeft2.SetActive(true);
				this.BladeRight2.SetActive(true);
				this.BladeLeft3.SetActive(false);
				this.BladeRight3.SetActive(false);
				break;
			case 3:
				this.BladeLeft1.SetActive(false);
				this.BladeRight1.SetActive(false);
				this.BladeLeft2.SetActive(false);
				this.BladeRight2.SetActive(false);
				this.BladeLeft3.SetActive(true);
				this.BladeRight3.SetActive(true);
				break;
			}
		}
	}
}
