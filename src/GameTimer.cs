/// <summary>
/// The game's tick counter: 20 ticks a second of game time, advanced by the world.
/// </summary>
public class GameTimer
{
    public const int kTicksPerSecond = 20;

    public static GameTimer Instance = new GameTimer();

    /// <summary>The ticks since the game started; a loaded world goes on from its saved ticks.</summary>
    public ulong ticks;

    private double fraction;

    /// <summary>Advances the ticks by the seconds passed.</summary>
    public void updateTimer(float _deltaTime)
    {
        this.fraction += _deltaTime * kTicksPerSecond;
        ulong whole = (ulong)this.fraction;
        this.fraction -= whole;
        this.ticks += whole;
    }
}
