/*
 * Shows the player's friend list, edits the signature, deletes friends in an edit mode and answers
 * energy-gift exchanges. Requests go out through FriendManager, and answers come back through
 * FriendDataService delegates that Init subscribes to. FriendListArrived copies
 * FriendDataService.mFriendList into a local list, and UpdateFriendListUI turns it into FriendItem
 * clones that are cached by role id. Two gates throttle list requests: mIsBlocking holds from a
 * request until its answer, and mInInterval holds for mRequestInterval seconds under a full-screen
 * blocker.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class FriendViewController : UIController
{
    public UIGrid mTitleGrid;

    public GameObject mRoot;

    /// <summary>
    /// Block sets this before each list request, and only UnBlock in FriendListArrived clears it;
    /// while it is set, RequireCurrentPage does nothing.
    /// </summary>
    public bool mIsBlocking = false;  // 界面通讯阻塞中

    public GameObject mBlockingObj;
    public UIScrollBar mScrollerBar;
    /// <summary>
    /// Row cache keyed by role id. Rows are created once per id and then refreshed in place, and
    /// only RequireDeleteFriend removes entries.
    /// </summary>
    Dictionary<long, FriendItem> mReceivedFriendDic;

    List<RoleForFriendInfoRe> mCurrenFriendList; // 本次收到的好友列表

    SingleMailItem mCurrentReadMail;  // 当前阅读内容的邮件

    public FriendRootViewController mFriendRoot;

    bool mHasInited;

    public bool mInInterval = false; // 如果处于冷却间隔时间中，则为true
    int mFriendPerPage = 100;// 每次请求100个
    float mRequestInterval = 1f;// 每次请求间隔1s
    public GameObject mHugeBlock;


    // 处于编辑状态中---------
    bool mInEditMode = false;
    public int mCurrentPage = 0;

    public PreviousPageOperate mFriendOperate = PreviousPageOperate.nothing;

    public UIDraggablePanel mDraggablePanel;

    public float mChangeValue = -1f;
    public SpringPanel mSpringPanel;
    public GameObject mButtonDel;
    Vector3 mDragOrgPos;

    public UIInput mSignInput;
    public GameObject mEnterBtn;
    bool mIsReadingContent = false;
    public float mDragPanelOrgY;
    public UILabel mFriendNumLabel;
    int mCurrentRoleId = 0;//send power接口时 保存roleId

    public GameObject mFriendPrefab;


    // Use this for initialization
    void Start()
    {
        InitUI();
        mEnterBtn.SetActive(false);
    }

    /// <summary>
    /// Creates the collections and adds the response handlers with +=; ViewWillAppear calls this
    /// only while mHasInited is false, so that path adds the handlers once.
    /// </summary>
    public override void Init()
    {

        base.Init();

        mHugeBlock.SetActive(false);

        mReceivedFriendDic = new Dictionary<long, FriendItem>();

        mCurrenFriendList = new List<RoleForFriendInfoRe>();

        mFriendOperate = PreviousPageOperate.nothing;

        FriendDataService.Instance.mQueryFrinedListDelegate += FriendListArrived;

        FriendDataService.Instance.mFriendSendPowerDelegate += SendFriendPowerCallBack;

        FriendDataService.Instance.mChangeSignDelegate += ChangeSignResult;

        mHasInited = true;
    }

    void InitUI()
    {

        mTitleGrid.sorted = true;
        mTitleGrid.hideInactive = false;

        // 添加点击响应函数
        InitEvent();
    }

    public override void ViewWillAppear()
    {

        if (mHasInited == false)
        {
            Init();
        }//end	if

        mIsReadingContent = false;

        RequireCurrentPage();

    }//end	ViewWillAppear




    // 显示签名确认按钮
    void ShowEnterBtn()
    {

        mEnterBtn.SetActive(true);
    }

    void ShowBlockObj()
    {

        mBlockingObj.SetActive(true);
    }//end	ShowBlockObj


    void HideBlockingObj()
    {
        mBlockingObj.SetActive(false);
    }//end	HideBlockingObj()


    void Block()
    {

        mIsBlocking = true;

        ShowBlockObj();
    }//end Block


    void UnBlock()
    {

        mIsBlocking = false;

        HideBlockingObj();
    }//end UnBlock();


    /// <summary>
    /// Springs the draggable panel back to mDragOrgPos with strength 20. If it is still more than
    /// 0.1 world units away vertically after 0.8 s, the drag amount is set to 0, 0 directly.
    /// </summary>
    IEnumerator SpringBack()
    {

        if (mDraggablePanel.gameObject.GetComponent<SpringPanel>() != null)
        {
            mDraggablePanel.gameObject.GetComponent<SpringPanel>().enabled = false;
        }//end	if

        SpringPanel.Begin(mDraggablePanel.gameObject, mDragOrgPos, 20f);


        yield return new WaitForSeconds(0.8f);


        if (Mathf.Abs(mDraggablePanel.transform.position.y - mDragOrgPos.y) > 0.1f)
        {
            mDraggablePanel.SetDragAmount(0.0f, 0.0f, false);
        }


    }//end SpringBack



    // 请求好友列表
    void RequireCurrentPage()
    {
        if (mIsBlocking == true)
        {
            Debug.Log("通讯阻塞中");
            return;
        }

        if (mInInterval == true)
        {
            return;
        }

        // The cooldown and block start before sending, so a second call in the same frame is
        // rejected. The request always asks for the first mFriendPerPage friends from offset 0,
        // whatever mCurrentPage holds.
        BeginInterval();
        Block();
        FriendManager.Instance.RequireFriendList(0, mFriendPerPage);

    }//end	RequireCurrentPage




    void BeginInterval()
    {

        mInInterval = true;

        mHugeBlock.SetActive(true); // 挡住所有事件

        // Invoke looks up ResetInInterval by name, so renaming that method would leave mInInterval
        // true and mHugeBlock covering the screen.
        Invoke("ResetInInterval", mRequestInterval);
    }//end	BeginInterval

    void ResetInInterval()
    {
        mInInterval = false;

        mHugeBlock.SetActive(false);
    }//end	void ResetInInterval()

    void ChangeSign()
    {
        string input = mSignInput.text;

        if (input.Length <= 0)
        {
            return;
        }

        FriendManager.Instance.RequireChangeSign(mSignInput.text);
    }

    //好友列表收到
    void FriendListArrived(QueryFriendInfoResp resp)
    {

        // Unity's overloaded null check is true once this component is destroyed, so answers that
        // arrive after teardown are ignored.
        if (this != null)
        {

            mCurrenFriendList.Clear();
            // The block is released before the empty-list return, so an empty answer still lets
            // RequireCurrentPage send again.
            UnBlock();
            Debug.Log("sign is:" + resp.getSign());
            mSignInput.text = resp.getSign();

            SetFriendNum(resp.getFriendCount(), resp.getFriendMax());

            if (FriendDataService.Instance.mFriendList.Count == 0)
            {
                Debug.Log("receive count is 0 ,return");
                return;
            }


            // Rows for role ids missing from this answer are neither hidden nor removed, because
            // UpdateFriendListUI only adds or refreshes rows.
            for (int i = 0; i < FriendDataService.Instance.mFriendList.Count; i++)
            {
                mCurrenFriendList.Add(FriendDataService.Instance.mFriendList[i]);
            }


            UpdateFriendListUI();



        }// end this	!= null

    }//end	FriendListArrived


    void SetFriendNum(int friendNum, int totalNum)
    {

        mFriendNumLabel.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-08-3")
            + friendNum + "/" + totalNum;
    }


    void ChangeSignResult(string sign)
    {

        if (this != null)
        {
            mSignInput.text = sign;
        }
    }


    /// <summary>
    /// Ceiling division of the total friend count by the page size. With 100 per page, 250 friends
    /// give 2 full pages plus a remainder of 50, so 3; 200 give exactly 2; 0 gives 0.
    /// </summary>
    public int GetMaxPage()
    {
        int maxPage = 0;

        maxPage = FriendDataService.Instance.mTotalFriendCount / mFriendPerPage;

        float rest = FriendDataService.Instance.mTotalFriendCount % mFriendPerPage;

        if (rest != 0)
        {
            maxPage++;
        }//end	if

        return maxPage;

    }//end	GetMaxPage()


    /// <summary>
    /// 隐藏好友项模板
    /// </summary>
    void HideAllFriendItems()
    {
        mFriendPrefab.SetActive (false);
    }//



    // 显示具体的好友列表项
    void UpdateFriendListUI()
    {

        if (mCurrenFriendList.Count == 0 && FriendDataService.Instance.mTotalFriendCount == 0)
        {
            return;
        }//end	if

        int currentX = 0;


        foreach (RoleForFriendInfoRe itInfo in mCurrenFriendList)
        {
            if (mReceivedFriendDic.ContainsKey(itInfo.getRoleId()) == false)
            {
                // A new role id gets a clone of mFriendPrefab. The clone is filled before it is
                // parented and is then cached, so the next answer refreshes it instead of cloning
                // again.
                GameObject go = (GameObject)Instantiate(mFriendPrefab);
                go.name = itInfo.getRoleId().ToString();

                go.GetComponent<FriendItem>().UpdateUIFromData(itInfo, this);

                go.transform.parent = mRoot.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localPosition = Vector3.one;
                go.transform.localScale = Vector3.one;
                go.SetActive(true);

                mReceivedFriendDic.Add(itInfo.getRoleId(), go.GetComponent<FriendItem>());
            }
            else
            {
                // 刷新
                mReceivedFriendDic[itInfo.getRoleId()].UpdateUIFromData(itInfo, this);
                mReceivedFriendDic[itInfo.getRoleId()].gameObject.SetActive(true);
            }//end else



            currentX++;

        }// end	foreach

        mTitleGrid.repositionNow = true;



    }//end	UpdateFriendListUI



    //  对点击的响应========================================================================

    protected override void ClickEvent(GameObject sender)
    {
        // Buttons are matched by GameObject name, so these strings must equal the object names in
        // the scene.
        if (sender.name.Equals("ButtonEdit"))
        {
            RequireEditFriend();
        }
        else if (sender.name.Equals("ButtonDel"))
        {

            ShowAlertToDelFriend();
        }
        else if (sender.name.Equals("EnterButton"))
        {

            ChangeSign();

            mEnterBtn.SetActive(false);

        }
        else if (sender.name.Equals("SpecialSign"))
        {
            //确认是否要修改签名 显示ok
            ShowEnterBtn();
        }

    }//end	ClickEvent


    // 点击车轮按钮进入编辑状态--------------
    void RequireEditFriend()
    {
        // Works as a toggle: the first press puts every cached row into edit mode and shows the
        // delete button, and the next press ends edit mode.
        if (mInEditMode == false)
        {
            foreach (KeyValuePair<long, FriendItem> kProperty in mReceivedFriendDic)
            {
                kProperty.Value.RequireEdit();
            }

            mInEditMode = true;
            mButtonDel.SetActive(true);
        }
        else
        {
            EndEditFriend();
        }//end	else

    }//end	RequireEditFriend

    // 退出编辑状态
    void EndEditFriend()
    {
        // Only deactivates each row's delete mark; its isChecked state is left as it was.
        foreach (KeyValuePair<long, FriendItem> kProperty in mReceivedFriendDic)
        {
            kProperty.Value.mDelMark.gameObject.SetActive(false);
        }
        mInEditMode = false;
        mButtonDel.SetActive(false);
    }//end	EndEditFriend

    void ShowAlertToDelFriend()
    {
        // The confirmation appears only if at least one mark is checked; otherwise nothing happens
        // and edit mode stays on.
        bool canCommit = false;
        // 是否有被勾选的好友
        foreach (KeyValuePair<long, FriendItem> kProperty in mReceivedFriendDic)
        {
            if (kProperty.Value.mDelMark.isChecked == true)
            {
                canCommit = true;
                break;
            }//end	if
        }//end	foreach

        if (canCommit == true)
        {

            string alertMessage = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-08-10");

            string title = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-26-1");

            AlertViewManager.Instance.ShowAlertView(title, alertMessage, true, new OnClickOkDelegate(AlertDelFriend), true, new OnClickCancelDelegate(AlertCancel));
        }//end	if


    }//end	ShowAlertToDelFriend

    void AlertDelFriend()
    {
        Debug.Log("AlertDelFriend");
        RequireDeleteFriend();

    }//end	AlertDelFriend();

    void AlertCancel()
    {

        EndEditFriend();
    }//end	AlertCancel


    // 请求删除某位好友---------------
    void RequireDeleteFriend()
    {
        string deleteRoleIds = string.Empty;

        // Keys are collected first and removed after the loop, because removing from a Dictionary
        // while enumerating it throws InvalidOperationException.
        List<long> erasedId = new List<long>();



        foreach (KeyValuePair<long, FriendItem> kProperty in mReceivedFriendDic)
        {
            if (kProperty.Value.mDelMark.isChecked)
            {


                kProperty.Value.DeleteItem();
                // Builds a comma-separated id list. Checked ids 12 and 34 give "12,34,", which
                // TrimEnd below turns into "12,34"; the order follows the dictionary's
                // enumeration.
                deleteRoleIds += kProperty.Key.ToString() + ",";
                erasedId.Add(kProperty.Key);
            }
        }

        foreach (long eraseId in erasedId)
        {
            mReceivedFriendDic.Remove(eraseId);
        }



        deleteRoleIds = deleteRoleIds.TrimEnd(',');
        // No request is sent when nothing was checked, but the grid still repositions and edit
        // mode still ends.
        if (deleteRoleIds.Length > 0)
        {
            FriendManager.Instance.RequireDelFriends(deleteRoleIds);
        }//end	if

        mTitleGrid.repositionNow = true;

        EndEditFriend();



    }//end	RequireDeleteFriend


    // 获取体力并赠送体力的请求响应--------------------
    public void RequireSendStrength(int roleId, byte manageType)
    {
        // Stores the role id so that SendBackPower can answer the same friend after the server
        // reply.
        mCurrentRoleId = roleId;
        FriendManager.Instance.RequireSendStrength(roleId, manageType);

    }





    // 返回接口-------------------------

    // 获取与赠送体力的返回
    void SendFriendPowerCallBack(FriendPowerResp resp)
    {

        if (this != null)
        {

            string title = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-26-1");
            int type = (int)resp.getManageType();
            int force = resp.getForce();// type == 2时有效，表示赠送的体力



            // Type 1 shows an alert whose OK refreshes the list. Type 2 formats the received
            // energy into the localized text; OK sends energy back to mCurrentRoleId with type 1,
            // and Cancel only refreshes. Any other type shows nothing.
            if (type == 1)
            {

                //ManageType:1	赠送成功 2赠送返回
                string alertMessage = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-08-8");


                AlertViewManager.Instance.ShowAlertView(title, alertMessage, true, new OnClickOkDelegate(RefreshAfterSendPower), false, null, 3f);

            }

            else if (type == 2)
            {
                string preStr = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText("04-08-7");

                string message = string.Format(preStr, force);




                AlertViewManager.Instance.ShowAlertView(title, message, true, new OnClickOkDelegate(SendBackPower), true, new OnClickCancelDelegate(CancelSendBackPower));

            }//end	else if




        }//end	if this != null	
    }//end	SendFriendPowerCallBack

    void SendBackPower()
    {
        RequireSendStrength(mCurrentRoleId, 1);
    }



    void CancelSendBackPower()
    {

        RefreshAfterSendPower();
    }




    /// <summary>
    /// This goes through RequireCurrentPage, so the refresh is dropped while a request is
    /// outstanding or the cooldown is running.
    /// </summary>
    void RefreshAfterSendPower()
    {
        // 刷新上面显示的好友数还有体力数
        RequireCurrentPage();
    }


    public override void ClearUIReferences()
    {
        mTitleGrid = null;
        mRoot = null;
        mBlockingObj = null;
        mScrollerBar = null;
        mReceivedFriendDic.Clear();
        mReceivedFriendDic = null;
        mCurrentReadMail = null;
        mFriendRoot = null;
        mDraggablePanel = null;
        mSpringPanel = null;
        mButtonDel = null;
        mSignInput = null;
        mEnterBtn = null;
        mFriendNumLabel = null;
    }

}//end	class
