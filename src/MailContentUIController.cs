/*
 * Shows one mail's sender, title, body and attachments, and lets the player reply, claim the
 * attachments or close the view. Mail content comes in through
 * MailDataService.mMailContentArrived. MailContentArrived fills the labels, parses the attachment
 * string into mMailAttachmentList with FillMailAttachMentData, builds one icon per entry with
 * DoMailAttachMentUI and resizes the text area. Claiming sends a request through MailManager, and
 * GetMailAttachmentSuccess later reads the same list to build its prompt text. Init must run
 * before any mail arrives, because it creates that list and subscribes the handlers;
 * MailRootViewController.Awake calls it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MailContentUIController : UIController
{
    public UILabel mSenderLabel;
    public UILabel mTitleLabel;
    public UILabel mContentLabel;
    /// <summary>
    /// Owning root view; used to go back to the title list and to hand the current mail over for a
    /// reply.
    /// </summary>
    public MailRootViewController mRoot;
    /// <summary>
    /// Last mail received by MailContentArrived; reply and claim both act on it, and GetAttachment
    /// reads its id without a null check, so a mail must have arrived first.
    /// </summary>
    private ReadMailResp mMailResp;
    public GameObject mReplyObj;
    public GameObject mDrawObj;
    public GameObject mAlready;
    public GameObject mFuJian;
    public GameObject mXian;
    public BoxCollider mCol;
    public Transform mKuang;
    public UIPanel mPanel;

    /// <summary>
    /// Parent of the attachment icons: ClearAttachments destroys its children, and
    /// DoMailAttachMentUI adds new ones and then asks it to reposition.
    /// </summary>
    public UIGrid mAttachmentGrid;
    public GameObject mIconPrefab;
    /// <summary>
    /// Attachments of the last mail whose attachment string was non-empty; created in Init,
    /// refilled by FillMailAttachMentData and read again when a claim succeeds.
    /// </summary>
    public List<MailAttachMent> mMailAttachmentList;
    /// <summary>
    /// Templates cloned per attachment; DoMailAttachMentUI picks one by the attachment's type code.
    /// </summary>
    public GameObject mCoinIcon;
    public GameObject mGoldIcon;
    public GameObject mHeroIcon;
    public GameObject mEquipIcon;
    public GameObject mEquipPatchIcon;
    public GameObject mPatchIcon;
    public GameObject mPropIcon;
    public GameObject mLongIcon;
    public GameObject mHuiZhangIcon;
    public GameObject mTili;
    public GameObject mExp;
    public UILabel mNumLabel;
    /// <summary>
    /// Set when a mail with a non-empty attachment string arrives and cleared once a claim
    /// succeeds; while it is set, ActiveDelMail sends no delete request.
    /// </summary>
    private bool mHasAttachmentCanNotDel;
    public UIAtlas HeroAtlas;
    public UIAtlas HeroPatchAtlas;
    public UIAtlas EquipAtlas;
    public UIAtlas EquipPatchAtlas;
    public UIAtlas PropAtlas;

    // Use this for initialization
    void Start()
    {
        mIconPrefab.SetActive(false);
        InitUI();
        // Subscribed here rather than in Init; it is the only one of the three service handlers
        // that ClearUIReferences removes.
        MailDataService.Instance.mDelMailSuccess += ActiveDelMailCallBack;
    }

    /// <summary>
    /// Called from MailRootViewController.Awake, so it runs before this component's Start; it
    /// subscribes the content and claim handlers and creates the list that MailContentArrived
    /// needs.
    /// </summary>
    public override void Init()
    {
        MailDataService.Instance.mMailContentArrived += MailContentArrived;
        MailDataService.Instance.mGetMailAttachmentSuccess += GetMailAttachmentSuccess;
        mMailAttachmentList = new List<MailAttachMent>();
        mReplyObj.SetActive(false);
    }

    public void InitUI()
    {
        InitEvent();
    }

    /// <summary>
    /// Buttons are told apart by GameObject name, so renaming one in the scene disconnects it from
    /// its action without any error.
    /// </summary>
    protected override void ClickEvent(GameObject sender)
    {
        if (sender.name.Equals("ButtonReply"))
        {
            DoReplay();
            return;
        }
        if (sender.name.Equals("ButtonDraw"))
        {
            GetAttachment();
            return;
        }
        if (sender.name.Equals("CloseXBtn1"))
        {
            // Icons are destroyed before switching away so the title list is left without them;
            // MailContentArrived clears the grid again for the next mail.
            ClearAttachments();
            mRoot.SwitchMailView(MailViewType.MailTitle);
        }
    }

    private void GetAttachment()
    {
        // Only sends the request; the view changes later in GetMailAttachmentSuccess, when the
        // service raises mGetMailAttachmentSuccess.
        MailManager.Instance.RequireGetMailAttachment(mMailResp.getMailId());
    }

    private void ActiveDelMail()
    {
        if (mMailResp != null)
        {
            if (!mHasAttachmentCanNotDel)
            {
                PromptManager.Instance.ShowConnectToServer();
                MailManager.Instance.RequireDeleteMail(mMailResp.getMailId().ToString());
            }
        }
    }

    /// <summary>
    /// Runs on mDelMailSuccess and hides the connecting prompt shown before a delete request.
    /// </summary>
    private void ActiveDelMailCallBack()
    {
        // Unity's overloaded equality makes this false once the component is destroyed, so a late
        // service event does not touch destroyed UI objects.
        if (this != null)
        {
            PromptManager.Instance.HideConnectToServer();
        }
    }


    /// <summary>
    /// Runs on mGetMailAttachmentSuccess; it has the same destroyed-component guard as the delete
    /// callback.
    /// </summary>
    private void GetMailAttachmentSuccess()
    {
        if (this != null)
        {
            mDrawObj.SetActive(false);
            mAlready.SetActive(true);
            // The message is built from mMailAttachmentList as it was filled when this mail
            // arrived.
            string msg = CommonHelper.Instance.GetMailAttachmentInfo(mMailAttachmentList);
            PromptManager.Instance.ShowText(msg, false, null);
            mHasAttachmentCanNotDel = false;
        }
    }

    private void DoReplay()
    {
        if (mMailResp != null)
        {
            // The root fills the send form from this mail and switches to the send view.
            mRoot.RequireDoReply(mMailResp);
        }
    }

    private void ClearAttachments()
    {
        // Unity defers Destroy to the end of the frame, so iterating the transform while
        // destroying its children visits every child.
        foreach (Transform tran in mAttachmentGrid.transform)
        {
            Destroy(tran.gameObject);
        }
    }

    private void MailContentArrived(ReadMailResp mailResp)
    {
        // Old icons are removed first; because Destroy is deferred, they stay under the grid until
        // the frame ends.
        ClearAttachments();
        mMailResp = mailResp;
        mSenderLabel.text = mailResp.getSendRoleName();
        mTitleLabel.text = mailResp.getMailTitle();
        mContentLabel.text = mailResp.getMailContent();
        if (mMailResp.getMailType() == 2)
        {
        }
        else if (mMailResp.getMailType() == 1)
        {

        }
        // The flag and the draw button follow the raw string, not the parsed list, so a non-empty
        // string with no valid entry still shows the draw button and an empty grid.
        if (mailResp.getAttachment().Length > 0)
        {
            mHasAttachmentCanNotDel = true;
            FillMailAttachMentData(mailResp.getAttachment());
            DoMailAttachMentUI();
            mDrawObj.SetActive(true);
            mFuJian.SetActive(true);
            mXian.SetActive(true);
            mAlready.SetActive(false);

            // The shorter frame leaves room for the attachment grid. The clip range (centre x,
            // centre y, width, height) 60,80,580,290 spans y -65 to 225, and the collider spans y
            // -95 to 195.
            mKuang.localScale = new Vector3(580, 294, 1);
            mCol.center = new Vector3(0,50,0);
            mCol.size = new Vector3(600,290,0);
            mPanel.clipRange = new Vector4(60,80,580,290);
            mPanel.transform.localPosition = new Vector3(-56.8f,-30f,0);


        }
        else
        {
            mDrawObj.SetActive(false);
            mFuJian.SetActive(false);
            mXian.SetActive(false);
            mAlready.SetActive(false);

            // Without attachments the text area grows downward: clip 60,-55,580,556 spans y -333
            // to 223, so its top stays within two units of the layout used with attachments.
            mKuang.localScale = new Vector3(580, 560, 1);
            mCol.center = new Vector3(0, -85, 0);
            mCol.size = new Vector3(600, 556, 0);
            mPanel.clipRange = new Vector4(60, -55, 580, 556);
            // The panel position is the same in both layouts; only the frame scale, collider and
            // clip range differ.
            mPanel.transform.localPosition = new Vector3(-56.8f, -30f, 0);
        }

    }

    /// <summary>
    /// Removes only the mDelMailSuccess handler; the content and claim handlers added in Init stay
    /// on the service, and the root calls MailDataService.ClearAllDelegate in its OnDestroy.
    /// </summary>
    public override void ClearUIReferences()
    {
        MailDataService.Instance.mDelMailSuccess -= ActiveDelMailCallBack;
        base.ClearUIReferences();
        mSenderLabel = null;
        mTitleLabel = null;
        mContentLabel = null;
        mRoot = null;
        mReplyObj = null;
        mDrawObj = null;
        mAlready = null;
        mFuJian = null;
        mXian = null;
        mCol = null;
        mKuang = null;
        mPanel = null;

        HeroAtlas = null;
        HeroPatchAtlas = null;
        EquipAtlas = null;
        EquipPatchAtlas = null;
        PropAtlas = null;
    }

    /// <summary>
    /// Parses '#'-separated entries of the form type:no:num. Example: "11:0:500#1:1001:1" yields
    /// (11,0,500) and (1,1001,1). Entries with fewer than three parts are logged and skipped. Parts
    /// beyond the third are ignored. An entry with any non-integer part is dropped without a log.
    /// </summary>
    private void FillMailAttachMentData(string mailAttachMentStr)
    {
        // Clearing first keeps entries from the previously shown mail out of the new list.
        mMailAttachmentList.Clear();
        if (mailAttachMentStr.Length > 0)
        {
            string[] strArray = mailAttachMentStr.Split('#');
            foreach (string str in strArray)
            {
                // Skips empty pieces, such as those left by a trailing or doubled '#', and
                // single-character leftovers.
                if (str.Length <= 1)
                {
                    continue;
                }
                MailAttachMent attachment = new MailAttachMent();
                string[] strArray2 = str.Split(':');
                if (strArray2.Length < 3)
                {
                    Debug.LogError("Attachment str illegal:" + str);
                }
                else
                {
                    int type, no;
                    int num = 0;
                    bool typeOk, noOk;
                    bool numOk = false;
                    typeOk = int.TryParse(strArray2[0], out type);
                    noOk = int.TryParse(strArray2[1], out no);
                    numOk = int.TryParse(strArray2[2], out num);
                    // All three parts must parse; one bad number drops the whole entry.
                    if (typeOk && noOk && numOk)
                    {
                        attachment.mType = type;
                        attachment.mNo = no;
                        attachment.mNum = num;
                        mMailAttachmentList.Add(attachment);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds one icon under the grid for each parsed attachment. Type codes 11, 12, 13, 15, 16 and
    /// 18 use fixed PropAtlas sprite names and localized texts. Codes 1, 5, 2 and 6 look up their
    /// data by mNo in XMLManager tables. Any other code creates nothing. Each icon then gets its
    /// count label, a count background sized to the number of digits, and dragging switched on or
    /// off by the total count.
    /// </summary>
    private void DoMailAttachMentUI()
    {
        if (mMailAttachmentList.Count > 0)
        {
            foreach (MailAttachMent mailAttachment in mMailAttachmentList)
            {
                // This is the total number of attachments, not the index of this entry; it decides
                // below whether the icons can drag the panel.
                int count = mMailAttachmentList.Count;
                Debug.Log(mailAttachment.mType);
                GameObject go;
                if (mailAttachment.mType == 11)
                {
                    go = Instantiate(mCoinIcon) as GameObject;
                    UIAtlas atlas = PropAtlas;
                    string spriteBgName = "Icon_30002";
                    string spriteConditionName = "pinzhi-lan";
                    string itemName = LocalizationManager.Instance.GetLocText("4-46-2");
                    string itemHave = string.Empty;
                    string itemNeed = string.Empty;
                    string itemInfo = LocalizationManager.Instance.GetLocText("4-7-16");
                    bool showItem = false;
                    bool rightBoard = false;
                    string equipInfo = string.Empty;
                    TreasureIconTipsController mTreasureTips = go.GetComponent<AttachmentItem>().Tips;
                    // Once its own UIPanel is removed, the tips widgets are drawn by a parent
                    // panel; every branch below repeats this step before init.
                    Destroy(mTreasureTips.gameObject.GetComponent<UIPanel>());
                    // For the fixed types, showItem and rightBoard are false, and the have and
                    // need texts are empty.
                    mTreasureTips.GetComponent<TreasureIconTipsController>().init(atlas, spriteBgName, spriteConditionName, itemName, itemHave, itemNeed, itemInfo, showItem, rightBoard, equipInfo);
                }
                else if (mailAttachment.mType == 12)
                {
                    go = Instantiate(mGoldIcon) as GameObject;
                    UIAtlas atlas = PropAtlas;
                    string spriteBgName = "Icon_30005";
                    string spriteConditionName = "pinzhi-lan";
                    string itemName = LocalizationManager.Instance.GetLocText("4-46-3");
                    string itemHave = string.Empty;
                    string itemNeed = string.Empty;
                    string itemInfo = LocalizationManager.Instance.GetLocText("4-7-15");
                    bool showItem = false;
                    bool rightBoard = false;
                    string equipInfo = string.Empty;
                    TreasureIconTipsController mTreasureTips = go.GetComponent<AttachmentItem>().Tips;
                    Destroy(mTreasureTips.gameObject.GetComponent<UIPanel>());
                    mTreasureTips.GetComponent<TreasureIconTipsController>().init(atlas, spriteBgName, spriteConditionName, itemName, itemHave, itemNeed, itemInfo, showItem, rightBoard, equipInfo);
                }
                else if (mailAttachment.mType == 13)
                {
                    go = Instantiate(mTili) as GameObject;
                    UIAtlas atlas = PropAtlas;
                    string  spriteBgName = "Icon_30008";
                    string  spriteConditionName = "pinzhi-lan";
                    string itemName = LocalizationManager.Instance.GetLocText("4-57-3");
                    string itemHave = string.Empty;
                    string itemNeed = string.Empty;
                    string itemInfo = LocalizationManager.Instance.GetLocText("4-7-19");
                    bool showItem = false;
                    bool rightBoard = false;
                    string equipInfo = string.Empty;
                    TreasureIconTipsController mTreasureTips = go.GetComponent<AttachmentItem>().Tips;
                    Destroy(mTreasureTips.gameObject.GetComponent<UIPanel>());
                    mTreasureTips.GetComponent<TreasureIconTipsController>().init(atlas, spriteBgName, spriteConditionName, itemName, itemHave, itemNeed, itemInfo, showItem, rightBoard, equipInfo);
                }
                else if (mailAttachment.mType == 15)
                {
                    go = Instantiate(mExp) as GameObject;
                    UIAtlas atlas = PropAtlas;
                    string spriteBgName = "Icon_30024";
                    string spriteConditionName = "pinzhi-lan";
                    string itemName = LocalizationManager.Instance.GetLocText("4-57-4");
                    string itemHave = string.Empty;
                    string itemNeed = string.Empty;
                    string itemInfo = LocalizationManager.Instance.GetLocText("4-7-20");
                    bool showItem = false;
                    bool rightBoard = false;
                    string equipInfo = string.Empty;
                    TreasureIconTipsController mTreasureTips = go.GetComponent<AttachmentItem>().Tips;
                    Destroy(mTreasureTips.gameObject.GetComponent<UIPanel>());
                    mTreasureTips.GetComponent<TreasureIconTipsController>().init(atlas, spriteBgName, spriteConditionName, itemName, itemHave, itemNeed, itemInfo, showItem, rightBoard, equipInfo);
                }
                else if (mailAttachment.mType == 16)
                {
                    go = Instantiate(mLongIcon) as GameObject;
                    UIAtlas atlas = PropAtlas;
                    string spriteBgName = "Icon_30027";
                    string spriteConditionName = "pinzhi-lan";
                    string itemName = LocalizationManager.Instance.GetLocText("4-46-5");
                    string itemHave = string.Empty;
                    string itemNeed = string.Empty;
                    string itemInfo = LocalizationManager.Instance.GetLocText("4-7-17");
                    bool showItem = false;
                    bool rightBoard = false;
                    string equipInfo = string.Empty;
                    TreasureIconTipsController mTreasureTips = go.GetComponent<AttachmentItem>().Tips;
                    Destroy(mTreasureTips.gameObject.GetComponent<UIPanel>());
                    mTreasureTips.GetComponent<TreasureIconTipsController>().init(atlas, spriteBgName, spriteConditionName, itemName, itemHave, itemNeed, itemInfo, showItem, rightBoard, equipInfo);
                }
                else if (mailAttachment.mType == 18)
                {
                    go = Instantiate(mHuiZhangIcon) as GameObject;
                    UIAtlas atlas = PropAtlas;
                    string spriteBgName = "Icon_30030";
                    string spriteConditionName = "pinzhi-lan";
                    string itemName = LocalizationManager.Instance.GetLocText("4-46-6");
                    string itemHave = string.Empty;
                    string itemNeed = string.Empty;
                    string itemInfo = LocalizationManager.Instance.GetLocText("4-7-18");
                    bool showItem = false;
                    bool rightBoard = false;
                    string equipInfo = string.Empty;
                    TreasureIconTipsController mTreasureTips = go.GetComponent<AttachmentItem>().Tips;
                    Destroy(mTreasureTips.gameObject.GetComponent<UIPanel>());
                    mTreasureTips.GetComponent<TreasureIconTipsController>().init(atlas, spriteBgName, spriteConditionName, itemName, itemHave, itemNeed, itemInfo, showItem, rightBoard, equipInfo);
                }
                else if (mailAttachment.mType == 1)
                {
                    go = Instantiate(mHeroIcon) as GameObject;
                    AttachmentItem AttachIcon = go.GetComponent<AttachmentItem>();
                    AttachIcon.Sprite.spriteName = CommonHelper.Instance.GetHeroSmallIconFromHeroNo(mailAttachment.mNo.ToString());
                    // Dictionary indexer: a hero number missing from HeroDict throws
                    // KeyNotFoundException, and the remaining attachments get no icons.
                    int quality = XMLManager.Instance.HeroXmlVOClass.HeroDict[mailAttachment.mNo.ToString()].color;
                    AttachIcon.SpriteKuang.spriteName = ShowQuality(quality);
                    HeroItemData heroItemData = XMLManager.Instance.HeroXmlVOClass.GetHeroItemData(mailAttachment.mNo.ToString());
                    UIAtlas atlas = HeroAtlas;
                    string spriteBgName = AttachIcon.Sprite.spriteName;
                    string spriteConditionName = AttachIcon.SpriteKuang.spriteName;
                    string itemName = LocalizationManager.Instance.GetLocText(heroItemData.name);
                    // The have text is fixed to "LV.1", and the need text carries the hero's Cost
                    // value.
                    string itemHave = "LV.1";
                    string itemNeed = heroItemData.Cost.ToString();
                    string itemInfo = LocalizationManager.Instance.GetLocText(heroItemData.Desc);
                    bool showItem = true;
                    bool rightBoard = false;
                    string equipInfo = string.Empty;
                    TreasureIconTipsController mTreasureTips = go.GetComponent<AttachmentItem>().Tips;
                    Destroy(mTreasureTips.gameObject.GetComponent<UIPanel>());
                    mTreasureTips.GetComponent<TreasureIconTipsController>().init(atlas, spriteBgName, spriteConditionName, itemName, itemHave, itemNeed, itemInfo, showItem, rightBoard, equipInfo);
                    heroItemData = null;

                }
                else if (mailAttachment.mType == 5)
                {
                    // isPatch decides the template and atlas: 0 gives mEquipIcon with EquipAtlas,
                    // and any other value gives mEquipPatchIcon with EquipPatchAtlas.
                    EquipItemData equipData = XMLManager.Instance.EquipXmlClass.GetEquipItemData(mailAttachment.mNo.ToString());
                    UIAtlas atlas = EquipAtlas;
                    string spriteConditionName = string.Empty;
                    if (equipData.isPatch == 0)
                    {
                        go = Instantiate(mEquipIcon) as GameObject;
                        int quality = XMLManager.Instance.EquipXmlClass.EquipDict[mailAttachment.mNo.ToString()].quality;
                        string qualityStr = ShowQuality(quality);
                        go.GetComponent<AttachmentItem>().SpriteKuang.spriteName = qualityStr;
                        // The same frame sprite name is passed to the tips, so the icon and the
                        // tips show matching frames.
                        spriteConditionName = qualityStr;
                    }
                    else
                    {
                        atlas = EquipPatchAtlas;
                        go = Instantiate(mEquipPatchIcon) as GameObject;
                        int quality = XMLManager.Instance.EquipXmlClass.EquipDict[mailAttachment.mNo.ToString()].quality;
                        // Patch qualities 3 and 4 become 6 and 7, the two extra values ShowQuality
                        // maps; for example quality 4 becomes 7. Any other quality keeps the
                        // normal mapping.
                        if (quality == 3)
                        {
                            quality = 6;
                        }
                        else if (quality == 4)
                        {
                            quality = 7;
                        }
                        string qualityStr = ShowQuality(quality);
                        go.GetComponent<AttachmentItem>().SpriteKuang.spriteName = qualityStr;
                        spriteConditionName = qualityStr;
                    }
                    UISprite iconSprite = go.GetComponent<AttachmentItem>().Sprite;
                    iconSprite.spriteName = equipData.icon;
                    // MakePixelPerfect resizes the sprite to the native size of its newly assigned
                    // image.
                    iconSprite.MakePixelPerfect();

                    string spriteBgName = equipData.icon;
                    string itemName = LocalizationManager.Instance.GetLocText(equipData.name);
                    string itemHave = equipData.level.ToString();
                    string itemNeed = equipData.sale.ToString();
                    string itemInfo = LocalizationManager.Instance.GetLocText(equipData.desc);
                    bool showItem = true;
                    bool rightBoard = true;
                    string equipInfo = string.Empty;
                    TreasureIconTipsController mTreasureTips = go.GetComponent<AttachmentItem>().Tips;
                    Destroy(mTreasureTips.gameObject.GetComponent<UIPanel>());
                    mTreasureTips.GetComponent<TreasureIconTipsController>().init(atlas,spriteBgName, spriteConditionName, itemName, itemHave, itemNeed, itemInfo, showItem, rightBoard, equipInfo);
                    equipData = null;
                }
                else if (mailAttachment.mType == 2)
                {
                    go = Instantiate(mPatchIcon) as GameObject;
                    PatchResData heroPatchData = XMLManager.Instance.PatchResConfigXmlClass.GetHeroPatchData(mailAttachment.mNo.ToString());
                    UISprite iconSprite = go.GetComponent<AttachmentItem>().Sprite;
                    iconSprite.spriteName = heroPatchData.Icon;
                    iconSprite.MakePixelPerfect();
                    UIAtlas atlas = HeroPatchAtlas;
                    string spriteBgName = heroPatchData.Icon;
                    // Type 2 always uses this one fixed frame name and does not go through
                    // ShowQuality.
                    string spriteConditionName = "suipian-lan";
                    string itemName = LocalizationManager.Instance.GetLocText(heroPatchData.Name);
                    string itemHave = string.Empty;
                    string itemNeed = heroPatchData.Sale.ToString();
                    string itemInfo = LocalizationManager.Instance.GetLocText(heroPatchData.Des);
                    bool showItem = false;
                    bool rightBoard = true;
                    string equipInfo = string.Empty;
                    TreasureIconTipsController mTreasureTips = go.GetComponent<AttachmentItem>().Tips;
                    Destroy(mTreasureTips.gameObject.GetComponent<UIPanel>());
                    mTreasureTips.GetComponent<TreasureIconTipsController>().init(atlas, spriteBgName, spriteConditionName, itemName, itemHave, itemNeed, itemInfo, showItem, rightBoard, equipInfo);
                    heroPatchData = null;
                }
                else if (mailAttachment.mType == 6)
                {
                    go = Instantiate(mPropIcon) as GameObject;
                    PropData propData = XMLManager.Instance.PropXmlClass.GetPropData(mailAttachment.mNo.ToString());
                    // If the prop number is unknown, the clone is still added to the grid, but
                    // without frame, icon, tips or any change to those.
                    if (propData != null)
                    {
                        AttachmentItem AttachIcon = go.GetComponent<AttachmentItem>();
                        int quality = XMLManager.Instance.PropXmlClass.GetPropData(mailAttachment.mNo.ToString()).Quality;
                        AttachIcon.SpriteKuang.spriteName = ShowQuality(quality);
                        UISprite iconSprite = AttachIcon.Sprite;
                        iconSprite.spriteName = propData.Icon;
                        iconSprite.MakePixelPerfect();
                        UIAtlas atlas = PropAtlas;
                        string spriteBgName = propData.Icon;
                        string spriteConditionName = AttachIcon.SpriteKuang.spriteName;
                        string itemName = LocalizationManager.Instance.GetLocText(propData.Name);
                        string itemHave = propData.LimitLevel.ToString();
                        string itemNeed = propData.Sale.ToString();
                        string itemInfo = LocalizationManager.Instance.GetLocText(propData.Des);
                        bool showItem = true;
                        bool rightBoard = true;
                        // Sale is compared as text here, so only a value of exactly -1 turns
                        // rightBoard off.
                        if (itemNeed == "-1")
                        {
                            rightBoard = false;
                        }
                        string equipInfo = string.Empty;
                        TreasureIconTipsController mTreasureTips = go.GetComponent<AttachmentItem>().Tips;
                        Destroy(mTreasureTips.gameObject.GetComponent<UIPanel>());
                        mTreasureTips.GetComponent<TreasureIconTipsController>().init(atlas, spriteBgName, spriteConditionName, itemName, itemHave, itemNeed, itemInfo, showItem, rightBoard, equipInfo);
                        propData = null;
                    }
                }
                else
                {
                    // Unknown type codes end up here and are skipped, so nothing is added to the
                    // grid for them.
                    go = null;
                }
                if (go == null)
                {
                    continue;
                }
                // Each clone is placed at the grid's local origin with unit scale; the reposition
                // at the end then sets its final place.
                go.name = "item";
                go.transform.parent = mAttachmentGrid.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                // Without its own UIPanel, the clone is drawn and clipped by the panel above the
                // grid.
                UIPanel panel = go.GetComponent<UIPanel>();
                if (panel != null)
                {
                    Destroy(panel);
                }

                AttachmentItem item = go.GetComponent<AttachmentItem>();
                int goods = mailAttachment.mNum;
                if (goods >= 0)
                {
                    item.Num.text = goods.ToString();
                }

                // The background widens by 10 units per digit through integer division: 7 gives
                // 23, 42 gives 33, 250 gives 43 (250/100 is 2 and 250/1000 is 0), 5000 gives 53,
                // and anything from 10000 up gives 63.
                if (goods / 10 == 0)
                {
                    item.NumBg.localScale = new Vector3(23, 24, 1);
                }
                else if (goods / 100 == 0)
                {
                    item.NumBg.localScale = new Vector3(33, 24, 1);
                }
                else if (goods / 1000 == 0)
                {
                    item.NumBg.localScale = new Vector3(43, 24, 1);
                }
                else if (goods / 10000 == 0)
                {
                    item.NumBg.localScale = new Vector3(53, 24, 1);
                }
                else
                {
                    item.NumBg.localScale = new Vector3(63, 24, 1);
                }
                // With up to five attachments the icons cannot drag the panel; with six or more,
                // dragging any icon scrolls it.
                if (count <= 5)
                {
                    go.GetComponent<UIDragPanelContents>().enabled = false;
                }
                else
                {
                    go.GetComponent<UIDragPanelContents>().enabled = true;
                }
            }
        }
        // Runs even when nothing was added, so the grid lays itself out again after the old icons
        // are cleared.
        mAttachmentGrid.repositionNow = true;
    }

    /// <summary>
    /// Maps a quality number to a frame sprite name. Values 1 to 5 are the normal frames, and 6 and
    /// 7 are reached only through the patch remapping above. Any other value returns an empty
    /// string.
    /// </summary>
    public string ShowQuality(int quality)
    {
        string qualityStr = string.Empty;
        switch (quality)
        {
            case 1:
                qualityStr = "pinzhi-hui";
                break;
            case 2:
                qualityStr = "pinzhi-lv";
                break;
            case 3:
                qualityStr = "pinzhi-lan";
                break;
            case 4:
                qualityStr = "pinzhi-zi";
                break;
            case 5:
                qualityStr = "pinzhi-huang";
                break;
            case 6:
                qualityStr = "suipian-lan";
                break;
            case 7:
                qualityStr = "suipian-zi";
                break;
        }
        return qualityStr;
    }
}
