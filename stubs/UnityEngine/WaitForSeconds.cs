// Stand-in of Unity's WaitForSeconds: resumes a coroutine after that much game (scaled) time.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
