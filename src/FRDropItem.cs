/*
 * Picks one of three drop-display variants for an item type and number, shows only that variant,
 * and passes it the number and count. A hero patch type maps directly to its variant. An equipment
 * type is looked up in the equipment table, where an isPatch of 1 selects the patch variant.
 * mSupportDropShow is indexed by the SupportType value, so its element order must follow the enum.
 */
using UnityEngine;

public class FRDropItem : MonoBehaviour
{
    /// <summary>
    /// These values are also the indices into mSupportDropShow: Equipment 0, EquipPatch 1,
    /// HeroPatch 2.
    /// </summary>
    public enum SupportType
    {
        Equipment,
        EquipPatch,
        HeroPatch
    }

    public SupportType mCurrentType;

    public FRDropItemShow[] mSupportDropShow;

    private GameObject mTips;

    private object mObj;

    public UISprite Equip;
    public UISprite EquipPatch;
    public UISprite FrameSprite;
    public UISprite Prop;

    void Awake()
    {
        // Awake attaches the press handler only to the variant chosen by mCurrentType at that
        // moment. A later Init that switches variants does not move the handler.
        if (mSupportDropShow[(int)mCurrentType] != null)
        {
            UIEventListener.Get(mSupportDropShow[(int)mCurrentType].gameObject).onPress = OnPressTip;
        }
    }

    /// <summary>
    /// Any other type returns before visibility is touched. If the equipment lookup returns null,
    /// mCurrentType keeps its previous value, and that variant is shown and initialised.
    /// </summary>
    public void Init(int type, int no, int num)
    {
        switch (type)
        {
            case (int)XMLCommon.ItemType.HeroPatch:
                {
                    mCurrentType = SupportType.HeroPatch;
                }
                break;
            case (int)XMLCommon.ItemType.Equipment:
                {
                    EquipItemData tvEquipData = XMLManager.Instance.EquipXmlClass.GetEquipItemData(no.ToString());
                    if (tvEquipData != null)
                    {
                        if (tvEquipData.isPatch == 1)
                        {
                            mCurrentType = SupportType.EquipPatch;
                        }
                        else
                        {
                            mCurrentType = SupportType.Equipment;
                        }
                    }
                }
                break;
            default:
                return;
        }

        for (int tvIndex = 0; tvIndex < mSupportDropShow.Length; tvIndex++)
        {
            // 只激活对应的显示
            mSupportDropShow[tvIndex].SetVisible(tvIndex == (int)mCurrentType);
        }

        if (mSupportDropShow[(int)mCurrentType] != null)
        {
            mSupportDropShow[(int)mCurrentType].InitWithNo(no, num);
        }
    }

    private void OnPressTip(GameObject go, bool pressed)
    {
    }
}
