// Stand-in for InControl's BindingListenOptions (input library): which inputs an action listening for a
// binding accepts.
namespace InControl
{
    public class BindingListenOptions
    {
        public bool IncludeKeys = true;

        public bool IncludeMouseButtons = true;

        public bool IncludeMouseScrollWheel = true;
    }
}
