/*
 * Base for roots that show one UIController at a time: RequireSwitchView ends the current view
 * before showing the next one and remembers it, and ShowCurrentView shows that view again or falls
 * back to ShowInitView.
 */
using UnityEngine;

public class RootViewController : MonoBehaviour
{
    private UIController mCurrentController;

    protected void RequireSwitchView(UIController next)
    {
        if (next == null)
        {
            return;
        }

        // Switching to the view that is already current ends it and shows it again;
        // ShowCurrentView relies on this.
        if (mCurrentController != null)
        {
            mCurrentController.RequireEndView();
        }

        next.RequireShowView();

        mCurrentController = next;
    }


    public void ShowCurrentView()
    {
        if (mCurrentController == null)
        {
            ShowInitView();
        }
        else
        {
            RequireSwitchView(mCurrentController);
        }
    }

    protected virtual void ShowInitView()
    {
    }
}
