// Stand-in for InControl's MarshalUtility (input library): copies from native memory.
using System;
using System.Runtime.InteropServices;

namespace InControl
{
    public static class MarshalUtility
    {
        public static void Copy(IntPtr _source, uint[] _destination, int _length)
        {
            int[] ints = new int[_length];
            Marshal.Copy(_source, ints, 0, _length);
            Buffer.BlockCopy(ints, 0, _destination, 0, _length * 4);
        }
    }
}
