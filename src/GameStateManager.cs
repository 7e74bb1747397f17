/// <summary>
/// Whether a game session runs: set once the server's world is up.
/// </summary>
public class GameStateManager
{
    private bool bGameStarted;

    public void StartGame()
    {
        this.bGameStarted = true;
        GameStats.Set(EnumGameStats.GameState, 1);
    }

    public bool IsGameStarted()
    {
        return this.bGameStarted;
    }
}
