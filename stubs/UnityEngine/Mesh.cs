// Stand-in of Unity's Mesh: vertex data kept as plain arrays.
namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public Vector2[] uv { get; set; }
        public int[] triangles { get; set; }
        public void Clear() { vertices = null; uv = null; triangles = null; }
    }
}
