/*
 * Drives a chapter-select screen built around a rotating 3D earth and a snapping list of chapter
 * entries. Awake reads the player's current chapter, locks or unlocks each list entry and poses
 * the earth for that chapter. It also starts an intro spin and a camera zoom that Update plays
 * frame by frame. Once the spin ends the list is recentered, and a later drag that settles on an
 * allowed chapter turns the earth to that chapter's pose. A short tap on the selected chapter's 3D
 * marker, or a click on an unlocked entry, preloads assets and switches to that chapter's
 * sub-level scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Carbon3DUI : MonoBehaviour
{
    public UG_CarbonMain mUserGuide;

    private float mMaxDistance;

    private string LayerCarbon = "Layer3D";
    public Camera CameraEarth;
    public GameObject DragRect;
    public GameObject ReturnBtn;

    /// <summary>
    /// 地球
    /// </summary>
    public GameObject Earth3D;

    //标记副本关卡
    private List<GameObject> mLevelList;

    public GameObject Level_1;
    public GameObject Level_2;
    public GameObject Level_3;
    public GameObject Level_4;
    public GameObject Level_5;
    public GameObject Level_6;
    public GameObject Level_7;
    public GameObject Level_8;
    public GameObject Level_9;
    public GameObject Level_10;
    public GameObject Level_11;
    public GameObject Level_12;
    public GameObject Dot_Red;
    public GameObject Left;
    public GameObject Right;


    private bool mStartItween = false;//是否开始转动的动画，由大到小
    private int mStartIndex = 0;//开始旋转的次数
    private bool mSizeItween = false;//是否开始回到正常大小的动画

    /// <summary>
    /// Holds one earth pose per chapter in euler angles, indexed by chapter number minus one.
    /// </summary>
    private List<Vector3> mRatations;

    public GameObject UIGrid;
    private UICOC mUICOC;

    public  UILabel mTitle;
    public DragFinishClip DFC;
    
    /// <summary>
    /// 灯光
    /// </summary>
    public GameObject mLight;

    public GameObject mWater;

    /// <summary>
    /// 开启忽悠回到当前副本的flag
    /// </summary>
    private bool mStartRecenter = false;


    /// <summary>
    /// 标记当前停留的索引
    /// </summary>
    private int mFinishIndex = 0;

    /// <summary>
    /// 鼠标按下时间间隔
    /// </summary>
    private float mPressTime = 0f;

    /// <summary>
    /// 鼠标是否按下
    /// </summary>
    private bool mIsMousedown = false;

    /// <summary>
    /// 点击的小副本索引
    /// </summary>
    private int curClickIndex = 0;

    //开始进来时地球大小
    float mStartSize = 150;
    //转动一下回到最小的地球大小
    float mEndSize = 120;


    /// <summary>
    /// 当前主城索引
    /// </summary>
    int mCarbonIndex = 1;

    void Awake()
    {
        //这里判断当前机器等级，高端机器开启灯光和水面
        if (GameConfig.Instance.DeviceLevel == 3)
        {
            mLight.SetActive(true);
            mWater.SetActive(true);
        }

        mStartItween = true;
        // With mStartMax at 45 frames, each intro step turns 360 / 45 = 8 degrees.
        mStartRate = 360f / mStartMax;
        // This chapter number indexes mRatations and mLevelList and places the red dot, so it is
        // expected to run from 1 to 12.
        mCarbonIndex = RoleDataService.Instance.RoleCarbonData.CarbonIndex;
        Debug.LogError(mCarbonIndex);

        // Blocks drag-driven earth turns in OnFinishDrag until the intro spin has finished.
        mStartRecenter = true;
        mFinishIndex = mCarbonIndex;
        //init UICOC
        mUICOC = UIGrid.GetComponent<UICOC>();
        mUICOC.onFinished += OnFinishDrag;
        // The red dot steps 40 units per chapter from -220: chapter 1 sits at -220, chapter 5 at
        // -60 and chapter 12 at 220.
        Dot_Red.transform.localPosition = new Vector3(-220 + (mCarbonIndex - 1) * 40, 0, -3);
        RoleDataService.Instance.clickCarbonIsFirst = false;
        mSelectCarbonIndex = mCarbonIndex;
        mTitle.text = XMLManager.Instance.LocalizationXmlClass.LocalizationText.GetLocText(XMLManager.Instance.CarbonXmlClass.GetCarbon(mCarbonIndex.ToString()).name);

        #region 装配副本小关卡事件
        SubLock[] SLArray =  UIGrid.GetComponentsInChildren<SubLock>();
        for (int i = 0; i < SLArray.Length; i++)
        {
            // Each entry's name must hold its chapter number after the first underscore, such as
            // X_3; a missing or non-numeric part throws.
            int carbonIndex = int.Parse(SLArray[i].gameObject.name.Split('_')[1]);
            CarbonData carbonData = XMLManager.Instance.CarbonXmlClass.GetCarbon(carbonIndex.ToString());
            if (carbonIndex == mCarbonIndex)
            {
                //判断当前副本是否开启
                if (RoleDataService.Instance.M_RoleData.m_Level >= carbonData.level)
                {
                    Debug.LogError(carbonIndex + "开启");
                    SLArray[i].gameObject.GetComponent<CarbonAnimation>().SetAni(true);
                    SLArray[i].gameObject.GetComponent<SubLock>().SetState(2);
                    UIEventListener.Get(SLArray[i].gameObject).onClick = OnClickCarbon;
                }
                else
                {
                    Debug.LogError(carbonIndex + "等级不够 未开启");
                    SLArray[i].gameObject.GetComponent<CarbonAnimation>().SetAni(false);
                    SLArray[i].gameObject.GetComponent<SubLock>().SetState(1, carbonData.level);
                }
            }
            else
            {
                SLArray[i].gameObject.GetComponent<CarbonAnimation>().SetAni(false);
                SLArray[i].gameObject.GetComponent<SubLock>().SetState(0);
            }
            



            // This chain sets the state each entry ends with. Later chapters are locked with state
            // 0. The current chapter gets state 2 and a click handler only when the role level
            // reaches the chapter's level; otherwise it shows state 1 with the needed level.
            // Earlier chapters up to 8 are clickable, while earlier chapters above 8 stay at state
            // 0.
            if (carbonIndex > mCarbonIndex)
            {
                SLArray[i].gameObject.GetComponent<CarbonAnimation>().SetAni(false);
                SLArray[i].gameObject.GetComponent<SubLock>().SetState(0);
            }
            else if (carbonIndex == mCarbonIndex)
            {
                //判断当前副本是否开启
                if (RoleDataService.Instance.M_RoleData.m_Level >= carbonData.level)
                {
                    Debug.LogError(carbonIndex + "开启");
                    SLArray[i].gameObject.GetComponent<CarbonAnimation>().SetAni(true);
                    SLArray[i].gameObject.GetComponent<SubLock>().SetState(2);
                    UIEventListener.Get(SLArray[i].gameObject).onClick = OnClickCarbon;
                }
                else
                {
                    Debug.LogError(carbonIndex + "等级不够 未开启");
                    SLArray[i].gameObject.GetComponent<CarbonAnimation>().SetAni(false);
                    SLArray[i].gameObject.GetComponent<SubLock>().SetState(1, carbonData.level);
                }
            }
            else
            {
                //判断当前章节是否开启
                if (carbonIndex <= 8)
                {
                    SLArray[i].gameObject.GetComponent<SubLock>().SetState(2);
                    UIEventListener.Get(SLArray[i].gameObject).onClick = OnClickCarbon;
                }
                else
                {
                    SLArray[i].gameObject.GetComponent<CarbonAnimation>().SetAni(false);
                    SLArray[i].gameObject.GetComponent<SubLock>().SetState(0);
                }
            }

			
			//小副本拖动事件
			UIEventListener.Get(SLArray[i].gameObject).onDrag = OnDragCarbon;
        }

        #endregion

        #region 地球旋转角度配置
        mRatations = new List<Vector3>();
        mRatations.Add(new Vector3(42.15153f, 285.7464f, 16.31171f));
        mRatations.Add(new Vector3(27.51712f, 285.5478f, 316.5815f));
        mRatations.Add(new Vector3(357.1906f, 32.48775f, 338.8328f));
        mRatations.Add(new Vector3(355.7396f, 329.5522f, 10.79782f));
        mRatations.Add(new Vector3(337.9304f, 114.5792f, 159.5343f));
        mRatations.Add(new Vector3(308.6159f, 292.9526f, 71.57256f));
        mRatations.Add(new Vector3(315.7932f, 90.8333f, 281.888f));
        mRatations.Add(new Vector3(3.30218f, 120.9226f, 333.5839f));
        mRatations.Add(new Vector3(32.26852f, 200.225f, 333.6874f));
        mRatations.Add(new Vector3(38.26939f, 96.64822f, 293.4881f));
        mRatations.Add(new Vector3(58.59321f, 354.0437f, 172.1781f));
        mRatations.Add(new Vector3(54.27637f, 263.8804f, 74.53966f));
        #endregion

        UIEventListener.Get(DragRect).onDrag = OnDragRect;

        UIEventListener.Get(ReturnBtn).onClick = OnClickCloseMainCarbon;

        #region 初始化关卡图标
        //初始化关卡
        mLevelList = new List<GameObject>();
        mLevelList.Add(Level_1);
        mLevelList.Add(Level_2);
        mLevelList.Add(Level_3);
        mLevelList.Add(Level_4);
        mLevelList.Add(Level_5);
        mLevelList.Add(Level_6);
        mLevelList.Add(Level_7);
        mLevelList.Add(Level_8);
        mLevelList.Add(Level_9);
        mLevelList.Add(Level_10);
        mLevelList.Add(Level_11);
        mLevelList.Add(Level_12);
        #endregion
        // The earth starts in the current chapter's pose, and the intro spin adds its turns about
        // world axes from there.
        Earth3D.transform.localEulerAngles = mRatations[mCarbonIndex - 1];
        // The camera starts wide at mStartSize, and Update shrinks it 3 units per frame down to
        // mEndSize; going from 150 to 120 takes 10 frames.
        CameraEarth.orthographicSize = mStartSize;
        mSizeItween = true;
    }

    void Start()
    {
        if (mUserGuide != null)
        {
            // Runs in Start so the guide check sees the state that Awake has already set up.
            mUserGuide.CheckAndShowIfNeedInMainCarbon();
        }
    }

    /// <summary>
    /// 滑动小副本列表时隐藏左右箭头
    /// </summary>
    /// <param name="go"></param>
    /// <param name="delta"></param>
    void OnDragCarbon(GameObject go, Vector2 delta)
    {
        // Only horizontal movement hides the arrows; OnFinishDrag shows them again.
        if (delta.x != 0)
        {
            Left.SetActive(false);
            Right.SetActive(false);
        }
    }

    /// <summary>
    /// 滑动小副本列表拖动事件
    /// </summary>
    void OnFinishDrag()
    {
        Left.SetActive(true);
        Right.SetActive(true);
        // With no centered entry, nothing else changes, although the arrows are already shown
        // again.
        GameObject centeredObject = mUICOC.centeredObject;
        if (centeredObject == null)
        {
            return;
        }
        if (DFC != null)
        {
            DFC.DragFinished();
        }
        // The dot follows any settled entry. The earth turns only for a chapter up to the current
        // one, only when it differs from the last one, and only after the intro spin.
        int index = int.Parse(centeredObject.name.Split('_')[1]);
        Dot_Red.transform.localPosition = new Vector3(-220 + (index - 1) * 40, 0, -3);
        if (index > mCarbonIndex)
        {
            return;
        }
        if (mFinishIndex == index)
        {
            return;
        }
        if (mStartRecenter)
        {
            return;
        }
        // Recorded before the tween starts, so a repeat drag to the same chapter is stopped by the
        // check above.
        mFinishIndex = index;
        // The target is the chapter pose.
        Vector3 player = mRatations[index - 1];
        mSelectCarbonIndex = index;
        // Turns the earth to the pose over 0.6 seconds at constant speed. mSelectCarbonIndex is
        // updated first, so only the new chapter's marker answers taps.
        iTween.RotateTo(Earth3D, iTween.Hash("time", 0.6f, "rotation", player, "oncomplete", "OnComplete", "oncompletetarget", this.gameObject, "easeType", iTween.EaseType.linear));
    }

    void OnClickCarbon(GameObject go)
    {
        string name = go.name;
        // The chapter number comes from the entry's name after the first underscore and is stored
        // on RoleDataService before loading starts.
        int index = int.Parse(name.Split('_')[1]);
        RoleDataService.Instance.clickCarbonIndex = index;
        StartCoroutine(OpenSub(index));
    }

    void OnClickCloseMainCarbon(GameObject go)
    {
        // Preloads main-city assets; the scene switch happens only when MainCityResReady is called
        // back.
        MainCityPreloadManager.Instance.StartLoad(MainCityResReady);
    }

    private void MainCityResReady()
    {
        SwitchLevel.Instance.Switch("MainCity");
    }

    void OnDragRect(GameObject go, Vector2 delta)
    {
    }

    /// <summary>
    /// 检测当前副本，是否要打开副本选取
    /// </summary>
    void CheckClick()
    {
        Vector3 curMousePos = Input.mousePosition;
        Ray ray;
        RaycastHit hitInfo;
        // Casts from the earth camera through the pointer for up to 500 units, hitting only
        // colliders on the Layer3D layer.
        ray = CameraEarth.ScreenPointToRay(curMousePos);
        if (Physics.Raycast(ray, out hitInfo, 500, GetRaycastLayer(LayerCarbon)))
        {
            string TmpName = hitInfo.collider.gameObject.name;
            int SelectIndex = System.Convert.ToInt32(TmpName.Split('_')[1]);
            // Markers of chapters other than the selected one ignore taps, so the earth must first
            // be turned to a chapter before its marker opens it.
            if (SelectIndex != mSelectCarbonIndex)
            {
                return;
            }
            //判断当前标记是那个副本
            for (int i = 0; i < mLevelList.Count; ++i)
            {
                // The hit object must also be one of the twelve level markers, matched by name; a
                // match with a positive number opens that chapter.
                if (mLevelList[i].name == TmpName)
                {
                    RoleDataService.Instance.clickCarbonIndex = System.Convert.ToInt32(TmpName.Split('_')[1]);
                    if (RoleDataService.Instance.clickCarbonIndex > 0)
                    {
                        StartCoroutine(OpenSub(RoleDataService.Instance.clickCarbonIndex));
                    }
                }
            }
        }
    }

    IEnumerator OpenSub(int index)
    {
        // Loading starts after a 0.01 second wait rather than in the click's own frame;
        // curClickIndex keeps the chapter for the load callback.
        yield return new WaitForSeconds(0.01f);
        curClickIndex = index;
		SubCarbonPreloadManager.Instance.StartLoad(SubCarbonLoadCompleted);
    }
	
	private void SubCarbonLoadCompleted()
    {
        // Builds the scene name from the chapter, so chapter 3 loads CarbonSub_3.
        SwitchLevel.Instance.Switch("CarbonSub_" + curClickIndex);
    }

    public int GetRaycastLayer(string flag)
    {
        int mask;
        int layer = LayerMask.NameToLayer(flag);
        // Turns a layer index into a one-bit mask: layer 8 gives 1 << 8 = 256.
        mask = (1 << layer);
        return mask;
    }

    void Update()
    {
        #region 点击屏幕，触发
        //点击屏幕，触发
        if (Input.GetMouseButtonDown(0))
        {
            mPressTime += Time.deltaTime;
            mIsMousedown = true;
        }//用于区分按下和滑动
        if (mIsMousedown == true)
        {
            mPressTime += Time.deltaTime;
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Press time builds up while the button is held. A release under 0.2 seconds counts as
            // a tap and runs CheckClick; a longer hold counts as a drag.
            if (mPressTime < 0.2f)
            {
                CheckClick();
            }
            mPressTime = 0;
            mIsMousedown = false;
        }
        #endregion
        if (mStartItween == true)
        {
            // Each frame turns the earth by mStartRate degrees about the world up, right and left
            // axes.
            Earth3D.transform.Rotate(Vector3.up, mStartRate, Space.World);
            Earth3D.transform.Rotate(Vector3.right, mStartRate, Space.World);
            Earth3D.transform.Rotate(Vector3.left, mStartRate, Space.World);
            mStartIndex++;
            // After mStartMax frames the spin stops and the dot is placed again. Drag turns are
            // then allowed, and the list scrolls to the current chapter's entry at position
            // mCarbonIndex - 1.
            if (mStartIndex == mStartMax)
            {
                mStartItween = false;
                Dot_Red.transform.localPosition = new Vector3(-220 + (mCarbonIndex - 1) * 40, 0, -3);
                mStartRecenter = false;
                //副本滚动列表自动移动
                mUICOC.Recenter(mCarbonIndex - 1);
            }
        }
        #region 大小缩放动画

        if (mSizeItween)
        {
            // The zoom clamps at mEndSize so a 3-unit step cannot pass it; once there, mSizeItween
            // stays set but nothing more changes.
            if (CameraEarth.orthographicSize > mEndSize)
            {
                CameraEarth.orthographicSize -= 3;
                if (CameraEarth.orthographicSize <= mEndSize)
                {
                    CameraEarth.orthographicSize = mEndSize;
                }
            }
        }
        #endregion
        
    }

    int mStartMax = 45;
    float mStartRate = 3f;
    /// <summary>
    /// 选中副本的索引
    /// </summary>
    int mSelectCarbonIndex = 1;
}
