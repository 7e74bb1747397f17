// Stand-in for InControl's Key (input library): the keyboard keys the game binds.
namespace InControl
{
    public enum Key
    {
        None,
        E
    }
}
