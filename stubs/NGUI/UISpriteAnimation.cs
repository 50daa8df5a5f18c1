// Stand-in of NGUI's UISpriteAnimation: cycles its sprite through the atlas sprites whose names start with namePrefix.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public bool loop = true;

    [SerializeField] string mPrefix = "";
    List<string> mNames = new List<string>();
    UISprite mSprite;
    float mDelta;
    int mIndex;

    public string namePrefix
    {
        get { return mPrefix; }
        set
        {
            if (mPrefix == value) return;
            mPrefix = value ?? "";
            Rebuild();
        }
    }

    void Start() { Rebuild(); }

    void Update()
    {
        if (mNames.Count < 2 || framesPerSecond <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (mDelta >= rate)
        {
            mDelta -= rate;
            if (++mIndex >= mNames.Count)
            {
                if (!loop)
                {
                    mIndex = mNames.Count - 1;
                    enabled = false;
                    return;
                }
                mIndex = 0;
            }
            mSprite.spriteName = mNames[mIndex];
        }
    }

    void Rebuild()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mNames.Clear();
        mIndex = 0;
        if (mSprite == null || mSprite.atlas == null) return;
        foreach (UIAtlas.Sprite s in mSprite.atlas.spriteList)
            if (string.IsNullOrEmpty(mPrefix) || s.name.StartsWith(mPrefix)) mNames.Add(s.name);
        mNames.Sort();
        if (mNames.Count > 0) mSprite.spriteName = mNames[0];
    }
}
