/*
 * Plays a frame animation on the attached UISprite. It cycles through the atlas sprites whose
 * names start with a prefix, timed by Time.realtimeSinceStartup so it keeps running while
 * Time.timeScale is 0. RebuildSpriteList fills the sorted name list on Start and whenever
 * namePrefix changes. Update moves on one frame each time more than 1/FPS seconds of real time
 * have passed. Without looping it stops after the last frame until Reset is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// UI精灵的时间动画图片:((类似UISpriteAnimation.cs文件，但不受游戏事件影响，实时动画，如游戏暂停时依然动画继续))
[ExecuteInEditMode]
[RequireComponent(typeof(UISprite))]
[AddComponentMenu("Custom/UI/Real Time Sprite Animation")]
public class RealTimeSpriteAnimation : MonoBehaviour
{
    [HideInInspector, SerializeField]
    private int mFPS = 30;          // 每秒帧数
    [HideInInspector, SerializeField]
    private string mPrefix = string.Empty;      // 精灵名字开头
    [HideInInspector, SerializeField]
    private bool mLoop = true;      // 是否循环播放
    private bool mActive = true;    // 是否处于播放状态
    private List<string> mSpriteNames = new List<string>();   // 精灵列表
    private UISprite mSprite;
    /// <summary>
    /// -1 means there is no reference time yet. Update puts it back to -1 whenever it is not
    /// animating, so resuming starts a fresh interval instead of jumping ahead.
    /// </summary>
    private float mLastTime = -1f;  // 上次换帧时间
    private float mDelta;
    private int mIndex;             // 当前帧索引
    
    // 获得总帧数
    public int frames { get { return mSpriteNames.Count; } }
    /// <summary>
    /// 每秒播放的帧数
    /// </summary>
    public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
    /// <summary>
    /// 精灵名称起始字段，用于精灵图名称文件定位
    /// </summary>
    public string namePrefix
    {
        get {
            return mPrefix;
        }
        set {
            if (mPrefix != value) {
                mPrefix = value;
                RebuildSpriteList();
            }
        }
    }
    
    public bool loop { get { return mLoop; } set { mLoop = value; } }
    
    public bool isPlaying { get { return mActive; } }
    
    void Start () { RebuildSpriteList(); }
    
    void Update ()
    {
        // Does nothing outside play mode, even though the component also runs in the editor.
        if (mActive && mSpriteNames.Count > 0 && Application.isPlaying && mFPS > 0) {
            if (mLastTime == -1) {
                mLastTime = Time.realtimeSinceStartup;
            }
            mDelta = Time.realtimeSinceStartup - mLastTime;
            var inverse = 1f / mFPS;
            
            // At 30 FPS the interval is about 0.033 s, so the frame changes on the first Update
            // after more than 33 ms of real time. At most one frame advances per Update.
            if (inverse < mDelta) {
                mLastTime = Time.realtimeSinceStartup;
                mDelta = (inverse > 0f) ? mDelta - inverse : 0f;
                // Past the last frame the index wraps to 0. Without loop, playback stops here and
                // the sprite keeps showing the last frame, because the assignment below is
                // skipped.
                if (++mIndex >= mSpriteNames.Count) {
                    mIndex = 0;
                    mActive = loop;
                }
                
                if (mActive) {
                    mSprite.spriteName = mSpriteNames[mIndex];
                    mSprite.MakePixelPerfect();
                }
            }
        }
        else mLastTime = -1f;
    }

    // 重新构建精灵列表
    void RebuildSpriteList() {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();

        if (mSprite != null && mSprite.atlas != null) {
            List<UIAtlas.Sprite> sprites = mSprite.atlas.spriteList;
            for (int i = 0, imax = sprites.Count; i < imax; i++) {
                UIAtlas.Sprite sprite = sprites[i];
                // An empty prefix takes every sprite in the atlas.
                if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix)) {
                    mSpriteNames.Add(sprite.name);
                }
            }
            // Uses default string ordering, so fox_10 sorts before fox_2.
            mSpriteNames.Sort();
        }
    }
    
    // 重置到起始帧
    public void Reset(){
        // Only resets the counters. The shown sprite changes at the next frame step, which shows
        // index 1.
        mActive = true;
        mIndex = 0;
    }

    // 根据图集中索的顺序来进行排序,如 fox_idle_0 fox_idle_1 依次进行排序
    List<string> SortSprite(List<string> spriteList) {
        // Takes the text before the first '_' as the shared prefix (the last entry's wins) and the
        // text after it as an integer, so fox_10, fox_2 becomes fox_2, fox_10. A name without '_'
        // or with a non-numeric second part throws.
        List<string> sortedList = new List<string>();
        List<int> tmpFrames = new List<int>();
        string spritePrefix = string.Empty;
        for (int i = 0; i < spriteList.Count; i++) {
            spritePrefix = spriteList[i].Split('_')[0];
            tmpFrames.Add(int.Parse(spriteList[i].Split('_')[1]));
        }
        tmpFrames.Sort();
        for (int i = 0; i < tmpFrames.Count; i++) {
            sortedList.Add(spritePrefix + "_" + tmpFrames[i]);
        }

        return sortedList;
    }
}
