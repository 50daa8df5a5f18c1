// Stand-in of Unity's Time: a virtual clock that Player advances by 1/30 s a frame, times timeScale.
namespace UnityEngine
{
    public static class Time
    {
        internal const double FrameLength = 1.0 / 30.0;
        internal static double now, real, levelLoad;
        static float scale = 1f;

        public static float time { get { return (float)now; } }
        public static float realtimeSinceStartup { get { return (float)real; } }
        public static int frameCount { get; internal set; }
        public static float deltaTime { get { return (float)(FrameLength * scale); } }
        /// <summary>
        /// smoothDeltaTime here is just deltaTime, unlike Unity, where it is a value smoothed over
        /// recent frames.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeSinceLevelLoad { get { return (float)(now - levelLoad); } }
        public static float timeScale { get { return scale; } set { scale = value < 0 ? 0 : value; } }

        internal static void Reset() { now = real = levelLoad = 0; frameCount = 0; scale = 1f; fixedDeltaTime = 0.02f; }
    }
}
