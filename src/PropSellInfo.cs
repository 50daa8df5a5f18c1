/*
 * Runs a quantity-and-confirm sell dialog for the same three item kinds that PropInfo handles. An
 * Init overload sets the unit price from the item's sale value, sets the maximum to the owned
 * count and resets the quantity to 1. The slider, the hold-to-repeat plus and minus buttons and
 * the two total labels all read and write mCurrentNum. Confirming the alert calls Sale, which
 * sends one request carrying the item number, mCurrentNum and Type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PropSellInfo : MonoBehaviour
{
    #region BUTTON
    public UIImageButton UIImageButtonSale;
    public UIImageButton UIImageButtonDel;
    public UIImageButton UIImageButtonAdd;
    public UIImageButton UIImageButtonClose;
    public UISlider UISliderCount;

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
    public UILabel UILabelTotalMoney;
    public UILabel UILabelTotalNum;
    #endregion
    public AudioSource mAudioSourceAdd;
    public AudioSource mAudioSourceDel;

    private PatchResData mFd;
    private EquipItemData mEd;
    private PropData mPd;

    /// <summary>
    /// True while plus or minus is held. Change schedules its next tick only while this is set, and
    /// the press handlers check it so a second chain is not started.
    /// </summary>
    private bool mPressing;

    [HideInInspector]
    private byte Type = PROP;

    private const byte PATCH = 2;
    private const byte EQUIP = 5;
    private const byte MONSTER = 4;
    private const byte STUFF = 3;
    private const byte PROP = 6;

    /// <summary>
    /// Quantity range. Init replaces mMaxNum with the owned count; mMinNum stays 1.
    /// </summary>
    private int mMaxNum = 100;
    private int mMinNum = 1;
    private int mCurrentNum = 1;
    /// <summary>
    /// Step that each Change tick applies: +1 after an add press, -1 after a del press.
    /// </summary>
    private int mChange = 1;
    /// <summary>
    /// Seconds before each tick, so a held button moves the quantity by about five per second.
    /// </summary>
    private float mChangeTime = 0.2f;

    /// <summary>
    /// Unit price. Totals are mPrice * mCurrentNum, for example 30 * 4 = 120.
    /// </summary>
    private int mPrice = 1;

    /// <summary>
    /// Handlers are attached once here rather than in each Init, so the same dialog is reused for
    /// every item.
    /// </summary>
    private void Awake()
    {
        UIEventListener.Get(UIImageButtonClose.gameObject).onClick = OnClickClose;
        UIEventListener.Get(UIImageButtonSale.gameObject).onClick = OnClickSale;
       
        UIEventListener.Get(UIImageButtonDel.gameObject).onPress = OnPressDel;
        UIEventListener.Get(UIImageButtonAdd.gameObject).onPress = OnPressAdd;
        
        UISliderCount.onValueChange = OnDragCount;
    }

    void OnClick()
    {
        OnClickClose(null);
    }

    /// <summary>
    /// Maps the slider's 0 to 1 value to a quantity. A value of 1 gives mMaxNum exactly; otherwise
    /// the result is RoundToInt(mMaxNum * value), raised to at least 1. For example, mMaxNum 7 at
    /// 0.5 gives RoundToInt(3.5) = 4, and 0 gives 1.
    /// </summary>
    private void OnDragCount(float value)
    {
        int v = 0;
        if (value == 1)
        {
            v = mMaxNum;
        }
        else
        {
            int vv = Mathf.RoundToInt(mMaxNum * value);
            v = Mathf.Max(vv, 1);
        }
        mCurrentNum = v;
        UILabelTotalNum.text = v.ToString();
        UILabelTotalMoney.text = (v * mPrice).ToString();
    }

    private void OnClickClose(GameObject go)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// A press is ignored when the quantity is already at mMinNum, but a release always clears the
    /// pressing state. Setting mChange on each press lets a chain that is already running switch
    /// direction.
    /// </summary>
    private void OnPressDel(GameObject go, bool pressed)
    {
        if (mCurrentNum != mMinNum || !pressed)
        {
            if (pressed)
            {
                if (!mPressing)
                {
                    StartCoroutine(Change());
                }
                mPressing = true;
                mChange = -1;
            }
            else
            {
                StopCoroutine("Change");
                // After a release, the tick that is already waiting still applies its step. It
                // then sees mPressing false and schedules no further tick.
                mPressing = false;
            }
        }
    }

    private void OnPressAdd(GameObject go, bool pressed)
    {
        if (pressed)
        {
            if (!mPressing)
            {
                StartCoroutine(Change());
            }
            mPressing = true;
            mChange = 1;
        }
        else
        {
            StopCoroutine("Change");
            mPressing = false;
        }
    }

    /// <summary>
    /// Each tick waits mChangeTime and plays the add or del sound by the sign of mChange. It then
    /// steps mCurrentNum, clamps it to the range mMinNum to mMaxNum, and refreshes the labels and
    /// slider. It starts a new tick while mPressing is true. Holding add at mMaxNum 10 keeps the
    /// quantity at 10 but still plays the sound.
    /// </summary>
    private IEnumerator Change()
    {
        yield return new WaitForSeconds(mChangeTime);
        if (mChange > 0)
        {
            mAudioSourceAdd.Play();
        }
        if (mChange < 0)
        {
            mAudioSourceDel.Play();
        }
        mCurrentNum += mChange * 1;

        if (mCurrentNum < mMinNum)
        {
            mCurrentNum = mMinNum;
        }
        if (mCurrentNum > mMaxNum)
        {
            mCurrentNum = mMaxNum;
        }
        UILabelTotalNum.text = mCurrentNum.ToString();
        UILabelTotalMoney.text = (mPrice * mCurrentNum).ToString();
        // The slider position is the quantity over the maximum, for example 3 of 12 gives 0.25.
        UISliderCount.sliderValue = (float)(mCurrentNum * 1f / mMaxNum);
        if (mPressing)
        {
            StartCoroutine(Change());
        }
        else
        {
            StopCoroutine("Change");
        }
    }
        

    /// <summary>
    /// The slider starts at 0 while the quantity is 1, which matches OnDragCount mapping 0 to 1.
    /// Patch items always take frame 6.
    /// </summary>
    public void Init(PatchResData fd, int count)
    {
        mPrice = fd.Sale;
        mMaxNum = count;
        mCurrentNum = 1;
        UILabelTotalNum.text = mCurrentNum.ToString();
        UILabelTotalMoney.text = (mPrice * mCurrentNum).ToString();
        UISliderCount.sliderValue = (float)(0);
        Type = PATCH;
        mFd = fd;
        FragmentIcon.gameObject.SetActive(true);
        PropIcon.gameObject.SetActive(false);
        EquipIcon.gameObject.SetActive(false);
        EquipPatchIcon.gameObject.SetActive(false);
        MonsterIcon.gameObject.SetActive(false);
        StuffIcon.gameObject.SetActive(false);
        FragmentIcon.spriteName = fd.Icon;
        UILabelName.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(fd.Name);
        UILabelDes.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(fd.Des);
        UILabelMoney.text = mPrice.ToString();

        ShowQuality(6);

    }

    public void Init(EquipItemData ed, int count)
    {
        mPrice = ed.sale;
        mMaxNum = count;
        mCurrentNum = 1;
        UILabelTotalNum.text = mCurrentNum.ToString();
        UILabelTotalMoney.text = (mPrice * mCurrentNum).ToString();
        UISliderCount.sliderValue = (float)(0);

        Type = EQUIP;
        mEd = ed;
        PropIcon.gameObject.SetActive(false);
        FragmentIcon.gameObject.SetActive(false);

        // An isPatch of 0 selects EquipIcon; any other value selects EquipPatchIcon. This is the
        // same rule PropInfo uses.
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
        MonsterIcon.gameObject.SetActive(false);
        StuffIcon.gameObject.SetActive(false);
       
        UILabelName.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(ed.name);
        UILabelDes.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(ed.desc);
        UILabelMoney.text = mPrice.ToString();
        // Patch equipment maps quality 3 to frame 6 and quality 4 to frame 7; other qualities
        // leave the frame unchanged.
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
    /// The description template is formatted with pd.Value, as in PropInfo.
    /// </summary>
    public void Init(PropData pd, int count)
    {
        mPrice = pd.Sale;
        mMaxNum = count;
        mCurrentNum = 1;
        UILabelTotalNum.text = mCurrentNum.ToString();
        UILabelTotalMoney.text = (mPrice * mCurrentNum).ToString();
        UISliderCount.sliderValue = (float)(0);

        Type = PROP;
        mPd = pd;
        PropIcon.gameObject.SetActive(true);
        EquipIcon.gameObject.SetActive(false);
        EquipPatchIcon.gameObject.SetActive(false);
        MonsterIcon.gameObject.SetActive(false);
        StuffIcon.gameObject.SetActive(false);
        FragmentIcon.gameObject.SetActive(false);
        PropIcon.spriteName = pd.Icon;
        PropIcon.MakePixelPerfect();
        UILabelName.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(pd.Name);
        //格式符
        UILabelDes.text = string.Format(
            XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(pd.Des), pd.Value);
        UILabelMoney.text = mPrice.ToString();
        ShowQuality(pd.Quality);

    }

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
    /// Only asks for confirmation; Sale runs as the alert's callback.
    /// </summary>
    private void OnClickSale(GameObject go)
    {
        string ok = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-26-1");
        string no = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-26-4");
        AlertViewManager.Instance.ShowAlertView(ok, no, true, Sale, true, null);
    }

    /// <summary>
    /// Re-reads the sale value for the current Type and sends the request only if it is not -1.
    /// This is the same check PropInfo makes before it opens this dialog.
    /// </summary>
    private void Sale()
    {
        int sale = -1;
        int quality = 1;
        if (Type == PROP)
        {
            sale = mPd.Sale;
            quality = mPd.Quality;
        }
        else if(Type == PATCH)
        {
            sale = mFd.Sale;
            quality = 1;
        }
        else if(Type == EQUIP)
        {
            sale = mEd.sale;
            quality = mEd.quality;
        }

        if (sale != -1)
        {
            SendSale();
        }
    }

    /// <summary>
    /// Builds a request holding a one-entry list, so the list count is 1. The entry holds the
    /// stored item's number (No, or no for equipment) parsed as an int, mCurrentNum as the count
    /// and the Type code (2, 5 or 6) as the item type.
    /// </summary>
    private void SendSale()
    {
        SaleAnythingReq saleAnythingReq = new SaleAnythingReq();
        List<object> soldList = new List<object>();
        SaleAnythingRe saleAnythingRe = new SaleAnythingRe();
        if (Type == PROP)
        {
            Debug.LogError("出售道具" + mPd.No);
            saleAnythingRe.setItemNo(int.Parse(mPd.No));
        }
        else if(Type == EQUIP)
        {
            Debug.LogError("出售装备" + mEd.no);
            saleAnythingRe.setItemNo(int.Parse(mEd.no));
        }
        else if(Type == PATCH)
        {
            Debug.LogError("出售英雄碎片" + mFd.No);
            saleAnythingRe.setItemNo(int.Parse(mFd.No));
        }
        saleAnythingRe.setCount(mCurrentNum);
        saleAnythingRe.setItemType(Type);
        soldList.Add(saleAnythingRe);
        saleAnythingReq.setSaleItemListCount(soldList.Count);
        saleAnythingReq.setSaleItemList(soldList);
        NetUtils.Send(42359, saleAnythingReq, true);
        PromptManager.Instance.ShowConnectToServer();
    }


    /// <summary>
    /// Detaches the sell, minus and plus handlers set in Awake, then drops widget references.
    /// </summary>
    private void OnDestroy()
    {
        UIEventListener.Get(UIImageButtonSale.gameObject).onClick = null;
        UIEventListener.Get(UIImageButtonDel.gameObject).onPress = null;
        UIEventListener.Get(UIImageButtonAdd.gameObject).onPress = null;
        UIImageButtonSale = null;
        UISliderCount = null; 
        PropIcon = null;
        FragmentIcon = null;
        MonsterIcon = null;
        StuffIcon = null;
        EquipIcon = null;
        QualitySprite = null;
        UILabelName = null;
        UILabelDes = null;
        UILabelMoney = null;
        mAudioSourceAdd = null;
        mAudioSourceDel = null;
    }
}
