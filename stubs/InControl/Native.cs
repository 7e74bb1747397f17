// Stand-in for InControl's Native (input library): the calls into the library's native device plug-in.
// The plug-in is not shipped here, so the first call fails with DllNotFoundException as it would on a
// machine without it.
using System;
using System.Runtime.InteropServices;

namespace InControl.Internal
{
    public static class Native
    {
        private const string LibraryName = "InControlNative";

        [DllImport(LibraryName, EntryPoint = "InControl_Init")]
        public static extern void Init(NativeInputOptions _options);

        [DllImport(LibraryName, EntryPoint = "InControl_Stop")]
        public static extern void Stop();

        [DllImport(LibraryName, EntryPoint = "InControl_GetVersionInfo")]
        public static extern void GetVersionInfo(out NativeVersionInfo _versionInfo);

        [DllImport(LibraryName, EntryPoint = "InControl_GetDeviceInfo")]
        public static extern bool GetDeviceInfo(uint _handle, out NativeDeviceInfo _deviceInfo);

        [DllImport(LibraryName, EntryPoint = "InControl_GetEventBuffer")]
        public static extern int GetEventBuffer(out IntPtr _buffer);
    }
}
