// Stand-in for UnityEngine.Material (engine rendering): keeps the texture offsets set on it by property
// name, and the shader it is drawn with.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(string _contents)
        {
        }

        public Shader shader { get; set; }

        public void SetTextureOffset(string _name, Vector2 _offset)
        {
            offsets[_name] = _offset;
        }

        public Vector2 GetTextureOffset(string _name)
        {
            Vector2 offset;
            offsets.TryGetValue(_name, out offset);
            return offset;
        }
    }
}
