/// <summary>
/// The kinds of message the game shows its players.
/// </summary>
public enum EnumGameMessages
{
    Chat
}
