/// <summary>The text values a GameServerInfo holds.</summary>
public enum GameInfoString
{
    IP
}
