// Stand-in of Unity's Texture2D: a blank 2D image.
namespace UnityEngine
{
    public class Texture2D : Texture { }
}
