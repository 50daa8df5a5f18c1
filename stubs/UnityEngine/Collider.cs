// Stand-in of Unity's Collider: marks an object as hit-testable (the console sends the clicks).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
}
