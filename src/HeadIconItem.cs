/*
 * One cell in the head icon grid: Init records the hero number and the picker, shows the icon
 * sprite and sends clicks back to the picker, which decides the selection and calls ShowSelect.
 */
using UnityEngine;

public class HeadIconItem : MonoBehaviour
{
    public UISprite HeroIcon;
    public UISprite HeroSelect;
    public int mHeroNo;
    public HeadIconPickerController mHeadIconPicker;

    public void Init(HeadIconPickerController headIconPicker, int heroNo)
    {
        mHeadIconPicker = headIconPicker;
        mHeroNo = heroNo;
        HeroIcon.gameObject.SetActive(true);
        // If no resource data exists for the number, the sprite keeps whatever name it had before.
        HeroResData heroResData = XMLManager.Instance.HeroResXmlClass.GetHeroItemData(mHeroNo.ToString());
        if (heroResData != null)
        {
            HeroIcon.spriteName = heroResData.IPSN;
        }
        UIEventListener.Get(gameObject).onClick = OnClickSelect;
    }

    private void OnClickSelect(GameObject go)
    {
        mHeadIconPicker.SelectedHeroIcon(mHeroNo);
    }

    public void ShowSelect(bool select)
    {
        HeroSelect.gameObject.SetActive(select);
    }

    /// <summary>
    /// Both the icon and its selection mark are hidden; Init shows only the icon again.
    /// </summary>
    public void HideHero()
    {
        HeroIcon.gameObject.SetActive(false);
        HeroSelect.gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        mHeadIconPicker = null;
        HeroIcon = null;
        HeroSelect = null;
    }
}
