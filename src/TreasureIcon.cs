/*
 * Renders one reward slot. init maps a numeric type code to an atlas, sprite, display name and
 * background frame. It reads hero, hero-chip or equipment data through XMLManager, while types 11
 * to 13 use fixed shop sprites. It can show the name and a count. When tips are requested, it
 * builds a tips popup through SubCarbonPreloadManager, hides it, and shows it only while the slot
 * is pressed. OnDestroy removes that press handler only if the last init turned tips on.
 */
using UnityEngine;

public class TreasureIcon : MonoBehaviour
{
	public UIAtlas HeroAtlas;
	
	public UIAtlas ChipAtlas;
	
	public UIAtlas EquipAtlas;
	
	public UIAtlas EquipPatchAtlas;
	
	public UIAtlas ShopAtlas;
	
	public UISprite Bg;
	
	public UISprite Icon;
	
	public UILabel NameLabel;
	
	public UILabel NumLabel;
	
	private GameObject Tips;

	private bool _IsShowTips;

	private void Start()
	{
	}

	/// <summary>
	/// Press shows the tips and release hides them, but only while tips are on. Otherwise Tips may
	/// never have been built, and this handler does nothing.
	/// </summary>
	private void ShowTipsHandler(GameObject go, bool state)
	{
		if (state && this._IsShowTips)
		{
			this.Tips.SetActive(true);
		}
		else if (!state && this._IsShowTips)
		{
			this.Tips.SetActive(false);
		}
	}

	/// <summary>
	/// Type 1 is a hero, 2 a chip, 5 equipment, and 11, 12 and 13 fixed shop items. Any other code
	/// leaves the atlas null and the sprite name empty.
	/// </summary>
	public void init(byte type, string value, int num = 0, bool isNameShow = false, bool isShowTips = false, bool leftOrRight = true, bool isNumShow = false)
	{
		UIAtlas uIAtlas = null;
		string spriteName = string.Empty;
		string text = string.Empty;
		string level = string.Empty;
		string sellPrice = string.Empty;
		string desc = string.Empty;
		bool isLevelShow = false;
		// Sell price shows in the tips for every type but 1. Types 11 to 13 keep it on with an
		// empty price.
		bool isSellShow = true;
		if (type == 1)
		{
			uIAtlas = this.HeroAtlas;
			HeroResData heroItemData = XMLManager.Instance.HeroResXmlClass.GetHeroItemData(value);
			spriteName = heroItemData.IPSN;
			// The hero name is used as stored, while the other types pass their names through
			// localization.
			text = heroItemData.Name;
			this.Bg.spriteName = "pinzhi-hui";
			isSellShow = false;
		}
		else if (type == 2)
		{
			uIAtlas = this.ChipAtlas;
			PatchResData heroPatchData = XMLManager.Instance.PatchResConfigXmlClass.GetHeroPatchData(value);
			spriteName = heroPatchData.Icon;
			text = LocalizationManager.Instance.GetLocText(heroPatchData.Name);
			desc = LocalizationManager.Instance.GetLocText(heroPatchData.Des);
			this.Bg.spriteName = "suipian-lan";
			sellPrice = heroPatchData.Sale.ToString();
		}
		else if (type == 5)
		{
			EquipItemData equipItemData = XMLManager.Instance.EquipXmlClass.GetEquipItemData(value);
			spriteName = equipItemData.icon;
			text = LocalizationManager.Instance.GetLocText(equipItemData.name);
			// isPatch 0 is a full item: quality frame, level and stat lines. isPatch 1 is a
			// fragment: fragment frame and text description. Any other value leaves the atlas null
			// and the frame unchanged.
			if (equipItemData.isPatch == 0)
			{
				uIAtlas = this.EquipAtlas;
				this.qualityDifference(equipItemData.quality, false);
				isLevelShow = true;
				level = equipItemData.level.ToString();
				// Each stat line is added only when its value is not -1. For attack 30, health -1
				// and guide 5, desc becomes the attack line followed by the guide line.
				desc = ((equipItemData.attack != -1) ? string.Format(LocalizationManager.Instance.GetLocText("4-68-5"), equipItemData.attack) : string.Empty);
				desc += ((equipItemData.health != -1) ? string.Format(LocalizationManager.Instance.GetLocText("4-68-3"), equipItemData.health) : string.Empty);
				desc += ((equipItemData.guide != -1) ? string.Format(LocalizationManager.Instance.GetLocText("4-68-4"), equipItemData.guide) : string.Empty);
			}
			else if (equipItemData.isPatch == 1)
			{
				uIAtlas = this.EquipPatchAtlas;
				this.qualityDifference(equipItemData.quality, true);
				desc = LocalizationManager.Instance.GetLocText(equipItemData.desc);
			}
			// The sale price is set for every equipment entry, whatever its isPatch value.
			sellPrice = equipItemData.sale.ToString();
		}
		else if (type == 11)
		{
			uIAtlas = this.ShopAtlas;
			spriteName = "d7";
			text = LocalizationManager.Instance.GetLocText("4-46-2");
			this.Bg.spriteName = "NormalFrame";
		}
		else if (type == 12)
		{
			uIAtlas = this.ShopAtlas;
			spriteName = "d6";
			text = LocalizationManager.Instance.GetLocText("4-46-3");
			this.Bg.spriteName = "NormalFrame";
		}
		else if (type == 13)
		{
			uIAtlas = this.ShopAtlas;
			spriteName = "Chicken";
			text = LocalizationManager.Instance.GetLocText("4-57-3");
			this.Bg.spriteName = "NormalFrame";
		}
		// For an unknown type this assigns a null atlas and an empty sprite.
		this.Icon.atlas = uIAtlas;
		this.Icon.spriteName = spriteName;
		this.Icon.MakePixelPerfect();
		if (isNameShow)
		{
			this.NameLabel.text = text;
		}
		else
		{
			// Cleared rather than hidden, so an earlier name does not linger when the slot is
			// reused.
			this.NameLabel.text = string.Empty;
		}
		if (isNumShow)
		{
			this.NumLabel.text = num.ToString();
			this.NumLabel.gameObject.SetActive(true);
		}
		else
		{
			this.NumLabel.gameObject.SetActive(false);
		}
		this._IsShowTips = isShowTips;
		if (this._IsShowTips)
		{
			// Tips is created through a ref argument and parented under this slot. It gets the
			// same atlas, sprite, frame and text worked out above.
			SubCarbonPreloadManager.Instance.GetGlobalTips(ref this.Tips, base.transform, uIAtlas, spriteName, this.Bg.spriteName, text, level, sellPrice, desc, isLevelShow, isSellShow);
			this.Tips.SetActive(false);
			UIEventListener.Get(base.gameObject).onPress += new UIEventListener.BoolDelegate(this.ShowTipsHandler);
			// leftOrRight true places the tips at x 60 and false at x -100. Its y and z are kept.
			if (leftOrRight)
			{
				this.Tips.transform.localPosition = new Vector3(60f, this.Tips.transform.localPosition.y, this.Tips.transform.localPosition.z);
			}
			else
			{
				this.Tips.transform.localPosition = new Vector3(-100f, this.Tips.transform.localPosition.y, this.Tips.transform.localPosition.z);
			}
		}
	}

	/// <summary>
	/// Full items map quality 1 to 4 to grey, green, blue and purple frames. Fragments handle only
	/// qualities 3 and 4. Any other quality keeps the frame already set.
	/// </summary>
	private void qualityDifference(int quality, bool isPatch)
	{
		if (isPatch)
		{
			if (quality == 3)
			{
				this.Bg.spriteName = "suipian-lan";
			}
			else if (quality == 4)
			{
				this.Bg.spriteName = "suipian-zi";
			}
		}
		else if (quality == 1)
		{
			this.Bg.spriteName = "pinzhi-hui";
		}
		else if (quality == 2)
		{
			this.Bg.spriteName = "pinzhi-lv";
		}
		else if (quality == 3)
		{
			this.Bg.spriteName = "pinzhi-lan";
		}
		else if (quality == 4)
		{
			this.Bg.spriteName = "pinzhi-zi";
		}
	}

	private void OnDestroy()
	{
		// Unsubscribes only when the last init turned tips on, matching where the handler was
		// added.
		if (this._IsShowTips)
		{
			UIEventListener.Get(base.gameObject).onPress -= new UIEventListener.BoolDelegate(this.ShowTipsHandler);
		}
		this.HeroAtlas = null;
		this.ChipAtlas = null;
		this.EquipAtlas = null;
		this.ShopAtlas = null;
		this.Bg = null;
		this.Icon = null;
		this.NameLabel = null;
		this.Tips = null;
		this.NumLabel = null;
	}

	private void Update()
	{
	}
}
