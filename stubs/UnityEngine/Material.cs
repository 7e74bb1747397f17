// Stand-in for UnityEngine.Material (engine rendering): keeps the shader it is drawn with.
namespace UnityEngine
{
    public class Material : Object
    {
        public Shader shader { get; set; }
    }
}
