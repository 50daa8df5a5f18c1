/*
 * Fills a detail panel for one item of three kinds: a patch (PatchResData), an equipment item
 * (EquipItemData) or a prop (PropData). Each Init overload records the kind in Type and keeps the
 * data object and count. It shows only the matching icon, fills the localized labels and sets up
 * the sell and use buttons from the item's flags. The button handlers later read Type to pick the
 * stored object to act on, so an Init overload must run before either button can do anything.
 */
using System;
using UnityEngine;
public class PropInfo : MonoBehaviour
{
    /// <summary>
    /// Kind codes stored in Type. PropSellInfo declares the same five values and sends its own Type
    /// as the item type of a sale, so the two sets must stay equal.
    /// </summary>
    private const byte PATCH = 2;

    private const byte EQUIP = 5;

    private const byte MONSTER = 4;

    private const byte STUFF = 3;

    private const byte PROP = 6;

    [HideInInspector]
    private byte Type = MONSTER;

    public UIImageButton UIImageButtonSale;

    public UIImageButton UIImageButtonUse;

    public UISprite FragmentIcon;

    public UISprite EquipIcon;

    public UISprite PropIcon;

    public UISprite MonsterIcon;

    public UISprite StuffIcon;

    public UISprite QualitySprite;

    public UISprite EquipPatchIcon;

    public UILabel UILabelName;

    public UILabel UILabelDes;

    public UILabel UILabelMoney;

    public UILabel UILabelAttribute;

    public UILabel UILabelLevel;

    /// <summary>
    /// Only the data field that matches Type is current. The others may still hold data from an
    /// earlier Init.
    /// </summary>
    private EquipItemData mEd;

    private PatchResData mFd;

    private PropData mPd;

    /// <summary>
    /// Owned count given to Init. It is passed on to PropSellInfo as the most that can be sold at
    /// once.
    /// </summary>
    private int mCount;

    public UISprite mCoin;

    public GameObject mPropSellInfo;

    /// <summary>
    /// Shows or hides the buttons, every icon, the quality frame and four labels together.
    /// UILabelLevel, mCoin and mPropSellInfo are not touched. Passing true makes all icons visible
    /// at once; each Init overload turns all but one back off.
    /// </summary>
    public void ShowInfo(bool show)
    {
        UIImageButtonUse.gameObject.SetActive(show);
        UIImageButtonSale.gameObject.SetActive(show);
        EquipIcon.gameObject.SetActive(show);
        EquipPatchIcon.gameObject.SetActive(show);
        FragmentIcon.gameObject.SetActive(show);
        PropIcon.gameObject.SetActive(show);
        MonsterIcon.gameObject.SetActive(show);
        StuffIcon.gameObject.SetActive(show);
        QualitySprite.gameObject.SetActive(show);
        UILabelName.gameObject.SetActive(show);
        UILabelDes.gameObject.SetActive(show);
        UILabelMoney.gameObject.SetActive(show);
        UILabelAttribute.gameObject.SetActive(show);
    }

    /// <summary>
    /// Closes the sell panel and hides every icon and the coin. Labels, buttons, the quality frame,
    /// Type and the stored data are left unchanged.
    /// </summary>
    public void InitNull()
    {
        mPropSellInfo.SetActive(false);
        EquipIcon.gameObject.SetActive(false);
        EquipPatchIcon.gameObject.SetActive(false);
        FragmentIcon.gameObject.SetActive(false);
        PropIcon.gameObject.SetActive(false);
        MonsterIcon.gameObject.SetActive(false);
        StuffIcon.gameObject.SetActive(false);
        mCoin.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows a patch entry. Only FragmentIcon is turned on, the attribute and level labels are
    /// blanked, and the use button is hidden in every case.
    /// </summary>
    public void Init(PatchResData fd, int count)
    {
        mCount = count;
        mPropSellInfo.SetActive(false);
        Type = PATCH;
        mFd = fd;
        PropIcon.gameObject.SetActive(false);
        MonsterIcon.gameObject.SetActive(false);
        StuffIcon.gameObject.SetActive(false);
        EquipIcon.gameObject.SetActive(false);
        EquipPatchIcon.gameObject.SetActive(false);
        FragmentIcon.gameObject.SetActive(true);
        FragmentIcon.spriteName = fd.Icon;
        UILabelName.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(fd.Name);
        UILabelDes.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(fd.Des);
        UILabelAttribute.text = string.Empty;
        UILabelLevel.text = string.Empty;
        // A Sale of -1 marks an item that cannot be sold, so the price, coin and sell button are
        // hidden. Any other value is shown as the unit price and enables the sell button.
        if (fd.Sale == -1)
        {
            UILabelMoney.text = string.Empty;
            mCoin.gameObject.SetActive(false);
            UIImageButtonSale.gameObject.SetActive(false);
        }
        else
        {
            mCoin.gameObject.SetActive(true);
            UILabelMoney.text = fd.Sale.ToString();
            UIImageButtonSale.gameObject.SetActive(true);
            // Assigning onClick replaces the earlier delegate, so calling Init again does not
            // stack handlers.
            UIEventListener.Get(UIImageButtonSale.gameObject).onClick = OnClickSale;
        }
        UIImageButtonUse.gameObject.SetActive(false);
        // Patch entries always take frame 6, whatever their own data says.
        ShowQuality(6);  
    }

    public void Init(EquipItemData ed,int count)
    {
        mCount = count;
        mPropSellInfo.SetActive(false);
        Type = EQUIP;
        mEd = ed;
        PropIcon.gameObject.SetActive(false);
        FragmentIcon.gameObject.SetActive(false);
        MonsterIcon.gameObject.SetActive(false);
        StuffIcon.gameObject.SetActive(false);
        // An isPatch of 0 selects EquipIcon; any other value selects EquipPatchIcon.
        if (ed.isPatch == 0)
        {
            EquipPatchIcon.gameObject.SetActive(false);
            EquipIcon.gameObject.SetActive(true);
            EquipIcon.spriteName = ed.icon;
            EquipIcon.MakePixelPerfect();
        }
        else
        {
            EquipPatchIcon.gameObject.SetActive(true);
            EquipIcon.gameObject.SetActive(false);
            EquipPatchIcon.spriteName = ed.icon;
            EquipPatchIcon.MakePixelPerfect();
        }
        UILabelName.text =XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(ed.name);
        UILabelDes.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(ed.desc);
        UILabelAttribute.text = string.Empty;
        UILabelLevel.text = LocalizationManager.Instance.GetMixLocText("54-1-10", ed.level.ToString());
        // Only the first of health, attack and guide that is not -1 is shown. For example, health
        // -1, attack 120 and guide 50 gives the attack template formatted with 120. If all three
        // are -1, the label stays empty from the line above.
        if (ed.health != -1)
        {
            string health = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("4-68-3");
            UILabelAttribute.text = string.Format(health, ed.health);
        }
        else if (ed.attack != -1)
        {
            string attack = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("4-68-5");
            UILabelAttribute.text = string.Format(attack, ed.attack);
        }
        else if (ed.guide != -1)
        {
            string guide = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("4-68-4");
            UILabelAttribute.text = string.Format(guide, ed.guide);
        }
        // A canUse of 1 shows and wires the use button, but OnClickUse returns at once while Type
        // is EQUIP.
        if (ed.canUse == 1)
        {
            UIImageButtonUse.gameObject.SetActive(true);
            UIEventListener.Get(UIImageButtonUse.gameObject).onClick = OnClickUse;
        }
        else
        {
            UIImageButtonUse.gameObject.SetActive(false);
        }
        if (ed.sale == -1)
        {
            UILabelMoney.text = string.Empty;
            mCoin.gameObject.SetActive(false);
            UIImageButtonSale.gameObject.SetActive(false);
        }
        else
        {
            mCoin.gameObject.SetActive(true);
            UILabelMoney.text = ed.sale.ToString();
            UIImageButtonSale.gameObject.SetActive(true);
            UIEventListener.Get(UIImageButtonSale.gameObject).onClick = OnClickSale;
        }

        // Patch equipment maps quality 3 to frame 6 and quality 4 to frame 7; any other quality
        // leaves QualitySprite as it was. An isPatch value other than 0 or 1 gets the patch icon
        // above but the plain quality frame here.
        if (ed.isPatch == 1)
        {
            if (ed.quality == 3)
            {
                ShowQuality(6);
            }
            else if (ed.quality == 4)
            {
                ShowQuality(7);
            }
        }
        else
        {
            ShowQuality(ed.quality);
        }

    }

    /// <summary>
    /// Shows a prop entry. The description template is formatted with pd.Value, so a {0} in the
    /// localized text becomes that value. The level label shows pd.LimitLevel, the same level
    /// OnClickUse checks against the role.
    /// </summary>
    public void Init(PropData pd, int count)
    {
        mCount = count;
        mPropSellInfo.SetActive(false);
        Type = PROP;
        mPd = pd;
        PropIcon.gameObject.SetActive(true);
        FragmentIcon.gameObject.SetActive(false);
        EquipIcon.gameObject.SetActive(false);
        EquipPatchIcon.gameObject.SetActive(false);
        MonsterIcon.gameObject.SetActive(false);
        StuffIcon.gameObject.SetActive(false);
        PropIcon.spriteName = pd.Icon;
        PropIcon.MakePixelPerfect();
        UILabelName.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(pd.Name);
        UILabelDes.text = string.Format(XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(pd.Des), pd.Value);
        UILabelAttribute.text = string.Empty;
        UILabelLevel.text = LocalizationManager.Instance.GetMixLocText("54-1-10", pd.LimitLevel.ToString());
        if (pd.CanUse == 1)
        {
            UIImageButtonUse.gameObject.SetActive(true);
            UIEventListener.Get(UIImageButtonUse.gameObject).onClick = OnClickUse;
        }
        else
        {
            UIImageButtonUse.gameObject.SetActive(false);
        }
        if (pd.Sale == -1)
        {
            UILabelMoney.text = string.Empty;
            mCoin.gameObject.SetActive(false);
            UIImageButtonSale.gameObject.SetActive(false);
        }
        else
        {
            mCoin.gameObject.SetActive(true);
            UILabelMoney.text = pd.Sale.ToString();
            UIImageButtonSale.gameObject.SetActive(true);
            UIEventListener.Get(UIImageButtonSale.gameObject).onClick = OnClickSale;
        }
        ShowQuality(pd.Quality);
    }

    /// <summary>
    /// Maps 1 to 5 to the regular quality frames and 6 to 7 to the two patch frames. Any other
    /// value leaves the current sprite unchanged.
    /// </summary>
    private void ShowQuality(int quality)
    {
        switch (quality)
        {
            case 1:
                QualitySprite.spriteName = "pinzhi-hui";
                break;
            case 2:
                QualitySprite.spriteName = "pinzhi-lv";
                break;
            case 3:
                QualitySprite.spriteName = "pinzhi-lan";
                break;
            case 4:
                QualitySprite.spriteName = "pinzhi-zi";
                break;
            case 5:
                QualitySprite.spriteName = "pinzhi-huang";
                break;
            case 6:
                QualitySprite.spriteName = "suipian-lan";
                break;
            case 7:
                QualitySprite.spriteName = "suipian-zi";
                break;
        }
    }

    /// <summary>
    /// Reads the sale value from the data object that Type selects. Only a value other than -1
    /// opens the PropSellInfo panel, which gets the same object and mCount.
    /// </summary>
    private void OnClickSale(GameObject go)
    {
        int Sale = -1;
        int Quality = 1;
        if (Type == PROP)
        {
            Sale = mPd.Sale;
            Quality = mPd.Quality;
        }
        else if (Type == EQUIP)
        {
            Sale = mEd.sale;
            Quality = mEd.quality;

        }
        else if (Type == PATCH)
        {
            Sale = mFd.Sale;
            Quality = 1;
        }
       
        {
            if (Sale != -1)
            {
                // Activating first means that, on the panel's first activation, its Awake has
                // wired its buttons before Init fills it.
                mPropSellInfo.SetActive(true);

                if (Type == PROP)
                {
                    mPropSellInfo.GetComponent<PropSellInfo>().Init(mPd, mCount);
                }
                else if (Type == EQUIP)
                {
                    mPropSellInfo.GetComponent<PropSellInfo>().Init(mEd, mCount);
                }
                else if (Type == PATCH)
                {
                    mPropSellInfo.GetComponent<PropSellInfo>().Init(mFd, mCount);
                }
            }
        }
    }
    /// <summary>
    /// Only props are used here. The role level must reach mPd.LimitLevel and CanUse must be 1. For
    /// example, level 9 against a LimitLevel of 10 shows error 80000 and stops. When both checks
    /// pass, a confirmation alert opens with Use as its callback.
    /// </summary>
    private void OnClickUse(GameObject go)
    {
        if (Type != PROP)
        {
            return;
        }
        if (RoleDataService.Instance.M_RoleData.m_Level < mPd.LimitLevel)
        {
            PromptManager.Instance.Error(80000);
            return;
        }  
        if(mPd.CanUse == 1)
        {
            string ok = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-26-1");
            string no =XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-26-5");
            AlertViewManager.Instance.ShowAlertView(ok, no, true, Use, true, null);
        }
    }

    /// <summary>
    /// Sends a request to use exactly one unit, whatever mCount is, then shows the connect prompt.
    /// The prop number comes from int.Parse(mPd.No), which throws FormatException if No is not
    /// numeric.
    /// </summary>
    private void Use()
    {
        Debug.LogError("使用道具" + mPd.No);
        UsePropReq usePropReq = new UsePropReq();
        usePropReq.setPropNo(int.Parse(mPd.No));
        usePropReq.setCount(1);
        NetUtils.Send(42355, usePropReq, true);
        PromptManager.Instance.ShowConnectToServer();
    }

    /// <summary>
    /// Drops the inspector-assigned widget references when the component is destroyed. The stored
    /// data fields are left as they are.
    /// </summary>
    private void OnDestroy()
    {
        UIImageButtonUse = null;
        UIImageButtonSale = null;

        PropIcon = null;
        EquipIcon = null;
        EquipPatchIcon = null;
        FragmentIcon = null;
        MonsterIcon = null;
        StuffIcon = null;

        QualitySprite = null;

        UILabelName = null;
        UILabelDes = null;
        UILabelMoney = null;
        UILabelLevel = null;
        UILabelAttribute = null;

        mPropSellInfo = null;
        mCoin = null;
    }
  
}
