// Stand-in for InControl's PlayerActionSet (input library): a group of actions read from one device.
namespace InControl
{
    public class PlayerActionSet
    {
        public bool Enabled { get; set; } = true;
    }
}
