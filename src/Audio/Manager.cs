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

		/// <summary>
		/// The sounds started at a position and not stopped there. The headless game has no audio
		/// output: keeping them is all that playing them does.
		/// </summary>
		public static List<KeyValuePair<UnityEngine.Vector3, string>> Playing = new List<KeyValuePair<UnityEngine.Vector3, string>>();

		public static void BroadcastPlay(UnityEngine.Vector3 _position, string _soundGroupName)
		{
			Playing.Add(new KeyValuePair<UnityEngine.Vector3, string>(_position, _soundGroupName));
		}

		public static void BroadcastStop(UnityEngine.Vector3 _position, string _soundGroupName)
		{
			Playing.Remove(new KeyValuePair<UnityEngine.Vector3, string>(_position, _soundGroupName));
		}

		/// <summary>A sound the local player makes, for everyone near.</summary>
		public static void BroadcastPlayByLocalPlayer(UnityEngine.Vector3 _position, string _soundGroupName)
		{
			BroadcastPlay(_position, _soundGroupName);
		}

		/// <summary>Plays a sound only the local player hears; there is no audio output here.</summary>
		public static void PlayInsidePlayerHead(string _soundGroupName, ulong _delay = 0)
		{
		}

		/// <summary>Plays a UI sound at the volume; there is no audio output here.</summary>
		public static void PlayXUiSound(UnityEngine.AudioClip _clip, float _volume)
		{
		}

		/// <summary>Plays a sound every player hears; there is no audio output here.</summary>
		public static void BroadcastPlay(string _soundGroupName)
		{
		}

		public static void Reset()
		{
			audioData.Clear();
		}
	}
}
