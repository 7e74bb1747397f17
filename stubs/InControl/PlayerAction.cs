// Stand-in for InControl's PlayerAction (input library): one action of a set, such as "submit", with the
// bindings that trigger it. Its state follows what the input reports each update: pressed now, and
// released since the last one. Nothing is pressed here unless the input reports it.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
    public class PlayerAction
    {
        public readonly string Name;

        private readonly List<BindingSource> bindings = new List<BindingSource>();

        public PlayerAction(string _name, PlayerActionSet _owner)
        {
            this.Name = _name;
        }

        public bool IsPressed { get; private set; }

        public bool WasReleased { get; private set; }

        /// <summary>Takes the input's state for this update.</summary>
        public void UpdateWithState(bool _pressed)
        {
            this.WasReleased = !_pressed && this.IsPressed;
            this.IsPressed = _pressed;
        }

        public ReadOnlyCollection<BindingSource> Bindings
        {
            get { return bindings.AsReadOnly(); }
        }

        public void AddDefaultBinding(Key _key)
        {
            bindings.Add(new KeyBindingSource(_key));
        }
    }
}
