// Stand-in of Unity's AudioClip: a blank clip; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object { }
}
