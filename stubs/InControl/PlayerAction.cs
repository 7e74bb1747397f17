// Stand-in for InControl's PlayerAction (input library): one action of a set, such as "submit". Nothing
// is pressed here unless the input reports it, and no input does.
namespace InControl
{
    public class PlayerAction
    {
        public readonly string Name;

        public PlayerAction(string _name, PlayerActionSet _owner)
        {
            this.Name = _name;
        }

        public bool IsPressed { get; private set; }

        public bool WasReleased { get; private set; }
    }
}
