/*
 * Renders one hero icon in the formation UI. It fills level, portrait, quality frame, star and
 * troop sprites from the hero and resource XML data, and optionally HP/MP fill bars. SetState
 * switches a mask overlay between hidden, selected and dead. Both methods route sprite changes
 * through helpers that skip unassigned widgets.
 */
using UnityEngine;

public class HFHeroIconShow : MonoBehaviour
{
    public enum State
    {
        Init        = 0,
        Normal      = 1,
        Selected    = 2,
        Dead        = 3,
    }

    public State mCurState;

    public UILabel mHeroNameLabel;

    public UILabel mHeroLevelLabel;

    public UISprite mHeroIconSprite;

    public UISprite mHeroQualitySprite;

    public UISprite mStarSprite;

    public UISprite mTroopSprite;

    public GameObject mHpMpBarsRoot;

    public UISprite mHpBarSprite;

    public UISprite mMpBarSprite;

    public UISprite mMarskSprite;

	public UISprite mJuqingSprite;

    /// <summary>
    /// The hero number first selects the hero config, whose number then selects the resource data.
    /// If either is missing, an error is logged and the method returns, leaving the name, level,
    /// sprites and bars as they were.
    /// </summary>
    public void InitHero(QueryHeroInfoRe heroInfoRe, bool showHpMpBars)
    {
        if (heroInfoRe.IsNpcHelp)
        {
            mJuqingSprite.gameObject.SetActive(true);
        }
        else
        {
            mJuqingSprite.gameObject.SetActive(false);
        }

        HeroItemData heroItemData = null;
        XMLManager.Instance.HeroXmlVOClass.HeroDict.TryGetValue(heroInfoRe.getHeroNo().ToString(), out heroItemData);
        if (null == heroItemData)
        {
            Debug.LogError("Lost HeroItemData about No:" + heroInfoRe.getHeroNo());
            return;
        }

        HeroResData heroResData = null;
        XMLManager.Instance.HeroResXmlClass.HeroResDict.TryGetValue(heroItemData.no, out heroResData);
        if (null == heroResData)
        {
            Debug.LogError("Lost HeroResData about No:" + heroInfoRe.getHeroNo());
            return;
        }

        if (null != mHeroNameLabel)
        {
            mHeroNameLabel.gameObject.SetActive(false);
        }

        if (null != mHeroLevelLabel)
        {
            mHeroLevelLabel.text = heroInfoRe.getHeroLevel().ToString();
        }

        SetSpriteWithSpriteName(mHeroIconSprite, heroResData.IPSN);

        // Color, star level and soldier type are 1-based, so a value of 1 picks element 0. For
        // example, star level 3 picks element 2 of the star sprite array.
        SetSpriteWithSpriteName(mHeroQualitySprite, TaijiTools.HeroFrameColorSpriteNames[heroItemData.color - 1]);

        SetSpriteWithSpriteName(mStarSprite, TaijiTools.HeroIconStarsSpriteNames[heroItemData.startLevel - 1]);

        SetSpriteWithSpriteName(mTroopSprite, TaijiTools.TroopSimpleIconSpriteNames[CommonHelper.Instance.GetSoldierTypeByNo(heroItemData.SoldierType) - 1]);

        if (showHpMpBars)
        {
            if (null != mHpMpBarsRoot)
            {
                mHpMpBarsRoot.SetActive(true);

                if (null != mHpBarSprite)
                {
                    int[] tmpProperties = null;
                    // Max HP is element 0 of the properties computed for the hero's level. For
                    // example, HP 450 of a 900 maximum gives a fill of 0.5.
                    XMLManager.Instance.HeroXmlVOClass.CalcaulatePropertiesByLevel(heroInfoRe.getHeroNo().ToString(), heroInfoRe.getHeroLevel(), out tmpProperties);

                    float progress = (float)heroInfoRe.getHp() / (float)tmpProperties[0];
                    mHpBarSprite.fillAmount = progress;
                }

                if (null != mMpBarSprite)
                {
                    // MpSkill is a comma-separated list whose first entry is the full MP. For
                    // example, "100,…" with current MP 25 gives a fill of 0.25.
                    string[] mp1 = heroItemData.MpSkill.Split(new char[] { ',' });
                    int mpTotal = int.Parse(mp1[0]);
                    float progress = (float)heroInfoRe.getMp() / (float)mpTotal;
                    mMpBarSprite.fillAmount = progress;
                }
            }
        }
        else
        {
            if (null != mHpMpBarsRoot)
            {
                mHpMpBarsRoot.SetActive(false);
            }
        }
    }
    
    public void SetState(State state)
    {
        if (mCurState == state)
        {
            return;
        }
        
        // Init and Normal hide the mask's parent object. Selected and Dead show it, with the
        // "yixuanze" and "dead" sprites.
        switch (state)
        {
            case State.Init:
                {
                    SetSpriteVisible(mMarskSprite.transform.parent.gameObject, false);
                }
                break;
            case State.Normal:
                {
                    SetSpriteVisible(mMarskSprite.transform.parent.gameObject,false);
                }
                break;
            case State.Selected:
                {
                    SetSpriteVisible(mMarskSprite.transform.parent.gameObject,true);
                    SetSpriteWithSpriteName(mMarskSprite,"yixuanze");
                    
                }
                break;
            case State.Dead:
                {
                    SetSpriteVisible(mMarskSprite.transform.parent.gameObject,true);
                    SetSpriteWithSpriteName(mMarskSprite,"dead");
                }
                break;
        }
    }
    
    void SetSpriteVisible(GameObject go, bool visible)
    {
        if (null != go)
        {
            go.SetActive(visible);
        }
    }
    
    /// <summary>
    /// An unassigned sprite is skipped. Otherwise the sprite is resized to its native pixel size
    /// after the name changes.
    /// </summary>
    void SetSpriteWithSpriteName(UISprite sp, string spn)
    {
        if (null != sp)
        {
            sp.spriteName = spn;
            sp.MakePixelPerfect();
        }
    }
}
