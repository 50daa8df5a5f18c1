/*
 * Shows a confirm/cancel panel with a message. When the panel is closed, it tells a callback which
 * button closed it and passes back the optional object that came with the message.
 */
using UnityEngine;

public class AlertPanleContorl : MonoBehaviour
{

    private EventClass ClickEvent;

    public delegate void EventClass(int type,Object arge=null);

    public UIImageButton SureBtn;
    public UIImageButton CancelBtn;
    public UILabel lab;
    private Object arge;

    private void Start() 
	{
        UIEventListener.Get(SureBtn.gameObject).onClick = onClick;
        UIEventListener.Get(CancelBtn.gameObject).onClick = onClick;
	}

    public void showInfo(string info,EventClass callBack,Object arge=null)
    {
        lab.text = info;
        ClickEvent = callBack;
        this.arge = arge;

        gameObject.SetActive(true);
    }



    /// <summary>
    /// The panel hides before the callback runs, so the callback can call showInfo again to reopen
    /// it. Codes sent to the callback: 1 for SureBtn, 0 for CancelBtn, -1 for any other sender.
    /// </summary>
    private void onClick(GameObject go)
    {
        gameObject.SetActive(false);
        int type = -1;

        if (go == SureBtn.gameObject)
        {
            type = 1;
        }
        else if (go == CancelBtn.gameObject)
        {
            type = 0;
        }

        if (ClickEvent != null)
        {
            ClickEvent(type, arge);
        }
    }





}
