/*
 * While enabled, bobs the object's local Y position each frame. It rises by StepY until Y passes
 * OffsetY, then falls by StepY until Y drops below zero.
 */
using UnityEngine;

public class AnimationInOut : MonoBehaviour
{
    public float OffsetY;
    public float StepY;

    private bool up = true;
    private bool on = false;

    private void OnEnable()
    {
        on = true;
    }

    private void OnDisable()
    {
        on = false;
    }

    /// <summary>
    /// Moves a fixed step per frame, so speed follows frame rate. The direction in up is kept
    /// across disable and re-enable.
    /// </summary>
    private void Update()
    {
        if (!on)
        {
            return;
        }
        if (up)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + StepY, transform.localPosition.z);
            if (transform.localPosition.y > OffsetY)
            {
                up = false;
            }
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - StepY, transform.localPosition.z);
            if (transform.localPosition.y < 0)
            {
                up = true;
            }
        }
    }

}
