// Stand-in for UnityEngine.Input (engine input): the pointer's position in screen pixels and the keys
// held, which the input (or a caller playing it) sets.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition;

        /// <summary>The keys held down now, which the input (or a caller playing it) sets.</summary>
        public static readonly System.Collections.Generic.HashSet<KeyCode> keysHeld = new System.Collections.Generic.HashSet<KeyCode>();

        public static bool GetKey(KeyCode _key)
        {
            return keysHeld.Contains(_key);
        }
    }
}
