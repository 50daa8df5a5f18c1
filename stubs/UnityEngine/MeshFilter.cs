// Stand-in of Unity's MeshFilter: holds a mesh.
namespace UnityEngine
{
    public class MeshFilter : Component
    {
        Mesh m;
        public Mesh mesh { get { return m ?? (m = new Mesh()); } set { m = value; } }
    }
}
