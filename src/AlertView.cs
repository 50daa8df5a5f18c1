/*
 * Shows a prompt with a title, body text and up to two buttons, runs the chosen button's callback,
 * then destroys its own GameObject. A caller instantiates the prefab and calls InitWithData to
 * fill the labels, show the requested buttons, place the button grid and optionally schedule a
 * timed close. Button clicks arrive through ClickEvent and are matched by sender name. A click
 * reaching this object itself goes through OnClick and counts as cancel.
 */
using UnityEngine;

public delegate void OnClickOkDelegate();

public delegate void OnClickCancelDelegate();

public class AlertView : UIController
{
    public GameObject mTitleObj;
    public GameObject mContentObj;
    public GameObject mButtonObj;
    
    public UILabel mTitleLabel;
    public UILabel mContentLabel;

    public GameObject mOkButton;
    public GameObject mCancelButton;

    public UIGrid mButtonGrid;
	// 确定
	private OnClickOkDelegate mOkDelegate;
	// 取消
	private OnClickCancelDelegate mCancelDelegate;

    /// <summary>
    /// Only x differs: one button uses x 0 and two buttons use x -84, with the same y and z.
    /// </summary>
    private Vector3 mGridOnePos = new Vector3(0, -133.6f,-1);
    private Vector3 mGridTwoPos = new Vector3(-84, -133.6f,-1);

    void Start()
    {
        InitUI();
    }

    void InitUI() {
        InitEvent();
    }

    public void InitWithData(string title, string content, bool hasOkButton, OnClickOkDelegate okDelegate, bool hasCancelButton, OnClickCancelDelegate cancelDelegate,float disAppearTime)
    {

        // Both buttons start hidden and are switched on only by their flags. With both flags false
        // no button shows and the grid keeps its prefab position.
        mOkButton.SetActive(false);
        mCancelButton.SetActive(false);
        mTitleLabel.text = title;
        mContentLabel.text = content;
        mOkDelegate=null;
        mCancelDelegate=null;
        int buttonCount = 0;
        if (hasOkButton)
        {
            buttonCount++;
            mOkButton.SetActive(true);
        }
        if (hasCancelButton)
        {
            buttonCount++;
            mCancelButton.SetActive(true);
        }

        if (buttonCount == 1)
        {
            mButtonObj.transform.localPosition = mGridOnePos;
            mButtonGrid.repositionNow = true;
        }
        else if (buttonCount == 2)
        {
            mButtonObj.transform.localPosition = mGridTwoPos;
            mButtonGrid.repositionNow = true;
        }
        mOkDelegate = okDelegate;
        mCancelDelegate = cancelDelegate;


        // A zero or negative time, such as the manager's default of -1, means no timed close.
        // Otherwise DestroyView runs after that many seconds without calling either delegate.
        if (disAppearTime > 0)
        {
            Invoke("DestroyView", disAppearTime);
        }
    }

    protected override void ClickEvent(GameObject sender)
    { 
        // Matching uses exact GameObject names, so the button objects must be named "ButtonOk" and
        // "ButtonCancel". The callback runs before the view is destroyed.
        if (sender.name.Equals("ButtonOk")) {
			if(mOkDelegate!=null)
			{
				mOkDelegate();
			}
            DestroyView();
        }

        if (sender.name.Equals("ButtonCancel"))
        {
            HandleCancel();
        }
    }

    private void DestroyView()
    {
        // Both callbacks are dropped before Destroy, so nothing keeps a reference to caller code
        // once the view is gone.
        mOkDelegate = null;
        mCancelDelegate = null;
        Destroy(this.gameObject);
    }


    private void HandleCancel()
    {
        if (mCancelDelegate != null)
        {
            mCancelDelegate();
        }
        DestroyView();
    }

    /// <summary>
    /// Treats a click delivered to this object itself as a cancel: the cancel callback runs, then
    /// the view closes.
    /// </summary>
    private void OnClick()
    {
        HandleCancel();
    }
}
