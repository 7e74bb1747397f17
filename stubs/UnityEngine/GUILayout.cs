// Stand-in for UnityEngine.GUILayout (engine immediate-mode GUI): nothing is drawn. The labels that
// are laid out are kept (the last ones drawn, Drawn), and a button reports a click only when a caller
// playing the player has clicked the button with that text (Click), once.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUILayout
    {
        public static readonly List<string> Drawn = new List<string>();

        private static readonly List<string> clicks = new List<string>();

        /// <summary>The player clicks the button that shows _text the next time it is laid out.</summary>
        public static void Click(string _text)
        {
            clicks.Add(_text);
        }

        public static GUILayoutOption Width(float _width)
        {
            return new GUILayoutOption(_width);
        }

        public static void Label(string _text, params GUILayoutOption[] _options)
        {
            Drawn.Add(_text);
        }

        public static bool Button(string _text, params GUILayoutOption[] _options)
        {
            Drawn.Add(_text);
            return clicks.Remove(_text);
        }

        public static void Space(float _pixels)
        {
        }

        public static void BeginVertical(params GUILayoutOption[] _options)
        {
        }

        public static void EndVertical()
        {
        }

        public static void BeginHorizontal(params GUILayoutOption[] _options)
        {
        }

        public static void EndHorizontal()
        {
        }
    }
}
