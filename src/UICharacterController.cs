using UnityEngine;

/// <summary>
/// The character choice of a first login, on the Login screen. When the server reports that the
/// account logs in for the first time it shows its panel (mPanel) while the Login screen hides the
/// account panel; "Button_ChooseCharacter" saves the choice through the Login screen's hooks
/// (SaveGender, SaveName, SaveChooseCharacter), closes the panel and goes on to the opening movie
/// (the scene "Movie").
/// </summary>
public class UICharacterController : UIController
{
    public UILoginController mLoginController;
    public GameObject mPanel;

    void Start()
    {
        mPanel.SetActive(false);
        InitEvent();
        LoginGameState.Instance.m_UserFirstLogin += new UserFirstLogin(ShowPanel);
    }

    private void ShowPanel()
    {
        mPanel.SetActive(true);
    }

    protected override void ClickEvent(GameObject sender)
    {
        if (sender.name.Equals("Button_ChooseCharacter"))
        {
            mLoginController.SaveGender();
            mLoginController.SaveName();
            mLoginController.SaveChooseCharacter();
            mPanel.SetActive(false);
            SwitchLevel.Instance.Switch("Movie");
        }
    }

    public override void ClearUIReferences()
    {
        LoginGameState.Instance.m_UserFirstLogin -= new UserFirstLogin(ShowPanel);
        mPanel = null;
        mLoginController = null;
    }
}
