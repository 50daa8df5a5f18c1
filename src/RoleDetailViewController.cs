/*
 * Role information page. It shows name, level, experience, hero level limit and portrait from the
 * role data service, opens the rename and portrait popups from its buttons, and sets the exchange
 * entry's layout from a config flag. Init runs on every appearance but registers listeners and the
 * data update subscription only once, and ClearUIReferences removes that subscription.
 */
using UnityEngine;
using System;

public class RoleDetailViewController : UIController
{
    public UILabel mRoleNameLabel;
    public UILabel mRoleLeveLabel;
    public UILabel mRoleExpLabel;
    public UILabel mRoleHeroLimit;

    public GameObject mChangeNameBtn;
    public GameObject mChangePicBtn;
    public RoleChangeName mRoleChangeName;
    public HeadIconPickerController mRoleChangePic;
    public Transform mIconRoot;
    public UISprite mSpriteObj;

    public Transform mBg;
    public GameObject mDuiHuan;
    public GameObject mSettingBtn;

    public bool mHasInited = false;
    public override void ViewWillAppear()
    {
        base.ViewWillAppear();
        Init();
    }

    public override void Init()
    {
        // The flag stops repeated ViewWillAppear calls from adding the UpdateUI subscription
        // again.
        if (!mHasInited)
        {
            base.Init();
            InitUI();
            RoleDataService.Instance.m_UpdateRoleData += new UpdateRoleData(UpdateUI);
            UIEventListener.Get(mChangeNameBtn).onClick = this.OnClickChangeName;
            UIEventListener.Get(mChangePicBtn).onClick = this.OnClickPicName;
            UIEventListener.Get(mSettingBtn).onClick = OnClickSetting;
        }

        mHasInited = true;
    }

    private void OnClickChangeName(GameObject go)
    {
        mRoleChangeName.Init();
    }

    private void OnClickPicName(GameObject go)
    {
        mRoleChangePic.Init();
    }

    private void OnClickSetting(GameObject go)
    {

    }

    private void InitUI()
    {
        InitEvent();
        UpdateUI();
    }

    public void UpdateUI()
    {
        if (this != null)
        {
            // An empty name shows a localized default text in its place.
            if (RoleDataService.Instance.M_RoleData.m_RoleName == string.Empty)
            {
                mRoleNameLabel.text = LocalizationManager.Instance.GetLocText("1-1-1004");
            }
            else
            {
                mRoleNameLabel.text = RoleDataService.Instance.M_RoleData.m_RoleName;
            }
            mRoleLeveLabel.text = "Lv." + RoleDataService.Instance.M_RoleData.m_Level;

            mRoleHeroLimit.text = RoleDataService.Instance.M_RoleData.m_CurHeroLevelLimit.ToString();

            // From level 60 upward the experience label shows 0/Max instead of current over
            // required experience.
            if (RoleDataService.Instance.M_RoleData.m_Level >= 60)
            {
                mRoleExpLabel.text = "0/Max";
            }
            else
            {
                mRoleExpLabel.text = RoleDataService.Instance.M_RoleData.m_CurrentExp + "/" + RoleDataService.Instance.M_RoleData.m_MaxExp;
            }

            // The icon name is used as a hero resource key; an unknown key leaves the sprite
            // unchanged.
            HeroResData heroResData = XMLManager.Instance.HeroResXmlClass.GetHeroItemData(RoleDataService.Instance.M_RoleData.m_IconName);
            if (heroResData != null)
            {
                mSpriteObj.spriteName = heroResData.IPSN;
            }
            string openExchange = GameConfig.Instance.mOpenExchange;
            // "1" shows the exchange entry, moves the settings button to y -80 and stretches the
            // background to 650. "0" hides the entry, puts the button at 0 and sets the background
            // to 580. Any other value leaves the layout as it was.
            if (openExchange.Equals("1"))
            {
                mDuiHuan.SetActive(true);
                mSettingBtn.transform.localPosition = new Vector3(0, -80, -1);
                mBg.localScale = new Vector3(580, 650, 1);
            }
            else if (openExchange.Equals("0"))
            {
                mDuiHuan.SetActive(false);
                mSettingBtn.transform.localPosition = new Vector3(0, 0, -1);
                mBg.localScale = new Vector3(580, 580, 1);
            }
        }
    }

    public override void ClearUIReferences()
    {
        mRoleNameLabel = null;
        mRoleLeveLabel = null;
        mRoleExpLabel = null;
        mRoleHeroLimit = null;
        mIconRoot = null;
        mSpriteObj = null;
        base.ClearUIReferences();
        // A new delegate for the same method and target compares equal, so this removes the
        // subscription added in Init.
        RoleDataService.Instance.m_UpdateRoleData -= new UpdateRoleData(UpdateUI);
        mBg = null;
        mDuiHuan = null;
        mSettingBtn = null;
    }
}
