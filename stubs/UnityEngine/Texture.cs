// Stand-in of Unity's Texture: a blank image.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 1;
        public int height = 1;
    }
}
