/*
 * Scales the object uniformly in x and y in Awake when 1.33 divided by the screen's
 * height-to-width ratio exceeds mDesireScale.
 */
using UnityEngine;

public class ScreenAutoFit : MonoBehaviour
{
    private float selfPercent = 1.33f;
    public float mDesireScale = 1.0f;

    void Awake()
    {
        DoAutoFit();    
    }

    private void DoAutoFit()
    {
        float currentWidth = Screen.width;
        float currentHeight = Screen.height;

        float currentPercent = currentHeight/currentWidth;
        // At 1920 by 1080 the ratio is 1080/1920 = 0.5625, and 1.33/0.5625 is about 2.36, so both
        // axes scale to 2.36. At 640 by 960 the result is about 0.89, so the scale stays 1.
        float scalePercent = selfPercent/currentPercent;

        float scaleX = 1.0f;
        float scaleY = 1.0f;
        GetSuitableScale(scalePercent, ref scaleX, ref scaleY);
        gameObject.transform.localScale = new Vector3(scaleX, scaleY, 1.0f);
    }

    private void GetSuitableScale(float scalePercent, ref float scaleX, ref float scaleY)
    {
        if (scalePercent > mDesireScale)
        {
            scaleX = scalePercent;
            scaleY = scalePercent;
        }
    }
}
