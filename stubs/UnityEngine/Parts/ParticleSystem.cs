// Stand-in for Unity's UnityEngine.ParticleSystem: playback time kept, no particles.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float time { get; private set; }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
        }
    }
}
