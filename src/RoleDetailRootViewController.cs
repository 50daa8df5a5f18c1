/*
 * Root view for the role detail section: it shows the main page by default and switches between
 * that page and the head icon picker through the base switching logic.
 */
using UnityEngine;

public class RoleDetailRootViewController : RootViewController
{
    public UIController mRoleDetail;
    public UIController mHeadIconPicker;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Any type other than the two handled leaves the current view unchanged.
    /// </summary>
    public void SwitchShopView(RoleDetailType roleViewType)
    {
        if (roleViewType == RoleDetailType.MainPage)
        {
            RequireSwitchView(mRoleDetail);
        }
        else if (roleViewType == RoleDetailType.HeadIconPicker)
        {
            RequireSwitchView(mHeadIconPicker);
        }
    }

    protected override void ShowInitView()
    {
        base.ShowInitView();
        SwitchShopView(RoleDetailType.MainPage);
    }

    private void Destroy()
    {

    }
}
