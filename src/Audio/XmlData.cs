using System.Collections.Generic;

namespace Audio
{
	/// <summary>
	/// One sound from sounds.xml: its clips and the noise it makes.
	/// </summary>
	public class XmlData
	{
		public List<string> clips = new List<string>();

		public NoiseData noiseData;
	}
}
