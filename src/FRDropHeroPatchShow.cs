/*
 * Shows one dropped hero fragment: the number is looked up in the fragment XML data for the icon,
 * and the count is written to the label. If the lookup fails, the method returns before touching
 * any widget.
 */
using UnityEngine;

public class FRDropHeroPatchShow : FRDropItemShow
{
    public UISprite mIconSprite;
    public UISprite mFrameSprite;
    public UILabel mNumLabel;

    void OnDestroy()
    {
        mIconSprite = null;
        mFrameSprite = null;
        mNumLabel = null;
    }
    public override void InitWithNo(int no, int num)
    {
        FragmentData fragmentData = XMLManager.Instance.FragmentXmlClass.GetFragmentData((no).ToString());
        if (null == fragmentData)
        {
            return;
        }

        // Every hero fragment uses the same single frame sprite; unlike the equipment variants, no
        // quality index is involved.
        if (null != mFrameSprite)
        {
            mFrameSprite.spriteName = (TaijiTools.HeroPatchFrameColorSpriteName);
            mFrameSprite.MakePixelPerfect();
        }

        if (null != mIconSprite)
        {
            mIconSprite.spriteName = (fragmentData.Icon);
            mIconSprite.MakePixelPerfect();
        }

        if (null != mNumLabel)
        {
            mNumLabel.text = num.ToString();
        }
    }
}
