/// <summary>
/// A player's saved state, written to the save game.
/// </summary>
public class PlayerDataFile
{
}
