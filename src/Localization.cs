using System.Collections.Generic;

/// <summary>
/// The game's texts by key, in the loaded language. A key with no text stands for itself.
/// </summary>
public class Localization
{
    /// <summary>The table the quest and journal texts are read from.</summary>
    public static string QuestPrefix = "quest";

    /// <summary>The loaded texts; every table shares it.</summary>
    public static Dictionary<string, string> dictionary = new Dictionary<string, string>();

    public static string Get(string _key, bool _caseInsensitive)
    {
        string text;
        return Localization.dictionary.TryGetValue(_key, out text) ? text : _key;
    }

    public static bool Exists(string _key)
    {
        return _key != null && dictionary.ContainsKey(_key);
    }

    public static string Get(string _key)
    {
        return Localization.Get(_key, false);
    }

    public static string Get(string _key, string _table)
    {
        return Localization.Get(_key, false);
    }
}
