// Stand-in for UnityEngine.RuntimeAnimatorController (engine animation): an animation state machine asset.
namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }
}
