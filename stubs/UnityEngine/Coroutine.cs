// Stand-in of Unity's Coroutine: a running IEnumerator of a MonoBehaviour, stepped by Player after
// Update. Also carries Invoke/InvokeRepeating timers (invoke = true).
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string method;
        internal readonly bool invoke;
        internal bool done;
        object wait;
        int readyFrame;
        double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method, bool invoke)
        {
            this.owner = owner;
            this.routine = routine;
            this.method = method;
            this.invoke = invoke;
        }

        internal void Step()
        {
            if (done) return;
            bool more;
            try { more = routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more || !owner) { done = true; return; }
            wait = routine.Current;
            readyFrame = Time.frameCount + 1;
            WaitForSeconds w = wait as WaitForSeconds;
            if (w != null) until = Time.now + w.seconds;
        }

        internal bool Ready
        {
            get
            {
                if (Time.frameCount < readyFrame) return false;
                if (wait is WaitForSeconds) return Time.now + 1e-6 >= until;
                if (wait is Coroutine) return ((Coroutine)wait).done;
                if (wait is WWW) return ((WWW)wait).isDone;
                if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
                return true;
            }
        }
    }
}
