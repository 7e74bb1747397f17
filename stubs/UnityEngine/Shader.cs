// Stand-in for UnityEngine.Shader (engine rendering): a shader known by its name; keeps the global
// shader values that are set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();

        public static Shader Find(string _name)
        {
            return new Shader { name = _name };
        }

        public static void SetGlobalFloat(string _name, float _value)
        {
            globalFloats[_name] = _value;
        }

        public static float GetGlobalFloat(string _name)
        {
            float value;
            globalFloats.TryGetValue(_name, out value);
            return value;
        }
    }
}
