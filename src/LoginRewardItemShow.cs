/*
 * Shows one slot of the login reward list. InitItem stores the host, the reward entry and the mask
 * flag, then RefreshData draws the slot. A null entry hides the slot. Otherwise the item type
 * picks a setter that shows one icon sprite, a frame and a count, falling back to SetDefaultIAF
 * when the type is unknown or its config is missing. The mask follows the flag given by the host.
 * The flash and the click both depend on the host still allowing a claim and this entry's day
 * being the host's current day. Every widget is null-checked, so a prefab may leave any of them
 * unassigned.
 */
using UnityEngine;

public class LoginRewardItemShow : MonoBehaviour {
    public LoginRewardItems mHost;
    public UISprite mMarskSprite;
    public UISprite mMarskCheckSprite;
    public UISprite mItemFrameSprite;
    public UISprite mItemGoldCoinSprite;
    public UISprite mItemPropSprite;
    public UISprite mItemHeroSprite;
    public UISprite mItemHeroPatchSprite;
    public UISprite mItemFlashShow;
    public UILabel mItemNumLabel;
    /// <summary>
    /// Reward entry shown here; null hides the slot.
    /// </summary>
    ActivityLoginInfoRe mData;
    /// <summary>
    /// Whether the mask and its check sprite are shown, as decided by the host.
    /// </summary>
    bool mHasMarsk;

    public void InitItem(LoginRewardItems host, ActivityLoginInfoRe data, bool hasMarsk)
    {
        mHost = host;
        mData = data;
        mHasMarsk = hasMarsk;
        RefreshData();
    }

    void RefreshData()
    {
        // The do-while(false) lets the null check break out and skip everything after it.
        do
        {
            if (mData == null)
            {
                gameObject.SetActive(false);
                break;
            }
            // Codes match LoginRewardItems.RewardType: 1 Hero, 2 HeroPatch, 6 Props, 11 Coin, 12
            // Gold. Every other code goes to SetDefaultIAF, as do these types when their config
            // lookup fails.
            switch (mData.getItemType())
            {
                case 1:
                    SetHeroIAF();
                    break;
                case 2:
                    SetHeroPatchIAF();
                    break;
                case 6:
                    SetPropIAF();
                    break;
                case 11:
                    SetCoinIAF();
                    break;
                case 12:
                    SetGoldIAF();
                    break;
                default:
                    SetDefaultIAF(mData.getItemNo().ToString());
                    break;
            }

            SetMarskVisible(mHasMarsk);
            // Only today's reward flashes, and only while the host still allows claiming.
            if (mHost.mCanAward && mData.getDay() == mHost.mCurDay)
            {
                SetFlashVisible(true);
            }
            else
            {
                SetFlashVisible(false);
            }
        } while (false);
    }

    /// <summary>
    /// Reuses or adds a TweenColor on the flash sprite and sets it to ping-pong every half second
    /// between red and fully transparent white. Hiding only deactivates the object and leaves the
    /// tween attached.
    /// </summary>
    public void SetFlashVisible(bool visible)
    {
        if (mItemFlashShow != null)
        {
            if (visible)
            {
                TweenColor tc = mItemFlashShow.gameObject.GetComponent<TweenColor>();
                if (tc == null)
                {
                    tc = mItemFlashShow.gameObject.AddComponent<TweenColor>();
                }
                tc.style = UITweener.Style.PingPong;
                tc.duration = 0.5f;
                tc.from = Color.red;
                tc.to = new Color(1f, 1f, 1f, 0f);
            }
            mItemFlashShow.gameObject.SetActive(visible);
        }
    }

    public void SetMarskVisible(bool visible)
    {
        if (mMarskSprite != null)
        {
            mMarskSprite.gameObject.SetActive(visible);
        }
        if (mMarskCheckSprite != null)
        {
            mMarskCheckSprite.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// The flash condition also decides the click. Today's claimable reward sends the claim request
    /// through the host's host, and any other slot passes its entry to the host's host's
    /// mItemInfoShow.
    /// </summary>
    void OnClick()
    {
        if (mHost != null)
        {
            if (mHost.mCanAward && mData.getDay() == mHost.mCurDay)
            {
                if (mHost.mHost != null)
                {
                    mHost.mHost.SendGetRewardRequest();
                }
            }
            else if (mHost != null)
            {
                if (mHost.mHost != null)
                {
                    if (mData != null)
                    {
                        mHost.mHost.mItemInfoShow.InitInfo(mData);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fallback look: hides all four icon sprites, uses the plain frame and shows the text passed
    /// in, which every caller sets to the item number rather than a count.
    /// </summary>
    void SetDefaultIAF(string info)
    {
        if (mItemGoldCoinSprite != null)
        {
            mItemGoldCoinSprite.gameObject.SetActive(false);
        }
        if (mItemHeroSprite != null)
        {
            mItemHeroSprite.gameObject.SetActive(false);
        }
        if (mItemHeroPatchSprite != null)
        {
            mItemHeroPatchSprite.gameObject.SetActive(false);
        }
        if (mItemPropSprite != null)
        {
            mItemPropSprite.gameObject.SetActive(false);
        }
        if (mItemFrameSprite != null)
        {
            mItemFrameSprite.spriteName = "NormalFrame";
        }
        if (mItemNumLabel != null)
        {
            mItemNumLabel.text = info;
        }
    }

    /// <summary>
    /// Needs both the hero config entry and its resource entry; if either is missing the slot falls
    /// back to the default look.
    /// </summary>
    void SetHeroIAF()
    {
        HeroItemData hid = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(mData.getItemNo().ToString());
        if (hid == null)
        {
            SetDefaultIAF(mData.getItemNo().ToString());
            return;
        }
        HeroResData data = XMLManager.Instance.HeroResXmlClass.GetHeroItemData(hid.no);
        if (data == null)
        {
            SetDefaultIAF(mData.getItemNo().ToString());
            return;
        }
        if (mItemGoldCoinSprite != null)
        {
            mItemGoldCoinSprite.gameObject.SetActive(false);
        }
        if (mItemHeroSprite != null)
        {
            mItemHeroSprite.spriteName = data.IPSN;
            mItemHeroSprite.MakePixelPerfect();
            mItemHeroSprite.gameObject.SetActive(true);
        }
        if (mItemHeroPatchSprite != null)
        {
            mItemHeroPatchSprite.gameObject.SetActive(false);
        }
        if (mItemPropSprite != null)
        {
            mItemPropSprite.gameObject.SetActive(false);
        }
        if (mItemFrameSprite != null)
        {
            // Color codes are 1-based: color 1 picks the first frame name, so the code must be at
            // least 1 and within the array.
            mItemFrameSprite.spriteName = TaijiTools.HeroFrameColorSpriteNames[hid.color - 1];
            mItemFrameSprite.MakePixelPerfect();
        }
        if (mItemNumLabel != null)
        {
            mItemNumLabel.text = mData.getItemNum().ToString();
        }
    }

    void SetHeroPatchIAF()
    {
        PatchResData data = XMLManager.Instance.PatchResConfigXmlClass.GetHeroPatchData(mData.getItemNo().ToString());
        if (data == null)
        {
            SetDefaultIAF(mData.getItemNo().ToString());
            return;
        }
        if (mItemGoldCoinSprite != null)
        {
            mItemGoldCoinSprite.gameObject.SetActive(false);
        }
        if (mItemHeroSprite != null)
        {
            mItemHeroSprite.gameObject.SetActive(false);
        }
        if (mItemHeroPatchSprite != null)
        {
            mItemHeroPatchSprite.spriteName = data.Icon;
            mItemHeroPatchSprite.MakePixelPerfect();
            mItemHeroPatchSprite.gameObject.SetActive(true);
        }
        if (mItemPropSprite != null)
        {
            mItemPropSprite.gameObject.SetActive(false);
        }
        if (mItemFrameSprite != null)
        {
            mItemFrameSprite.spriteName = TaijiTools.HeroPatchFrameColorSpriteName;
            mItemFrameSprite.MakePixelPerfect();
        }
        if (mItemNumLabel != null)
        {
            mItemNumLabel.text = mData.getItemNum().ToString();
        }
    }

    /// <summary>
    /// Coin and gold share the gold-coin sprite and differ only in the sprite name set on it.
    /// </summary>
    void SetCoinIAF()
    {
        if (mItemGoldCoinSprite != null)
        {
            mItemGoldCoinSprite.spriteName = "jinbi";
            mItemGoldCoinSprite.MakePixelPerfect();
            mItemGoldCoinSprite.gameObject.SetActive(true);
        }
        if (mItemHeroSprite != null)
        {
            mItemHeroSprite.gameObject.SetActive(false);
        }
        if (mItemHeroPatchSprite != null)
        {
            mItemHeroPatchSprite.gameObject.SetActive(false);
        }
        if (mItemPropSprite != null)
        {
            mItemPropSprite.gameObject.SetActive(false);
        }
        if (mItemFrameSprite != null)
        {
            mItemFrameSprite.spriteName = "NormalFrame";
        }
        if (mItemNumLabel != null)
        {
            mItemNumLabel.text = mData.getItemNum().ToString();
        }
    }

    void SetGoldIAF()
    {
        if (mItemGoldCoinSprite != null)
        {
            mItemGoldCoinSprite.spriteName = "Icon_30004";
            mItemGoldCoinSprite.MakePixelPerfect();
            mItemGoldCoinSprite.gameObject.SetActive(true);
        }
        if (mItemHeroSprite != null)
        {
            mItemHeroSprite.gameObject.SetActive(false);
        }
        if (mItemHeroPatchSprite != null)
        {
            mItemHeroPatchSprite.gameObject.SetActive(false);
        }
        if (mItemPropSprite != null)
        {
            mItemPropSprite.gameObject.SetActive(false);
        }
        if (mItemFrameSprite != null)
        {
            mItemFrameSprite.spriteName = "NormalFrame";
        }
        if (mItemNumLabel != null)
        {
            mItemNumLabel.text = mData.getItemNum().ToString();
        }
    }

    /// <summary>
    /// A missing prop config entry falls back to the default look.
    /// </summary>
    void SetPropIAF()
    {
        PropData data = XMLManager.Instance.PropXmlClass.GetPropData(mData.getItemNo().ToString());
        if (data == null)
        {
            SetDefaultIAF(mData.getItemNo().ToString());
            return;
        }
        if (mItemGoldCoinSprite != null)
        {
            mItemGoldCoinSprite.gameObject.SetActive(false);
        }
        if (mItemHeroSprite != null)
        {
            mItemHeroSprite.gameObject.SetActive(false);
        }
        if (mItemHeroPatchSprite != null)
        {
            mItemHeroPatchSprite.gameObject.SetActive(false);
        }
        if (mItemPropSprite != null)
        {
            mItemPropSprite.spriteName = data.Icon;
            mItemPropSprite.MakePixelPerfect();
            mItemPropSprite.gameObject.SetActive(true);
        }
        if (mItemFrameSprite != null)
        {
            // Quality is 1-based in the same way as the hero color.
            mItemFrameSprite.spriteName = TaijiTools.PropFrameColorSpriteNames[data.Quality - 1];
            mItemFrameSprite.MakePixelPerfect();
        }
        if (mItemNumLabel != null)
        {
            mItemNumLabel.text = mData.getItemNum().ToString();
        }
    }

    /// <summary>
    /// Clears every widget reference, the host and the data on destroy.
    /// </summary>
    void OnDestroy()
    {
        mHost = null;
        mMarskSprite = null;
        mMarskCheckSprite = null;
        mItemFrameSprite = null;
        mItemGoldCoinSprite = null;
        mItemPropSprite = null;
        mItemHeroSprite = null;
        mItemHeroPatchSprite = null;
        mItemNumLabel = null;
        mItemFlashShow = null;
        mData = null;
    }
}
