// Stand-in for InControl's PlayerAction (input library): one action of a set with the bindings that
// trigger it.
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
