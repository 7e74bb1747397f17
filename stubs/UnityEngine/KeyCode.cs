// Stand-in for UnityEngine.KeyCode (engine input): the keys the code asks for.
namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        LeftShift,
        RightShift
    }
}
