// Stand-in of Unity's RaycastHit: what a ray hit (Physics.Raycast never hits here).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }
}
