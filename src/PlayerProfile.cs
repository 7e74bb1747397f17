/// <summary>
/// How a player looks: chosen in the profile editor and sent when the player spawns.
/// </summary>
public class PlayerProfile
{
}
