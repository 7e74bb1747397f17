// Stand-in for InControl's BindingSource (input library): an input an action is bound to, read from a device.
namespace InControl
{
    public abstract class BindingSource
    {
        public abstract string Name { get; }

        public abstract BindingSourceType BindingSourceType { get; }

        /// <summary>Whether the input is held now.</summary>
        public abstract bool GetState(InputDevice _device);
    }
}
