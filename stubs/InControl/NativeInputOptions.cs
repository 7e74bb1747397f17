// Stand-in for InControl's NativeInputOptions (input library): what the native plug-in is started with.
using System.Runtime.InteropServices;

namespace InControl
{
    [StructLayout(LayoutKind.Sequential)]
    public struct NativeInputOptions
    {
        public ushort updateRate;

        [MarshalAs(UnmanagedType.U1)]
        public bool enableXInput;

        [MarshalAs(UnmanagedType.U1)]
        public bool preventSleep;
    }
}
