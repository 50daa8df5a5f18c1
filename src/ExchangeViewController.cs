/*
 * Screen where the player types a code and submits it through an ActivateModule. Start creates and
 * wires the module, and the OK button sends the input. The result comes back through
 * ActivateCallBack, which shows a localized message on result 1 or an error for any other code.
 */
using UnityEngine;

public class ExchangeViewController : UIController
{
    private ActivateModule mActivateModule;
    public UIInput mInput;

    // Use this for initialization
    void Start()
    {
        mActivateModule = new ActivateModule();
        InitUI();
        LoadAllModules();
    }

    private void InitUI()
    {
        InitEvent();
    }

    private void LoadAllModules()
    {
        Debug.LogError("初始化兑换码监听");
        mActivateModule.InitWithController(this);
    }

    private void UnloadModules()
    {
        mActivateModule.End();
    }

    protected override void ClickEvent(GameObject sender)
    {
        Debug.Log(sender.name);

        if (sender.name.Equals("ButtonOK"))
        {
            RequireSendActivateNo();
        }
        else if (sender.name.Equals("Collider"))
        {
        }
    }


    /// <summary>
    /// Empty input or a single character is ignored with no prompt; two or more characters are sent
    /// as typed.
    /// </summary>
    private void RequireSendActivateNo()
    {
        Debug.LogError("发送兑换码...");
        if (mInput.text.Length > 1)
        {
            Debug.LogError("发送兑换码1...");
            mActivateModule.RequreActivate(mInput.text);
        }
    }


    public void ActivateLockPanel()
    {
        PromptManager.Instance.ShowConnectToServer();
    }

    public void ActivateUnLockPanel()
    {
        PromptManager.Instance.HideConnectToServer();
    }

    /// <summary>
    /// ActivateUnLockPanel has already hidden the connecting prompt before this runs.
    /// </summary>
    public void ActivateCallBack(ActivateResp resp)
    {
        if (resp.getResult() == 1)
        {
            PromptManager.Instance.ShowText(LocalizationManager.Instance.GetLocText("4-60-4"), false, null);
        }
        else
        {
            PromptManager.Instance.Error(resp.getResult());
        }
    }

    /// <summary>
    /// Unloading here unsubscribes the module, so responses no longer reach a view whose references
    /// are cleared.
    /// </summary>
    public override void ClearUIReferences()
    {
        base.ClearUIReferences();
        UnloadModules();
    }
}
