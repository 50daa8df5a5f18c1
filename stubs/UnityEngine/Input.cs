// Stand-in of Unity's Input: no mouse or touch arrives this way (the console sends UI messages).
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static IMECompositionMode imeCompositionMode { get; set; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }
}
