using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One hero icon of the battle screen. It shows the hero's portrait and its energy, which the
/// soldiers cleared by the player fill. A full bar sends a skill bubble out of the icon along a
/// random path over the field; tapping the bubble or the icon breaks it, which releases the
/// hero's skill, and the bubble's end empties the bar. A dead hero (ALIVE false) gains no energy.
/// </summary>
public class HeroIconController : MonoBehaviour
{
    /// <summary>Where the hero's skill effects start.</summary>
    public Transform HeroAnchor;
    public UISprite mIcon;
    public UISlider mEnergyBar;
    public SimplePool mBubblePool;

    public float mMaxEnergy = 1;

    private HeroAndSkill mData;
    private float mEnergy;
    private bool mAlive = true;
    private Bubble mBubble;

    public bool ALIVE
    {
        get { return mAlive; }
        set
        {
            mAlive = value;
            mIcon.color = value ? Color.white : new Color(0.5f, 0.5f, 0.5f);
        }
    }

    public void InitWithData(HeroAndSkill data)
    {
        mData = data;
        string heroNo = data.heroData.getHeroNo().ToString();
        Object atlas = null;
        string spriteName = string.Empty;
        FightPreloadManager.Instance.GetIconPrefabByHeroNo(heroNo, 0, ref atlas, ref spriteName);
        if (atlas != null)
        {
            mIcon.atlas = (atlas as GameObject).GetComponent<UIAtlas>();
        }
        mIcon.spriteName = spriteName;
        // The first number of MpSkill is the hero's energy capacity: "100,5" gives 100.
        mMaxEnergy = float.Parse(XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(heroNo).MpSkill.Split(',')[0], CultureInfo.InvariantCulture);
        int pos = FightDataService.Instance.GetHeroPosByNo(data.heroData.getHeroNo());
        mEnergy = 0;
        AddEnergy(FightDataService.Instance.MCurrentMp[pos]);
    }

    public float GetCurrentEnergy()
    {
        return mEnergy;
    }

    public void AddEnergy(float amount)
    {
        if (!mAlive)
        {
            return;
        }
        mEnergy = Mathf.Clamp(mEnergy + amount, 0, mMaxEnergy);
        ShowEnergy();
        if (mEnergy >= mMaxEnergy && mBubble == null && mData.skillData != null)
        {
            MakeBubble();
        }
    }

    private void ShowEnergy()
    {
        mEnergyBar.sliderValue = mEnergy / mMaxEnergy;
        FightDataService.Instance.MCurrentMp[FightDataService.Instance.GetHeroPosByNo(mData.heroData.getHeroNo())] = mEnergy;
    }

    private void MakeBubble()
    {
        mBubble = mBubblePool.Spawn() as Bubble;
        mBubble.transform.parent = BubbleSkillManger.Instance.transform;
        mBubble.transform.position = HeroAnchor.position;
        mBubble.InitData(long.Parse(mData.skillData.No), mData.heroData.getHeroId(), this);
        UIEventListener.Get(mBubble.gameObject).onClick = OnBubbleClick;
        List<Vector3> path = BubblePathManager.Instance.GenPath();
        path.Insert(0, HeroAnchor.position);
        iTween.MoveTo(mBubble.gameObject, iTween.Hash("path", path.ToArray(), "time", path.Count * 1.5f, "easeType", iTween.EaseType.linear));
    }

    void OnBubbleClick(GameObject go)
    {
        OnClick();
    }

    /// <summary>
    /// NGUI click on the icon: breaks the waiting bubble, unless the hero's skill is blocked.
    /// </summary>
    void OnClick()
    {
        if (mBubble != null && FightDataService.Instance.CanTriggerSkill(mData.heroData.getHeroId()))
        {
            mBubble.Broke();
        }
    }

    /// <summary>
    /// The bubble has broken: the skill is spent and the bar starts again from empty.
    /// </summary>
    public void BubbleDes(int skillId)
    {
        iTween.Stop(mBubble.gameObject);
        mBubble = null;
        mEnergy = 0;
        ShowEnergy();
    }

    /// <summary>
    /// Releases the waiting skill at once, even if a tap would be refused.
    /// </summary>
    public void ForceSendSkill()
    {
        if (mBubble != null)
        {
            mBubble.Broke(true);
        }
    }
}
