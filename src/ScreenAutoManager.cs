/*
 * Lazily created singleton that captures the screen size once, at construction. From that size it
 * derives a uniform scale against a 640 by 960 portrait reference.
 */
using UnityEngine;

public class ScreenAutoManager
{
    public const int StandWidth = 640;
    public const int StandHeight = 960;
    private float sw;
    private float sh;
    private ScreenAutoManager()
    {
        _instance = this;
        sw = Screen.width;
        sh = Screen.height;
    }

    private static ScreenAutoManager _instance = null;

    internal static ScreenAutoManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ScreenAutoManager();
            }
            return _instance;
        }
    }

    private float mScale = 1.0f;

    private float selfPercent = 0.66f;
    
    /// <summary>
    /// The tiny start value marks the scale as not yet computed; ScaleSize fills it on first read
    /// and keeps it after that.
    /// </summary>
    private float m_ScaleSize = 0.00001f;
	
    // 获取缩放值 	
    public float ScaleSize
    {
        get
        {
            if (m_ScaleSize <= 0.001f)
            {
                float currentWidth = sw;
                float currentHeight = sh;

                float currentPercent = currentWidth/currentHeight;


                // Screens narrower than 0.66 width to height get width × 1.5 / height, so 640 by
                // 1136 gives 960/1136, about 0.85. A 640 by 960 screen is about 0.667, so it keeps
                // 1.0.
                if (currentPercent <= selfPercent)
                {
                    m_ScaleSize = currentWidth * 960.0f / 640.0f / sh;

                    
                }
                else
                {
                    m_ScaleSize = 1.0f;
                }
            }
            return m_ScaleSize;
        }
    }
    
	
    #region 获取调整Widget参数
	
    //自动缩放方法，适用于背景类型的object
    /// <summary>
    /// 指定的GameObject按照屏幕宽度，等比缩放大小（用于背景类型的物体）
    /// </summary>
    /// <param name="go">背景</param>
    public void AutoFitWidthBG(GameObject go)
    {
        float currentWidth = sw;
        float currentHeight = sh;

        float currentPercent = currentWidth/currentHeight;

        if (currentPercent <= selfPercent)
        {
            // Same rule as ScaleSize, recomputed on each call and applied to all three axes.
            float desirePercent = currentWidth*960.0f/640.0f/currentHeight;
            go.transform.localScale = new Vector3(desirePercent, desirePercent, desirePercent);
        }
        else
        {
            float percent = 1.0f;
            go.transform.localScale = new Vector3(percent, percent, percent);
        }
    }
    #endregion

    public float GetScale()
    {
        return ScaleSize;
    }
}
