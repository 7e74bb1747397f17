// Stand-in for InControl's NativeInputDeviceProfileList (input library): the class names of the known
// controller profiles; no controller profile ships here.
namespace InControl
{
    public static class NativeInputDeviceProfileList
    {
        public static readonly string[] Profiles = new string[0];
    }
}
