// Stand-in for UnityEngine.Material (engine rendering): keeps its colour, its integer properties and
// its textures by property name; a copy starts with the values of its original.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material()
        {
        }

        public Material(Material _source)
        {
            this.name = _source.name;
            this.color = _source.color;
            this.ints = new Dictionary<string, int>(_source.ints);
            this.textures = new Dictionary<string, Texture>(_source.textures);
        }

        public Color color { get; set; } = Color.white;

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

        public Texture GetTexture(string _name)
        {
            Texture texture;
            this.textures.TryGetValue(_name, out texture);
            return texture;
        }
    }
}
