using UnityEngine;

/// <summary>
/// Persistent singleton that spawns dialogs from a template object.
/// </summary>
public class AlertViewManager : MonoBehaviour
{
    private static AlertViewManager s_instance = null;
    public static AlertViewManager Instance 
    {
        get 
        { 
            return s_instance; 
        }
    }

    /// <summary>
    /// 显示对话框 
    /// </summary>
    public GameObject mAlertObj;
    public GameObject mViewRoot;

   

	/// <summary>
	/// 初始化
	/// </summary>
    void Awake() {
        // A later copy destroys itself, so only the first survives scene loads. Instance is null
        // before the first Awake.
        if (s_instance) {
            Destroy(this.gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        s_instance = this;
        // The template stays inactive. Each dialog is a copy shown after its data is set.
        mAlertObj.SetActive(false);
    }

    /// <summary>
    /// 显示对话框
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="content">内容</param>
    /// <param name="hasOkButton">是否有OK按钮</param>
    /// <param name="okDelegate">OK按钮回调</param>
    /// <param name="hasCancelButton">是否有Cancel按钮</param>
    /// <param name="cancelDelegate">Cancel按钮回调</param>
    /// <param name="disAppearTime">消失时间</param>
    public void ShowAlertView(string title, string content, bool hasOkButton, OnClickOkDelegate okDelegate, bool hasCancelButton = false, OnClickCancelDelegate cancelDelegate = null, float disAppearTime = -1f)
    {
        GameObject item = Instantiate(mAlertObj) as GameObject;
        item.transform.parent = mViewRoot.transform;
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;

        AlertView view = item.GetComponent<AlertView>();
        // Data is set while the copy is still inactive, so its Start and event setup run
        // afterwards.
        view.InitWithData(title, content, hasOkButton, okDelegate, hasCancelButton, cancelDelegate,disAppearTime);

        item.SetActive(true);


        // The guide is notified after every dialog, but only when both the guide and its main city
        // exist.
        if (UserGuide.Instance!=null && UserGuide.Instance.MAINCITY!=null)
        {
            UserGuide.Instance.MAINCITY.CheckAndShowWhileEnterPopConfirmWindow();
        }
    }

    /// <summary>
    /// The same dialog under the other names callers use: always an OK button, a cancel button if
    /// isCancelable; OK always closes it. autoClickTime is the disAppearTime.
    /// </summary>
    public void ShowAlertView(string title, string content, bool isCancelable, OnClickOkDelegate onClickOk, bool isClickOkDisappear, OnClickCancelDelegate onClickCancel, int autoClickTime)
    {
        ShowAlertView(title, content, true, onClickOk, isCancelable, onClickCancel, (float)autoClickTime);
    }
}
