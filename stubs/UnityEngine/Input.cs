// Stand-in of Unity's Input: no button or touch arrives this way (the console sends UI messages);
// the pointer is where the console's last press put it (on the pressed object), moved by its drags.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static IMECompositionMode imeCompositionMode { get; set; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }
}
