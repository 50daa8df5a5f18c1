/*
 * Popup for a hero got from a draw. init places the hero's portrait prefab under this object. For
 * an owned hero it lays out the chip count, left-aligned; for a new hero it shows the name centred
 * with GetNewHeroLabel. Closing destroys the portrait, clears isDetailShow and hands control back
 * to TreasureResultController. In a ten-draw it moves to the next reveal; in a single draw it
 * completes the screen. Opening and closing both ask the main-city guide to check again.
 */
using System;
using UnityEngine;

public class TreasureDetail : MonoBehaviour
{
	public UILabel Desc;
	
	public UIImageButton CloseButton;

	public TreasureResultController treasureResultController;

	public UILabel GetNewHeroLabel;

	private GameObject heroGo;

	private void Start()
	{
		UIEventListener.Get(this.CloseButton.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnCloseHandler);
	}

	private void OnDestroy()
	{
		// Removes the handler added in Start, so the button no longer calls into a destroyed
		// popup.
		UIEventListener.Get(this.CloseButton.gameObject).onClick -= new UIEventListener.VoidDelegate(this.OnCloseHandler);
	}

	private void OnCloseHandler(GameObject go)
	{
		if (this.heroGo)
		{
			UnityEngine.Object.Destroy(this.heroGo);
		}
		// Cleared first, so the result screen's close button works again under the guide.
		this.treasureResultController.isDetailShow = false;
		// oneOrTen false means a ten-draw. The reveal paused at this hero, so index moves past it
		// and the next slot is scheduled.
		if (!this.treasureResultController.oneOrTen)
		{
			this.treasureResultController.index++;
			this.treasureResultController.openGradually();
		}
		else
		{
			this.treasureResultController.complete();
		}
		if (UserGuide.Instance.MAINCITY != null)
		{
			UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInGambleBox();
		}
		base.gameObject.SetActive(false);
	}

	public void init(string heroNo, string heroName, bool isOwn, int chipNum = 0)
	{
		// Destroys the portrait from the last init, so repeated calls do not stack portraits.
		if (this.heroGo)
		{
			UnityEngine.Object.Destroy(this.heroGo);
		}
		UnityEngine.Object original = null;
		string empty = string.Empty;
		// Both ref arguments are filled by the lookup: the prefab to clone and the sprite name for
		// its HeroIcon.
		MainCityPreloadManager.Instance.GetIconPrefabByHeroNo(heroNo, 1, ref original, ref empty);
		this.heroGo = (UnityEngine.Object.Instantiate(original) as GameObject);
		this.heroGo.transform.parent = base.transform;
		// The portrait sits 65 units below the popup's centre.
		this.heroGo.transform.localPosition = new Vector3(0f, -65f, 0f);
		this.heroGo.transform.GetComponent<HeroHughFullIcon>().HeroIcon.spriteName = empty;
		this.heroGo.transform.GetComponent<HeroHughFullIcon>().HeroIcon.MakePixelPerfect();
		// An owned hero gets a left-aligned text at x -250, holding the chip count. A new hero
		// gets centred text with its localized name.
		if (isOwn)
		{
			this.GetNewHeroLabel.enabled = false;
			this.Desc.pivot = UIWidget.Pivot.Left;
			this.Desc.transform.localPosition = new Vector3(-250f, this.Desc.transform.localPosition.y, this.Desc.transform.localPosition.z);
			this.Desc.text = string.Format(LocalizationManager.Instance.GetLocText("54-1-9"), chipNum);
		}
		else
		{
			this.GetNewHeroLabel.enabled = true;
			this.Desc.pivot = UIWidget.Pivot.Center;
			this.Desc.transform.localPosition = new Vector3(0f, this.Desc.transform.localPosition.y, this.Desc.transform.localPosition.z);
			this.Desc.text = LocalizationManager.Instance.GetLocText(heroName);
		}
		base.gameObject.SetActive(true);
		if (UserGuide.Instance.MAINCITY != null)
		{
			UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInGambleBox();
		}
	}
}
