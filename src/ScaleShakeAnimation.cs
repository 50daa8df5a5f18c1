/*
 * Makes the object pulse along its y axis around the scale it had on its first Update, leaving x
 * and z unchanged. In step mode it moves a scale factor up and down between minScale and maxScale
 * every HandlePerFrame frames. In sine mode it follows a cosine of the frame count.
 */
using UnityEngine;

public class ScaleShakeAnimation : MonoBehaviour
{
    public bool isSinMode = false;
    public int HandlePerFrame = 1;

    public float maxScale = 1.05f;
    public float minScale = 0.95f;
    public float stepScale = 0.01f;

    public float curScale = 1f;

    private bool isFirst = true;
    private Vector3 vector = Vector3.one;

    private bool isPlus = true;
    // Update is called once per frame
    public float KeyRate = 1f;//震动频率

    void Update()
    {
        if (isFirst)
        {
            // The base scale is captured once, so any later scale change made elsewhere is
            // overwritten on the next frame.
            vector = transform.localScale;
            isFirst = false;
        }

        if (!isSinMode)
        {
            if (Time.frameCount % HandlePerFrame == 0)
            {
                if (isPlus)
                {
                    // Turns before overshooting: starting at 1 with steps of 0.01, it climbs
                    // toward 1.05 and reverses when the next step would pass maxScale.
                    if (curScale + stepScale > maxScale)
                    {
                        isPlus = false;
                    }
                }
                else
                {
                    if (curScale - stepScale < minScale)
                    {
                        isPlus = true;
                    }
                }
                if (isPlus)
                {
                    curScale += stepScale;
                }
                else
                {
                    curScale -= stepScale;
                }
                transform.localScale = new Vector3(vector.x, vector.y * curScale, vector.z);
            }
        }
        else
        {
            // Varies the height by ±2% of the base as the frame count grows, so the speed depends
            // on frame rate. KeyRate is the phase advance per frame in radians.
            transform.localScale = new Vector3(vector.x, vector.y * (1 + Mathf.Cos(KeyRate * Time.frameCount) * 0.02f), vector.z);
        }
    }
}
