// Part of the InControl stand-in (input library): the library's key table (KeyInfo.KeyList, one of its
// files that the game's assembly holds) read by the key bindings.
using System.Collections;
using System.Reflection;

namespace InControl
{
    internal static class KeyTable
    {
        private static IList list;

        private static PropertyInfo keyProperty;

        private static PropertyInfo pressedProperty;

        private static IList List
        {
            get
            {
                if (list == null)
                {
                    System.Type keyInfo = LibraryTypes.Find("InControl.KeyInfo");
                    list = (IList)keyInfo.GetField("KeyList", BindingFlags.Public | BindingFlags.Static).GetValue(null);
                    keyProperty = keyInfo.GetProperty("Key");
                    pressedProperty = keyInfo.GetProperty("IsPressed");
                }
                return list;
            }
        }

        public static bool IsPressed(Key _key)
        {
            foreach (object info in List)
            {
                if ((Key)keyProperty.GetValue(info) == _key && (bool)pressedProperty.GetValue(info))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The first key of the table that is held, or None.</summary>
        public static Key FirstPressed()
        {
            foreach (object info in List)
            {
                Key key = (Key)keyProperty.GetValue(info);
                if (key != Key.None && (bool)pressedProperty.GetValue(info))
                {
                    return key;
                }
            }
            return Key.None;
        }
    }
}
