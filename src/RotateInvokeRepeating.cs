/*
 * Rotation steps are chained through Invoke, with each call scheduling the next until the step
 * budget runs out. After the last step the object deactivates itself, and disabling cancels any
 * pending call.
 */
using UnityEngine;

// Rotates the game object by mStepRotation every mDuration seconds,
// mLeftSteps more times, or endlessly while mLeftSteps is -1.

public class RotateInvokeRepeating : MonoBehaviour {
    public Vector3 mStepRotation;

    public float mDuration;

    public int mLeftSteps = -1;

    bool mIsPlaying = false; // is the animation in progress?

    void OnEnable()
    {
        // A re-enable while still marked as playing, or with no steps left, deactivates the object
        // instead of starting.
        if (!mIsPlaying)
        {
            if (mLeftSteps == -1 || mLeftSteps > 0)
            {
                mIsPlaying = true;
                InvokeRotation();
            }
            else {
                gameObject.SetActive(false);
            }
            
        }
        else {
            gameObject.SetActive(false);
        }
    }

    void InvokeRotation()
    {
        // The rotation happens before the count check, so mLeftSteps = 2 gives three rotations:
        // 2→1, 1→0, then a final one that stops.
        transform.localEulerAngles += mStepRotation;
        if (mIsPlaying)
        {
            if (mLeftSteps > 0)
            {
                mLeftSteps -= 1;
                Invoke("InvokeRotation", mDuration);
            }
            else if (mLeftSteps == -1)
            {
                Invoke("InvokeRotation", mDuration);
            }
            else {
                mIsPlaying = false;
                // Deactivating runs OnDisable, which clears mIsPlaying and cancels any pending
                // call.
                gameObject.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        mIsPlaying = false;
        CancelInvoke("InvokeRotation");
    }

    void OnDestroy()
    {
        CancelInvoke("InvokeRotation");
    }
}
