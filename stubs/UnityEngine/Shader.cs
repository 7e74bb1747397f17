// Stand-in for UnityEngine.Shader (engine rendering): keeps the global shader values that are set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();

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
