using System.Collections.Generic;

/// <summary>
/// The game's texts by key. Keys with no text give the key itself.
/// </summary>
public static class Localization
{
	/// <summary>The table the quest and journal texts are read from.</summary>
	public static string QuestPrefix = "quest";

	/// <summary>The loaded texts; every table shares it.</summary>
	public static Dictionary<string, string> dictionary = new Dictionary<string, string>();

	public static string Get(string _key, string _table)
	{
		string text;
		return dictionary.TryGetValue(_key, out text) ? text : _key;
	}
}
