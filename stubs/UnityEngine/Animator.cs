// Stand-in for UnityEngine.Animator (engine animation): the component that plays a character's animations.
namespace UnityEngine
{
    public class Animator : Behaviour
    {
    }
}
