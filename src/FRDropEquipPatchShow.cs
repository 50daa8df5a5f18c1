/*
 * Shows one dropped equipment fragment: the equipment number is looked up in the equipment XML
 * data, and the result sets the quality frame, the icon and a count label. If no record is found,
 * nothing on the widget changes.
 */
using UnityEngine;

public class FRDropEquipPatchShow : FRDropItemShow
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
        EquipItemData equipItemData = XMLManager.Instance.EquipXmlClass.GetEquipItemData((no).ToString());
        if (null == equipItemData)
        {
            return;
        }

        // The frame is set only for quality values from 1 up to the length of the patch frame
        // array. Quality 1 picks element 0; a quality of 0 or above the range leaves the frame as
        // it was.
        if (null != mFrameSprite && equipItemData.quality > 0 && equipItemData.quality <= TaijiTools.EquipPatchFrameColorSpriteNames.Length)
        {
            mFrameSprite.spriteName = (TaijiTools.EquipPatchFrameColorSpriteNames[equipItemData.quality - 1]);
            mFrameSprite.MakePixelPerfect();
        }

        if (null != mIconSprite)
        {
            mIconSprite.spriteName = (equipItemData.icon);
            mIconSprite.MakePixelPerfect();
        }

        if (null != mNumLabel)
        {
            mNumLabel.text = num.ToString();
        }
    }
}
