/// <summary>
/// The texts of the game in the player's language, by key. No language file is loaded in this
/// build, so a key reads as itself.
/// </summary>
public class Localization
{
    public static string Get(string _key, string _category)
    {
        return _key;
    }
}
