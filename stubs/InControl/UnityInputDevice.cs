// Stand-in for InControl's UnityInputDevice (input library): a joystick the engine reports, by its number.
namespace InControl
{
    public class UnityInputDevice : InputDevice
    {
        public int JoystickId;

        public UnityInputDevice(int _joystickId) : base("Joystick " + _joystickId)
        {
            this.JoystickId = _joystickId;
        }
    }
}
