// Stand-in for UnityEngine.Texture (engine rendering): the base of the images a material samples.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
