// Stand-in for UnityEngine.Material (engine rendering): keeps its colour, its integer properties, its
// textures and their offsets by property name, and the shader it is drawn with; a copy starts with the
// values of its original.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material()
        {
        }

        public Material(string _contents)
        {
        }

        public Material(Material _source)
        {
            this.name = _source.name;
            this.color = _source.color;
            this.shader = _source.shader;
            this.ints = new Dictionary<string, int>(_source.ints);
            this.textures = new Dictionary<string, Texture>(_source.textures);
            this.offsets = new Dictionary<string, Vector2>(_source.offsets);
        }

        public Color color { get; set; } = Color.white;

        public Shader shader { get; set; }

        public void SetInt(string _name, int _value)
        {
            this.ints[_name] = _value;
        }

        public int GetInt(string _name)
        {
            int value;
            this.ints.TryGetValue(_name, out value);
            return value;
        }

        public void SetTexture(string _name, Texture _texture)
        {
            this.textures[_name] = _texture;
        }

        /// <summary>
        /// A name that was never set gives null here with no message and no shader check, while
        /// Unity logs an error when the material's shader has no texture property of that name.
        /// </summary>
        public Texture GetTexture(string _name)
        {
            Texture texture;
            this.textures.TryGetValue(_name, out texture);
            return texture;
        }

        public void SetTextureOffset(string _name, Vector2 _offset)
        {
            this.offsets[_name] = _offset;
        }

        public Vector2 GetTextureOffset(string _name)
        {
            Vector2 offset;
            this.offsets.TryGetValue(_name, out offset);
            return offset;
        }
    }
}
