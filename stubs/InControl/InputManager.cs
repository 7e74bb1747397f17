// Stand-in for InControl's InputManager (input library): whether the devices' input reaches the game,
// the attached devices and the one used last, and the event for a device that goes away.
using System;
using System.Collections.Generic;

namespace InControl
{
    public static class InputManager
    {
        public static bool Enabled { get; set; } = true;

        public static readonly List<InputDevice> Devices = new List<InputDevice>();

        public static InputDevice ActiveDevice { get; set; } = InputDevice.Null;

        /// <summary>Raised when a device goes away; the devices here stay attached.</summary>
        public static event Action<InputDevice> OnDeviceDetached;
    }
}
