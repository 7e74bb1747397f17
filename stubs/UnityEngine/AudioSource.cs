// Stand-in for UnityEngine.AudioSource (engine audio): keeps its clip, volume and loop flag and whether
// it plays; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public float pitch { get; set; } = 1f;

        public bool loop { get; set; }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            this.isPlaying = this.clip != null;
        }

        public void Stop()
        {
            this.isPlaying = false;
        }
    }
}
