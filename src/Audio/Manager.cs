using System.Collections.Generic;

namespace Audio
{
	/// <summary>
	/// The game's sounds by name, as sounds.xml defines them. No sound is played here: the
	/// headless game has no audio output.
	/// </summary>
	public static class Manager
	{
		public static Dictionary<string, XmlData> audioData = new Dictionary<string, XmlData>();

		public static void Reset()
		{
			audioData.Clear();
		}
	}
}
