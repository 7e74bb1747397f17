/// <summary>The number values a GameServerInfo holds.</summary>
public enum GameInfoInt
{
    Port,
    ZombiesRun,
    GameDifficulty,
    EnemyDifficulty
}
