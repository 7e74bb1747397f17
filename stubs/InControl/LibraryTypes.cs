// Part of the InControl stand-in (input library): finds the library's classes that the game's assembly
// holds (src/InControl), which the rest of the library can reach only by name.
using System;

namespace InControl
{
    internal static class LibraryTypes
    {
        public static Type Find(string _fullName)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(_fullName);
                if (type != null)
                {
                    return type;
                }
            }
            return null;
        }
    }
}
