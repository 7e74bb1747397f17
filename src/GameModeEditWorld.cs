/// <summary>The game mode of the world editor, named in GamePrefs' GameMode when a world is opened for editing.</summary>
public class GameModeEditWorld
{
}
