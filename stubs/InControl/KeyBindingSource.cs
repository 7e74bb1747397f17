// Stand-in for InControl's KeyBindingSource (input library): a key of the keyboard bound to an action.
namespace InControl
{
    public class KeyBindingSource : BindingSource
    {
        private readonly Key key;

        public KeyBindingSource(Key _key)
        {
            key = _key;
        }

        public override string Name
        {
            get { return key.ToString(); }
        }
    }
}
