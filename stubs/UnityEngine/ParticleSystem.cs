// Stand-in for the Unity engine's ParticleSystem (UnityEngine): no particles exist; it keeps whether it plays.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Clear()
        {
        }
    }
}
