/*
 * Plays a frame animation on a UISprite. It steps through the atlas sprites whose names start with
 * "skill", in sorted order, holding each for a set number of frames. Init resets the counters and
 * builds the list. Update advances through it and raises UpdateSpriteComplete once after the last
 * sprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateSprite : ClientEventDispatcher
{
    //播放完成
    public const string UpdateSpriteComplete = "UpdateSpriteComplete";

    private UISprite mSprite;

    private int mIndex;

    private bool mStart;
    private List<string> mSpriteNames = new List<string>();

    private int mMaxIndex = 10;
    /// <summary>
    /// -1 means no sprite has been shown yet; the first advance moves to index 0.
    /// </summary>
    private int mListIndex = -1;

    public void Init(int maxIndex, UIAtlas atlas = null)
    {
        mMaxIndex = maxIndex;
        mIndex = 0;
        mListIndex = -1;
        mStart = true;

        mSprite = gameObject.GetComponent<UISprite>();
        if (mSprite == null)
        {
            mSprite = gameObject.AddComponent<UISprite>();
        }

        if (atlas != null)
        {
            mSprite.atlas = atlas;
        }
        BuildSpriteList();
    }

    void Update()
    {
        if (mStart == false)
            return;

        mIndex++;
        // With maxIndex 10 and three sprites, they appear at frames 10, 20 and 30 and the event
        // fires at frame 40. An empty list fires the event at frame 10.
        if (mIndex >= mMaxIndex)
        {
            mIndex = 0;
            mListIndex++;
            //完成
            if (mListIndex >= mSpriteNames.Count)
            {
                mListIndex = -1;
                mStart = false;
                ClientEventArgs e = new ClientEventArgs();
                e.data = null;
                DispatchEvent(UpdateSpriteComplete, e);
            }
            else
            {
                mSprite.spriteName = mSpriteNames[mListIndex];
                mSprite.MakePixelPerfect();
            }
        }
    }

    private void BuildSpriteList()
    {
        if (mSprite == null)
        {
            mSprite = GetComponent<UISprite>();
        }

        mSpriteNames.Clear();
        if (mSprite != null && mSprite.atlas != null)
        {
            var sprites = mSprite.atlas.spriteList;
            int i = 0; int imax = sprites.Count;
            for (; i < imax; ++i)
            {
                var sprite = sprites[i];
                if (string.IsNullOrEmpty("skill") || sprite.name.StartsWith("skill"))
                {
                    mSpriteNames.Add(sprite.name);
                }
            }
            // Plain string sort, so skill10 comes before skill2.
            mSpriteNames.Sort();
        }
    }
}
