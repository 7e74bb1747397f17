/// <summary>A timer in world time: it runs a number of world ticks (1000 an hour) from its start.</summary>
public class BuffTimerScheduled : BuffTimer
{
	public int Duration;

	public ulong StartTime;

	public int TimeLeft
	{
		get
		{
			ulong now = GameManager.Instance.World.worldTime;
			return now >= this.StartTime + (ulong)this.Duration ? 0 : (int)(this.StartTime + (ulong)this.Duration - now);
		}
	}

	public override bool Expired
	{
		get
		{
			return this.TimeLeft <= 0;
		}
	}
}
