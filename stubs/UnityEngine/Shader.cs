// Stand-in for UnityEngine.Shader (engine rendering): a shader known by its name.
namespace UnityEngine
{
    public class Shader : Object
    {
        public static Shader Find(string _name)
        {
            return new Shader { name = _name };
        }
    }
}
