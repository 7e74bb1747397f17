// Stand-in for Steamworks.Packsize (the game platform's client library): checks that structs are laid
// out with the packing the native library expects (8 bytes).
using System.Runtime.InteropServices;

namespace Steamworks
{
    public static class Packsize
    {
        public const int value = 8;

        [StructLayout(LayoutKind.Sequential, Pack = value)]
        private struct PackingSentinel
        {
            public uint m_u32;
            public ulong m_u64;
            public ushort m_u16;
            public double m_d;
        }

        public static bool Test()
        {
            return Marshal.SizeOf(typeof(PackingSentinel)) == 32;
        }
    }
}
