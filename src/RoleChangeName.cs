/*
 * Popup for renaming the role. Init fills the cost label and input according to whether a name
 * exists yet, binds the three buttons and sets the rename callback. OK sends the typed name, and
 * ChangeRoleNameResp closes the popup on success or shows the error and stays open. After a
 * successful rename or a cancel, control may pass back to the user guide.
 */
using UnityEngine;

public class RoleChangeName : MonoBehaviour
{
    public GameObject mBtnOk;
    public GameObject mBtnCancel;
    public GameObject mBtnRandom;
    public UIInput mInputName;
    public UILabel mNeedDiamond;

    public void Init()
    {
        gameObject.SetActive(true);
        // An empty role name selects different texts for the cost label and input than a role that
        // already has a name.
        if (RoleDataService.Instance.M_RoleData.m_RoleName == string.Empty)
        {
            mNeedDiamond.text = LocalizationManager.Instance.GetLocText("4-74-1");
            mInputName.text = LocalizationManager.Instance.GetLocText("1-1-1004");
        }
        else
        {
            mNeedDiamond.text = LocalizationManager.Instance.GetLocText("3-1-70229");
            mInputName.text = RoleDataService.Instance.M_RoleData.m_RoleName;
        }
        UIEventListener.Get(mBtnOk).onClick = OnClickChangeName;
        UIEventListener.Get(mBtnCancel).onClick = OnClickCancel;
        UIEventListener.Get(mBtnRandom).onClick = OnClickRandom;
        // Assignment replaces any rename handler set earlier on the game state.
        MainCityGameState.Instance.mChangeRoleNameDelegate = new ChangeRoleNameResultDelegate(ChangeRoleNameResp);
        // While the naming guide step is still pending, the main city guide is told the rename
        // screen is open.
        if (UserGuide.Instance != null && UserGuide.Instance.NeedShowOut(UserGuide.STEP.S08_FirstUserNamed))
        {
            if (UserGuide.Instance.MAINCITY != null)
            {
                UserGuide.Instance.MAINCITY.CheckAndShowWhileEnterChangeRoleNameUI();
            }
        }
    }

    private void OnClickChangeName(GameObject go)
    {
        // An unchanged name sends no request.
        if (mInputName.text == RoleDataService.Instance.M_RoleData.m_RoleName)
        {
            return;
        }

        PromptManager.Instance.ShowConnectToServer();
        MainCityGameState.Instance.SendChangeRoleName(mInputName.text);
    }

    private void ChangeRoleNameResp(UpdateNameResp resp)
    {
        PromptManager.Instance.HideConnectToServer();
        int ret = resp.getResult();
        // Any result other than 1 shows that code's error and keeps the popup open for another
        // try.
        if (ret != 1)
        {
            PromptManager.Instance.Error(ret);
            return;
        }

        gameObject.SetActive(false);
        // A successful rename while the guide is unfinished marks the naming step done before the
        // main city guide continues on the role info screen.
        if (UserGuide.Instance != null && UserGuide.Instance.NeedShowOut(UserGuide.STEP.SSS_GuideEnd))
        {
            if (UserGuide.Instance.MAINCITY != null)
            {
                UserGuide.Instance.MarkAndUpdateStep(UserGuide.STEP.S08_FirstUserNamed);
                UserGuide.Instance.MAINCITY.CheckAndShowWhileEnterRoleInfoUI();
            }
        }
    }

    private void OnClickRandom(GameObject go)
    {
        // The integer overload of Random.Range excludes the upper bound, so the gender index is 0
        // or 1.
        int i = Random.Range(0, 2);
        string name = DataManager.Instance.GetRandomNameByGender(i);
        mInputName.text = name;
    }

    /// <summary>
    /// Cancel does not mark the naming step; it only resumes the main city guide.
    /// </summary>
    private void OnClickCancel(GameObject go)
    {
        gameObject.SetActive(false);
        if (UserGuide.Instance != null && UserGuide.Instance.NeedShowOut(UserGuide.STEP.SSS_GuideEnd))
        {
            if (UserGuide.Instance.MAINCITY != null)
            {
                UserGuide.Instance.MAINCITY.CheckAndShowWhileEnterRoleInfoUI();
            }
        }
    }

    void OnDestroy()
    {
        mBtnOk = null;
        mBtnCancel = null;
        mBtnRandom = null;
        mInputName = null;
        mNeedDiamond = null;
    }
}
