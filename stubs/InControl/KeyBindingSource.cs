// Stand-in for InControl's KeyBindingSource (input library): a binding to a key, held while any of the
// engine keys that the library's key table lists for it is held.
namespace InControl
{
    public class KeyBindingSource : BindingSource
    {
        public readonly Key Control;

        public KeyBindingSource(Key _key)
        {
            this.Control = _key;
        }

        public override string Name
        {
            get { return this.Control.ToString(); }
        }

        public override BindingSourceType BindingSourceType
        {
            get { return BindingSourceType.KeyBindingSource; }
        }

        public override bool GetState(InputDevice _device)
        {
            return KeyTable.IsPressed(this.Control);
        }
    }
}
