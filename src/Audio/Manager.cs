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

		/// <summary>Plays a sound only the local player hears; there is no audio output here.</summary>
		public static void PlayInsidePlayerHead(string _soundGroupName, ulong _delay = 0)
		{
		}

		/// <summary>Plays a UI sound at the volume; there is no audio output here.</summary>
		public static void PlayXUiSound(UnityEngine.AudioClip _clip, float _volume)
		{
		}

		/// <summary>Plays a sound at the position for every player near it; there is no audio output here.</summary>
		public static void BroadcastPlayByLocalPlayer(UnityEngine.Vector3 _position, string _soundGroupName)
		{
		}

		public static void Reset()
		{
			audioData.Clear();
		}
	}
}
