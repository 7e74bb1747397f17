/// <summary>A timer that runs a number of ticks (TickRate to a second) from its start.</summary>
public class BuffTimerDuration : BuffTimer
{
	public float Duration;

	public float TickRate;

	public float Elapsed;

	public float TimeLeft
	{
		get
		{
			return this.Duration - this.Elapsed;
		}
	}

	public override bool Expired
	{
		get
		{
			return this.Elapsed >= this.Duration;
		}
	}
}
