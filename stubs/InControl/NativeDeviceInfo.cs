// Stand-in for InControl's NativeDeviceInfo (input library): what the native plug-in reports of a
// device, and the comparisons by which a device that comes back is recognised.
using System.Runtime.InteropServices;

namespace InControl
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct NativeDeviceInfo
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string name;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
        public string location;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string serialNumber;

        public ushort vendorID;

        public ushort productID;

        public uint versionNumber;

        public NativeDeviceDriverType driverType;

        public uint numButtons;

        public uint numAnalogs;

        public bool HasSameVendorID(NativeDeviceInfo _other)
        {
            return this.vendorID == _other.vendorID;
        }

        public bool HasSameProductID(NativeDeviceInfo _other)
        {
            return this.productID == _other.productID;
        }

        public bool HasSameVersionNumber(NativeDeviceInfo _other)
        {
            return this.versionNumber == _other.versionNumber;
        }

        public bool HasSameLocation(NativeDeviceInfo _other)
        {
            return !string.IsNullOrEmpty(this.location) && this.location == _other.location;
        }

        public bool HasSameSerialNumber(NativeDeviceInfo _other)
        {
            return !string.IsNullOrEmpty(this.serialNumber) && this.serialNumber == _other.serialNumber;
        }
    }
}
