// Stand-in for InControl's InputDevice (input library): a controller, keyboard or mouse; Null stands for
// none.
namespace InControl
{
    public class InputDevice
    {
        public static readonly InputDevice Null = new InputDevice("None");

        public string Name;

        public InputDevice(string _name)
        {
            this.Name = _name;
        }
    }
}
