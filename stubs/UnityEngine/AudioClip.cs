// Stand-in for UnityEngine.AudioClip (engine audio asset): a sound, known by its name.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
