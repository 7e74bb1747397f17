// Stand-in for InControl's BindingSourceType (input library): what kind of input an action was last
// bound to or used through.
namespace InControl
{
    public enum BindingSourceType
    {
        None,
        DeviceBindingSource,
        KeyBindingSource,
        MouseBindingSource,
        UnknownDeviceBindingSource
    }
}
