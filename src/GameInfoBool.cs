/// <summary>The yes/no values a GameServerInfo holds.</summary>
public enum GameInfoBool
{
    EACEnabled,
    IsDedicated,
    StockSettings,
    StockFiles,
    RequiresMod
}
