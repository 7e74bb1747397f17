// Stand-in for InControl's InputManager (input library): whether the devices' input reaches the game.
namespace InControl
{
    public static class InputManager
    {
        public static bool Enabled { get; set; } = true;
    }
}
