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

		/// <summary>The sounds broadcast to the players, by name, in order; nothing is heard here.</summary>
		public static readonly List<string> Broadcast = new List<string>();

		/// <summary>Plays a sound every player hears.</summary>
		public static void BroadcastPlay(string _soundGroupName)
		{
			Broadcast.Add(_soundGroupName);
		}

		/// <summary>Plays a sound at the position, started by the local player, that every player near hears.</summary>
		public static void BroadcastPlayByLocalPlayer(UnityEngine.Vector3 _position, string _soundGroupName)
		{
			Broadcast.Add(_soundGroupName);
		}

		public static void Reset()
		{
			audioData.Clear();
			Broadcast.Clear();
		}
	}
}
