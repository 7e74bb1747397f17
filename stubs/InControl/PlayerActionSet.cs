// Stand-in for InControl's PlayerActionSet (input library): a named group of actions read from one
// device, with the kind of input used last and the update tick at which that changed.
namespace InControl
{
    public class PlayerActionSet
    {
        public bool Enabled { get; set; } = true;

        public InputDevice Device { get; set; }

        public BindingSourceType LastInputType { get; set; }

        public ulong LastInputTypeChangedTick { get; set; }
    }
}
