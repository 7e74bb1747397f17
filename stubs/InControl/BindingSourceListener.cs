// Stand-in for InControl's BindingSourceListener (input library): watches the input while an action
// listens for a new binding, and gives the binding once the player has chosen one.
namespace InControl
{
    public interface BindingSourceListener
    {
        void Reset();

        BindingSource Listen(BindingListenOptions _listenOptions, InputDevice _device);
    }
}
