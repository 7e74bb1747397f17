// Stand-in for InControl's BindingSource (input library): an input that triggers an action, by its name.
namespace InControl
{
    public abstract class BindingSource
    {
        public abstract string Name { get; }
    }
}
