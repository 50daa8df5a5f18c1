/*
 * Shows one dropped piece of equipment: the number is looked up in the equipment XML data, and the
 * record drives the quality frame, the icon and the count label. If the lookup fails, the widget
 * is left untouched.
 */
using UnityEngine;

public class FRDropEquipmentShow : FRDropItemShow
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

        // The quality is 1-based. For example, quality 3 uses element 2 of the equipment frame
        // array. Values outside 1 to the array length skip the frame update.
        if (null != mFrameSprite && equipItemData.quality > 0 && equipItemData.quality <= TaijiTools.EquipmentFrameColorSpriteNames.Length)
        {
            mFrameSprite.spriteName = (TaijiTools.EquipmentFrameColorSpriteNames[equipItemData.quality - 1]);
            mFrameSprite.MakePixelPerfect();
        }

        if (null != mIconSprite)
        {
            mIconSprite.spriteName = equipItemData.icon;
            mIconSprite.MakePixelPerfect();
        }

        if (null != mNumLabel)
        {
            mNumLabel.text = num.ToString();
        }
    }
}
