// Stand-in for the Unity engine's AudioSource, AudioClip and AudioListener (UnityEngine): no sound is made.
// A source plays its clip from Play for the clip's length (at its pitch, in real time), or until Stop when it loops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Seconds of sound; no audio data ships, so 0 unless the host sets it.
        public float length { get; set; }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        private bool started;
        private float startTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get
            {
                if (!started || clip == null)
                {
                    return false;
                }
                return loop || (Time.unscaledTime - startTime) * System.Math.Abs(pitch) < clip.length;
            }
        }

        public void Play()
        {
            started = true;
            startTime = Time.unscaledTime;
        }

        public void Stop()
        {
            started = false;
        }
    }
}
