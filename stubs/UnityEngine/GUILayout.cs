// Stand-in of Unity's GUILayout: immediate-mode GUI is not drawn; buttons are never pressed.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static bool Button(string text) { return false; }
    }
}
