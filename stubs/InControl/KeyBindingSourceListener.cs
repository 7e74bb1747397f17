// Stand-in for InControl's KeyBindingSourceListener (input library): takes the first key of the key
// table that is pressed, and gives it once it is released.
namespace InControl
{
    public class KeyBindingSourceListener : BindingSourceListener
    {
        private Key key = Key.None;

        public void Reset()
        {
            this.key = Key.None;
        }

        public BindingSource Listen(BindingListenOptions _listenOptions, InputDevice _device)
        {
            if (!_listenOptions.IncludeKeys)
            {
                return null;
            }
            if (this.key != Key.None)
            {
                if (KeyTable.IsPressed(this.key))
                {
                    return null;
                }
                KeyBindingSource result = new KeyBindingSource(this.key);
                this.Reset();
                return result;
            }
            this.key = KeyTable.FirstPressed();
            return null;
        }
    }
}
