/*
 * Role detail panel that SpecialEnter opens by activating it directly and showing the root view,
 * and that its own buttons close: closing hides it and lets the user guide re-check the main city,
 * while the settings button hides it and shows the system settings panel in its place.
 */
using UnityEngine;

public class UIC_29_RoleDetail : UIC
{
	public UIC UIC_Maincity;
	public UIC_25_SystemControl UIC_Setting;
	public RoleDetailRootViewController mRoot;
	
	public override void Enter()
	{
		base.Enter();
	}

	public override void Exit()
	{
		base.Exit();
	}

	protected override void OnEnter()
	{
		base.OnEnter();
	}

	protected override void OnExit()
	{
		base.OnExit();
	}

    public void SpecialEnter()
    {
        gameObject.SetActive(true);
        mRoot.ShowCurrentView();
        // The guide hook runs only when the guide exists, has a main city, and still needs the
        // first-naming step.
        if (UserGuide.Instance != null
            && UserGuide.Instance.NeedShowOut(UserGuide.STEP.S08_FirstUserNamed)
            && UserGuide.Instance.MAINCITY != null)
        {
            UserGuide.Instance.MAINCITY.CheckAndShowWhileEnterRoleInfoUI();
        }
    }

	public override void NotifyOnClick(GameObject sender)
	{
		base.NotifyOnClick(sender);
		if (sender.name.Equals("CloseXBtn"))
		{
            gameObject.SetActive(false);
            if (UserGuide.Instance != null
                && UserGuide.Instance.MAINCITY != null
                && UserGuide.Instance.NeedShowOut(UserGuide.STEP.SSS_GuideEnd))
            {
                UserGuide.Instance.MAINCITY.CheckAndShowIfNeedInMainCity();
            }
		}
		if(sender.name.Equals("SystemSetting"))
		{
		    UIC_Setting.gameObject.SetActive(true);
		    gameObject.SetActive(false);
		}
	}
}
