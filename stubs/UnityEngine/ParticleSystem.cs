// Stand-in of Unity's ParticleSystem: no particles are simulated.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Clear() { }
    }
}
