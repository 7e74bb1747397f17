// Stand-in for UnityEngine.LayerMask (engine): the mask of the named layers (the engine's built-in
// layers by their numbers); a name that no layer has adds nothing.
using System;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] layerNames = new string[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string _layerName)
        {
            return Array.IndexOf(layerNames, _layerName);
        }

        public static int GetMask(params string[] _layerNames)
        {
            int mask = 0;
            foreach (string name in _layerNames)
            {
                int layer = string.IsNullOrEmpty(name) ? -1 : NameToLayer(name);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }
}
