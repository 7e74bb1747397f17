// Stand-in for UnityEngine.Input (engine input): nothing is pressed unless a caller sets it, as a
// player would: a key or mouse button goes down or up in the current frame and stays held between,
// axes and the pointer keep the value set.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        private static readonly Dictionary<KeyCode, int> changedFrame = new Dictionary<KeyCode, int>();

        private static readonly HashSet<int> mouseHeld = new HashSet<int>();

        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>Presses (true) or releases (false) the key in this frame.</summary>
        public static void SetKey(KeyCode _key, bool _down)
        {
            if (_down ? held.Add(_key) : held.Remove(_key))
            {
                changedFrame[_key] = Time.frameCount;
            }
        }

        public static bool GetKey(KeyCode _key)
        {
            return held.Contains(_key);
        }

        public static bool GetKeyDown(KeyCode _key)
        {
            int frame;
            return held.Contains(_key) && changedFrame.TryGetValue(_key, out frame) && frame == Time.frameCount;
        }

        public static bool GetKeyUp(KeyCode _key)
        {
            int frame;
            return !held.Contains(_key) && changedFrame.TryGetValue(_key, out frame) && frame == Time.frameCount;
        }

        public static void SetMouseButton(int _button, bool _down)
        {
            if (_down)
            {
                mouseHeld.Add(_button);
            }
            else
            {
                mouseHeld.Remove(_button);
            }
        }

        public static bool GetMouseButton(int _button)
        {
            return mouseHeld.Contains(_button);
        }

        public static void SetAxis(string _axisName, float _value)
        {
            axes[_axisName] = _value;
        }

        public static float GetAxis(string _axisName)
        {
            float value;
            axes.TryGetValue(_axisName, out value);
            return value;
        }

        public static float GetAxisRaw(string _axisName)
        {
            return GetAxis(_axisName);
        }

        /// <summary>Releases everything, as at the start of a run.</summary>
        public static void ResetInputAxes()
        {
            held.Clear();
            changedFrame.Clear();
            mouseHeld.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
