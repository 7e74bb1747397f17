// Stand-in for UnityEngine.Sprite (engine 2D): an image known by name.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
