namespace Audio
{
	/// <summary>
	/// How far a sound is heard, in metres.
	/// </summary>
	public class NoiseData
	{
		public float range;
	}
}
