// Stand-in of Unity's AsyncOperation: done once its work (a level load) has run.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
