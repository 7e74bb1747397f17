// Stand-in for InControl's PlayerAction (input library): one action of a set, such as "submit", with
// the inputs it is bound to. Each update of its set reads them: it is pressed while any is held, and
// knows whether it went down or up in that update. While it listens for a binding, the set's listen
// options and the library's listeners watch the input; the binding found is added.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace InControl
{
    public class PlayerAction
    {
        public readonly string Name;

        public readonly PlayerActionSet Owner;

        private readonly List<BindingSource> bindings = new List<BindingSource>();

        private List<BindingSourceListener> listeners;

        public PlayerAction(string _name, PlayerActionSet _owner)
        {
            this.Name = _name;
            this.Owner = _owner;
            _owner.Actions.Add(this);
        }

        public bool IsPressed { get; private set; }

        public bool WasPressed { get; private set; }

        public bool WasReleased { get; private set; }

        public bool IsListeningForBinding
        {
            get { return this.listeners != null; }
        }

        public ReadOnlyCollection<BindingSource> Bindings
        {
            get { return this.bindings.AsReadOnly(); }
        }

        public void AddDefaultBinding(Key _key)
        {
            this.AddBinding(new KeyBindingSource(_key));
        }

        public bool AddBinding(BindingSource _binding)
        {
            if (_binding == null || this.bindings.Exists(_b => _b.Name == _binding.Name && _b.BindingSourceType == _binding.BindingSourceType))
            {
                return false;
            }
            this.bindings.Add(_binding);
            return true;
        }

        /// <summary>Starts listening: the keys (the library's key listener) and the mouse (its mouse listener).</summary>
        public void ListenForBinding()
        {
            this.listeners = new List<BindingSourceListener> { new KeyBindingSourceListener(), (BindingSourceListener)System.Activator.CreateInstance(LibraryTypes.Find("InControl.MouseBindingSourceListener")) };
            foreach (BindingSourceListener listener in this.listeners)
            {
                listener.Reset();
            }
        }

        public void StopListeningForBinding()
        {
            this.listeners = null;
        }

        internal void Update(ulong _tick, InputDevice _device)
        {
            if (this.listeners != null)
            {
                foreach (BindingSourceListener listener in this.listeners)
                {
                    BindingSource found = listener.Listen(this.Owner.ListenOptions, _device);
                    if (found != null)
                    {
                        this.AddBinding(found);
                        this.listeners = null;
                        this.Owner.LastInputType = found.BindingSourceType;
                        this.Owner.LastInputTypeChangedTick = _tick;
                        break;
                    }
                }
                this.WasPressed = this.WasReleased = this.IsPressed = false;
                return;
            }
            bool state = this.bindings.Exists(_b => _b.GetState(_device));
            this.WasPressed = state && !this.IsPressed;
            this.WasReleased = !state && this.IsPressed;
            this.IsPressed = state;
        }
    }
}
