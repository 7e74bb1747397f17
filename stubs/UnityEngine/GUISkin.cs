// Stand-in for UnityEngine.GUISkin (engine): the look of the immediate-mode GUI, an asset a scene
// object refers to.
namespace UnityEngine
{
    public class GUISkin : Object
    {
    }
}
