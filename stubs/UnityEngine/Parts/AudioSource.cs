// Stand-in for Unity's UnityEngine.AudioSource: playback state kept, no sound made.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Unlike Unity, this stays true past the clip's end until Stop.
            isPlaying = enabled;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
        }
    }
}
