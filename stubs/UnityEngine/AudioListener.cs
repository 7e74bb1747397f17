// Stand-in for UnityEngine.AudioListener (engine audio): where sound is heard from, and the overall volume.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
