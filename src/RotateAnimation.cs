/*
 * Rotates the object from one set of Euler angles to another over a range of FixedUpdate ticks,
 * then snaps to the end angles and removes itself.
 */
using UnityEngine;

public class RotateAnimation : MonoBehaviour
{
    public Vector3 From;
    public Vector3 To;
    public Vector3 Step;

    public int Start;
    public int End;
    public int maxCount;

    public int count = -1;

    public void SetAnimation(Vector3 from, Vector3 to, int start, int end, bool setScaleFirst)
    {
        // Sets the step added per tick. For example, start 0 and end 4 add a quarter of the
        // difference on ticks 1 to 3, and tick 4 snaps to To.
        maxCount = end - start;
        From = from;
        To = to;
        Step = (To - From) / (float)maxCount;
        count = 0;
        Start = start;
        End = end;
        if (setScaleFirst)
            gameObject.transform.localEulerAngles = From;
    }

    void FixedUpdate()
    {
        // A count of -1 means idle until SetAnimation is called.
        if (count < 0)
            return;

        if (End == count)
        {
            count = -1;
            gameObject.transform.localEulerAngles = To;
            Destroy(this);
            return;
        }
        else if (Start < count && End > count){
            gameObject.transform.localEulerAngles += Step;
        }
        else if (Start == count)
        {
            gameObject.transform.localEulerAngles = From;
        }

        count++;

    }
}
