/*
 * Flashes a UISprite once per Play call. The sprite's own RGB is kept, and Update raises alpha
 * from 0.5 to 1, then fades it to 0 and hides the object. Device level 1 skips the flash.
 */
using UnityEngine;

public class InjureEffect : MonoBehaviour
{
    private UISprite uisprite;

    /// <summary>
    /// 颜色透明度 r g b a
    /// </summary>
    private float a;
    private float r;
    private float g;
    private float b;

    /// <summary>
    /// 目前播放状态
    /// </summary>
    private int state;
    private bool startPlay;

    /// <summary>
    /// 当前透明度
    /// </summary>
    private float alpha;

    /// <summary>
    /// The colour is captured here and the object hidden, so it stays invisible until Play.
    /// </summary>
    void Awake()
    {
        uisprite = gameObject.GetComponent<UISprite>();
        a = uisprite.color.a;
        r = uisprite.color.r;
        g = uisprite.color.g;
        b = uisprite.color.b;
        gameObject.SetActive(false);
    }

    public void Play()
    {
        if (GameConfig.Instance.DeviceLevel == 1)
        {
            return;
        }
        gameObject.SetActive(true);
        if (uisprite == null)
        {
            uisprite = gameObject.GetComponent<UISprite>();
        }
        uisprite.color = new Color(r, g, b, 0.5f); 
        state = 0;
        startPlay = true;
        alpha = 0.5f;
    }

    void Update()
    {
        if (!startPlay)
        {
            return;
        }
        if (state == 0)
        {
            // Steps are per frame, not per second: about 10 frames up from 0.5 and about 20 down.
            // The flash therefore lasts longer at lower frame rates.
            alpha += 0.05f;
            uisprite.color = new Color(r, g, b,alpha);
            if (alpha >= 1)
            {
                // There is no else, so the first fade step runs in the same frame that the peak is
                // reached.
                state = 1;              
            }
        }

        if (state == 1)
        {
            alpha -= 0.05f;
            if (alpha < 0)
            {
                alpha = 0;
            }
            uisprite.color = new Color(r, g, b, alpha);
            if (alpha <= 0)
            {
                startPlay = false;
                state = 0;
                gameObject.SetActive(false);
            }
        }
    }
}
