// Stand-in for InControl's NativeVersionInfo (input library): the native plug-in's version.
using System.Runtime.InteropServices;

namespace InControl
{
    [StructLayout(LayoutKind.Sequential)]
    public struct NativeVersionInfo
    {
        public int major;

        public int minor;

        public int patch;

        public int build;
    }
}
