// Stand-in for UnityEngine.AudioSource (engine audio): a sound source that is enabled or not; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
    }
}
