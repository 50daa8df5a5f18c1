/*
 * Drives the battle-result panel: role icon, name, level, gold gained, experience bar and the win
 * stars. The caller pushes values through the Show methods. The stars are set with SetStarNum and
 * can then be revealed one at a time through a chained Invoke, or all at once with
 * ShowStarNumImmediately. m_StarNum and m_ShowIndex carry the reveal state between the timed
 * calls.
 */
using UnityEngine;

public class FRUIShow : MonoBehaviour
{
    public UISprite mRoleIconSprite;
    public UILabel mRoleNameLabel;
    public UILabel mRoleLevelLabel;
    public UILabel mRoleCoinLabel;
    public UILabel mRoleExpLabel;
    public UISprite mRoleExpBgSprite;
    public UISprite mExpSliderSprite;

    //胜利的星
    public UISprite[] mStarsSprite;
    public GameObject mWinStarsRoot;

    /// <summary>
    /// m_StarNum is the number of stars to light. m_ShowIndex is the next star the timed reveal
    /// will light.
    /// </summary>
    public int m_StarNum;
    public int m_ShowIndex;
    void OnDestroy()
    {
        // A pending ShowOneStar call is cancelled, so it cannot run on a destroyed panel.
        CancelInvoke("ShowOneStar");
        mRoleIconSprite = null;
        mRoleNameLabel = null;
        mRoleLevelLabel = null;
        mRoleCoinLabel = null;
        mRoleExpLabel = null;
        mRoleExpBgSprite = null;
        mExpSliderSprite = null;
        mStarsSprite = null;
        mWinStarsRoot = null;
    }
    public void ShowRoleIcon(string spn)
    {
        if (null != mRoleIconSprite)
        {
            mRoleIconSprite.spriteName = spn;
            mRoleIconSprite.MakePixelPerfect();
        }
    }

    public void ShowRoleName(string strName)
    {
        if (null != mRoleNameLabel)
        {
            mRoleNameLabel.text = (strName);
        }
    }

    /// <summary>
    /// Only newLevel is displayed, for example "Lv.12"; oldLevel does not affect the label.
    /// </summary>
    public void ShowRoleLevel(int oldLevel, int newLevel)
    {
        if (null != mRoleLevelLabel)
        {
            mRoleLevelLabel.text = ("Lv." + newLevel.ToString());
        }
    }

    /// <summary>
    /// The bar width is 200 × newPercent at a fixed height of 24. For example, 0.35 gives a width
    /// of 70. An infinite percent, or a width below 0.01, is clamped to 0.01 so the sprite keeps a
    /// non-zero scale.
    /// </summary>
    public void ShowRoleExp(float oldPercent, float newPercent, long plusExp)
    {
		float sliderOldSS = 0;
		if (float.IsInfinity(newPercent))
		{
			sliderOldSS = 0.01f;
		}
		else
		{
			sliderOldSS = 200 * newPercent;
		}
        if (sliderOldSS < 0.01)
        {
            sliderOldSS = 0.01f;
        }

        if (null != mExpSliderSprite)
        {
            mExpSliderSprite.transform.localScale = new Vector3(sliderOldSS, 24, 1);
        }
        
        if (null != mRoleExpLabel)
        {
            mRoleExpLabel.text = ("Exp+" + plusExp.ToString());
            if (null != mRoleExpBgSprite)
            {
                // The background is sized to the label's rendered size plus 40 horizontally and 26
                // vertically. For example, a 60×20 label gets an 100×46 background.
                int floatDX = Mathf.FloorToInt(mRoleExpLabel.relativeSize.x * mRoleExpLabel.transform.localScale.x);
                int floatDY = Mathf.FloorToInt(mRoleExpLabel.relativeSize.y * mRoleExpLabel.transform.localScale.y);
                mRoleExpBgSprite.transform.localScale = new Vector3(floatDX+40, floatDY+26, 1);
            }
        }
    }

    public void ShowRolePlusCoin(long plusCoins)
    {
        if (null != mRoleCoinLabel)
        {
            mRoleCoinLabel.text = ("Gold+" + plusCoins.ToString());
        }
    }

    /// <summary>
    /// A value of -1 hides the whole star group and leaves m_StarNum unchanged. Any other value is
    /// stored for the later reveal.
    /// </summary>
    public void SetStarNum(int num)
    {
        if (num == -1)
        {
            if (mWinStarsRoot != null)
                mWinStarsRoot.SetActive(false);
            return;
        }

        m_StarNum = num;
    }

    /// <summary>
    /// Every star is first reset to the empty sprite. The first star is lit 0.2 s later, and only
    /// when at least one star was earned.
    /// </summary>
    public void ShowStarOneByOne()
    {
        if (mStarsSprite != null)
        {
            for (int i = 0; i < mStarsSprite.Length; ++i)
            {
                if (null != mStarsSprite[i])
                {
                    mStarsSprite[i].spriteName = "xing-di";
                }
            }
        }

        m_ShowIndex = 0;
        if (m_StarNum > 0)
        {
            Invoke("ShowOneStar", 0.2f);
        }
    }

    /// <summary>
    /// Each call lights star m_ShowIndex and schedules the next call 0.2 s later. It stops once the
    /// index reaches either the star count or the array length. For example, m_StarNum 2 with three
    /// sprites lights stars 0 and 1, and the third call does nothing.
    /// </summary>
    void ShowOneStar()
    {
        if (mStarsSprite.Length > (m_ShowIndex) && (m_StarNum - m_ShowIndex) > 0)
        {
            mStarsSprite[m_ShowIndex].spriteName = "xing";
            m_ShowIndex++;
            Invoke("ShowOneStar", 0.2f);
        }
    }

    /// <summary>
    /// The timed chain is cancelled first, so it cannot later relight stars that were already
    /// shown.
    /// </summary>
    public void ShowStarNumImmediately()
    {
        if (m_StarNum > 0)
        {
            CancelInvoke("ShowOneStar");
            ShowStarNum(m_StarNum);
        }
    }

    void ShowStarNum(int num)
    {
        if (num == -1)
        {
            if (mWinStarsRoot != null)
                mWinStarsRoot.SetActive(false);
            return;
        }

        if (mWinStarsRoot != null)
            mWinStarsRoot.SetActive(true);

        // tmpNum counts down once per slot, so the first num slots get the lit sprite and the rest
        // the empty one. For example, num 2 across three slots gives lit, lit, empty.
        int tmpNum = num;

        bool show = false;
        if (mStarsSprite != null)
        {
            for (int i = 0; i < mStarsSprite.Length; ++i)
            {
                if (tmpNum > 0)
                {
                    show = true;
                }
                else
                {
                    show = false;
                }
                tmpNum--;

                if (null != mStarsSprite[i])
                {
                    if (show == true)
                    {
                        mStarsSprite[i].spriteName = ("xing");
                    }
                    else
                    {
                        mStarsSprite[i].spriteName = ("xing-di");
                    }
                }
            }
        }
    }
}
