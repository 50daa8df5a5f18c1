/*
 * Scales the object from From to To over a range of ticks, using the same counter scheme as
 * RotateAnimation. The ticks come from a self-rescheduling Invoke loop rather than FixedUpdate.
 * SetAnimation resets the counter and starts the loop. At the end tick the scale snaps to To, the
 * optional EndEvent fires once and the component destroys itself, and OnDestroy cancels the loop.
 */
using UnityEngine;

public class ScaleAnimation : MonoBehaviour
{
    public Vector3 From;
    public Vector3 To;
    public Vector3 Step;
    
    private bool isDebugMode = false;

    public int Start;
    public int End;
    public int maxCount;

    bool loop;

    public int count = -1;

    public delegate void AinmationEndEventDelegate();
    public AinmationEndEventDelegate EndEvent;

    /// <summary>
    /// Stores the callback before the overload below starts the loop, so it is in place for the end
    /// tick.
    /// </summary>
    public void SetAnimation(Vector3 from, Vector3 to, int start, int end, bool setScaleFirst, AinmationEndEventDelegate endEvent)
    {
        EndEvent = endEvent;
        SetAnimation(from,to, start, end,setScaleFirst);
    }

    public void SetAnimation(Vector3 from, Vector3 to, int start, int end, bool setScaleFirst)
    {
        maxCount = end - start;
        From = from;
        To = to;
        Step = To - From;
        // Sets the per-tick increment. For example, start 0 and end 10 add a tenth of the
        // difference on ticks 1 to 9 before tick 10 snaps to To.
        Step = new Vector3(Step.x / maxCount, Step.y / maxCount, Step.z / maxCount);
        count = 0;
        Start = start;
        End = end;
        if (setScaleFirst)
            gameObject.transform.localScale = From;

        StartLoop();
    }

    public void StopResetAndDestroySelf() {
        StopLoop();
        // Returns the object to From and drops EndEvent without calling it.
        transform.localScale = From;
        EndEvent = null;
        Destroy(this);
    }

    //所有帧绘制有间隔,和Update不由系统同步,改由Loop自身控制
    void StartLoop()
    {
        loop = true;
        Loop();
    }
    void Loop()
    {
        FixedUpdateX();
        if(loop)
            Invoke("Loop", 0.02f * Time.timeScale);
    }

    void StopLoop() {
        loop = false;
        CancelInvoke("Loop");
    }

    void OnDestroy() {
        StopLoop();
    }

    void FixedUpdateX()
    {
        if (count < 0)
            return;

        if (End == count)
        {
            if (!isDebugMode)
            {
                count = -1;
                gameObject.transform.localScale = To;
                if (EndEvent != null)
                {
                    EndEvent();
                    EndEvent = null;
                }
                Destroy(this);
            }
            else { 
                //调试模式下无限循环动画
                Invoke("Restart", 1); 
            }
        }
        else if (Start < count && End > count)
        {
            gameObject.transform.localScale += Step;
        }
        else if (Start == count)
        {
            gameObject.transform.localScale = From;
        }

        //规避localScale为0,3D物体为紫色问题
        if (transform.localScale == Vector3.zero) {
            // Keeps each axis at 0.01 rather than exactly zero.
            transform.localScale = Vector3.one * 0.01f;
        }

        count++;
    }

    void Restart()
    {
        // Cancels the running loop first so SetAnimation does not start a second one.
        StopLoop();
        SetAnimation(From, To, Start, End, true);
    }
}
