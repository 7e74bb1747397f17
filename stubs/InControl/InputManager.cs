// Stand-in for InControl's InputManager (input library): whether the devices' input reaches the game,
// the attached devices and the one used last, the device managers that look for devices (the native
// one only where the platform and its plug-in support it), and the action sets it updates each tick.
using System;
using System.Collections.Generic;

namespace InControl
{
    public static class InputManager
    {
        public static bool Enabled { get; set; } = true;

        public static readonly List<InputDevice> Devices = new List<InputDevice>();

        public static InputDevice ActiveDevice { get; set; } = InputDevice.Null;

        public static bool NativeInputEnableXInput = true;

        public static bool NativeInputPreventSleep;

        public static int NativeInputUpdateRate;

        private static readonly List<InputDeviceManager> deviceManagers = new List<InputDeviceManager>();

        private static readonly List<WeakReference> playerActionSets = new List<WeakReference>();

        private static ulong currentTick;

        public static event Action<InputDevice> OnDeviceAttached;

        public static event Action<InputDevice> OnDeviceDetached;

        public static ulong CurrentTick
        {
            get { return currentTick; }
        }

        /// <summary>The device managers at work; the native one is there only where its plug-in loaded.</summary>
        public static IList<InputDeviceManager> DeviceManagers
        {
            get { return deviceManagers.AsReadOnly(); }
        }

        public static void AddDeviceManager<T>() where T : InputDeviceManager, new()
        {
            if (!deviceManagers.Exists(_m => _m is T))
            {
                deviceManagers.Add(new T());
            }
        }

        public static void AttachDevice(InputDevice _device)
        {
            if (Devices.Contains(_device))
            {
                return;
            }
            Devices.Add(_device);
            OnDeviceAttached?.Invoke(_device);
        }

        public static void DetachDevice(InputDevice _device)
        {
            if (!Devices.Remove(_device))
            {
                return;
            }
            if (ActiveDevice == _device)
            {
                ActiveDevice = InputDevice.Null;
            }
            OnDeviceDetached?.Invoke(_device);
        }

        internal static void AttachPlayerActionSet(PlayerActionSet _set)
        {
            lock (playerActionSets)
            {
                playerActionSets.RemoveAll(_r => !_r.IsAlive);
                playerActionSets.Add(new WeakReference(_set));
            }
        }

        /// <summary>Set up by the manager component: the native devices are looked for when asked and where the platform allows.</summary>
        internal static void SetupInternal(bool _enableNativeInput)
        {
            if (_enableNativeInput)
            {
                LibraryTypes.Find("InControl.NativeInputDeviceManager").GetMethod("Enable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, null);
            }
        }

        internal static void UpdateInternal(float _deltaTime)
        {
            currentTick++;
            foreach (InputDeviceManager manager in deviceManagers.ToArray())
            {
                manager.Update(currentTick, _deltaTime);
            }
            List<WeakReference> sets;
            lock (playerActionSets)
            {
                sets = new List<WeakReference>(playerActionSets);
            }
            foreach (WeakReference reference in sets)
            {
                PlayerActionSet set = reference.Target as PlayerActionSet;
                if (set != null)
                {
                    set.Update(currentTick);
                }
            }
        }

        internal static void ResetInternal()
        {
            foreach (InputDeviceManager manager in deviceManagers)
            {
                manager.Destroy();
            }
            deviceManagers.Clear();
            Devices.Clear();
            ActiveDevice = InputDevice.Null;
        }
    }
}
