/// <summary>How long a buff or a stat change lasts; Null stands for no limit.</summary>
public class BuffTimer
{
	public static readonly BuffTimer Null = new BuffTimer();

	public virtual bool Expired
	{
		get
		{
			return false;
		}
	}
}
