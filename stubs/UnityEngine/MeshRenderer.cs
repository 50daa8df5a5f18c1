// Stand-in of Unity's MeshRenderer.
namespace UnityEngine
{
    public class MeshRenderer : Renderer { }
}
