// Stand-in for InControl's NativeInputDevice (input library): a device the native plug-in reported, by
// its handle, with what the plug-in told of it and the profile it matched.
namespace InControl
{
    public class NativeInputDevice : InputDevice
    {
        public NativeInputDevice() : base("Native Device")
        {
        }

        public uint Handle { get; private set; }

        public NativeDeviceInfo Info { get; private set; }

        public NativeInputDeviceProfile Profile { get; private set; }

        public void Initialize(uint _deviceHandle, NativeDeviceInfo _deviceInfo, NativeInputDeviceProfile _deviceProfile)
        {
            this.Handle = _deviceHandle;
            this.Info = _deviceInfo;
            this.Profile = _deviceProfile;
            this.Name = string.IsNullOrEmpty(_deviceInfo.name) ? "Unknown Device" : _deviceInfo.name;
        }
    }
}
