// Stand-in for InControl's PlayerActionSet (input library): a named group of actions read from one
// device, with the kind of input used last and the update tick at which that changed. Each set is
// updated by the input manager while it is enabled.
using System.Collections.Generic;

namespace InControl
{
    public class PlayerActionSet
    {
        public readonly List<PlayerAction> Actions = new List<PlayerAction>();

        public BindingListenOptions ListenOptions = new BindingListenOptions();

        public PlayerActionSet()
        {
            InputManager.AttachPlayerActionSet(this);
        }

        public bool Enabled { get; set; } = true;

        public InputDevice Device { get; set; }

        public BindingSourceType LastInputType { get; set; }

        public ulong LastInputTypeChangedTick { get; set; }

        internal void Update(ulong _tick)
        {
            if (!this.Enabled)
            {
                return;
            }
            foreach (PlayerAction action in this.Actions)
            {
                action.Update(_tick, this.Device ?? InputManager.ActiveDevice);
            }
        }
    }
}
