// Stand-in for InControl's NativeDeviceDriverType (input library): how the plug-in talks to a device.
namespace InControl
{
    public enum NativeDeviceDriverType : ushort
    {
        Unknown,
        HID,
        USB,
        Bluetooth,
        XInput,
        DirectInput,
        RawInput
    }
}
