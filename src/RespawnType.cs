/// <summary>
/// Why a player (re)appears in the world.
/// </summary>
public enum RespawnType
{
    NewGame,
    LoadedGame,
    Teleport
}
