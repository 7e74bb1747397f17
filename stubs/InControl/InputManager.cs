// Stand-in for InControl's InputManager (input library): whether the devices' input reaches the game,
// the attached devices and the one used last, and the event raised when a device goes away.
using System;
using System.Collections.Generic;

namespace InControl
{
    public static class InputManager
    {
        public static bool Enabled { get; set; } = true;

        public static readonly List<InputDevice> Devices = new List<InputDevice>();

        public static InputDevice ActiveDevice { get; set; } = InputDevice.Null;

        public static event Action<InputDevice> OnDeviceDetached;

        public static void DetachDevice(InputDevice _device)
        {
            if (Devices.Remove(_device) && OnDeviceDetached != null)
            {
                OnDeviceDetached(_device);
            }
        }
    }
}
