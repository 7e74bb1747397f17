using System.Collections.Generic;

/// <summary>
/// What is known of a game server: its address, its settings and the password to join it with. A
/// value never set reads as empty, 0 or false.
/// </summary>
public class GameServerInfo
{
    private readonly Dictionary<GameInfoString, string> strings = new Dictionary<GameInfoString, string>();
    private readonly Dictionary<GameInfoInt, int> ints = new Dictionary<GameInfoInt, int>();
    private readonly Dictionary<GameInfoBool, bool> bools = new Dictionary<GameInfoBool, bool>();
    private string password;

    public string GetValue(GameInfoString _key)
    {
        string value;
        return this.strings.TryGetValue(_key, out value) ? value : string.Empty;
    }

    public int GetValue(GameInfoInt _key)
    {
        int value;
        return this.ints.TryGetValue(_key, out value) ? value : 0;
    }

    public bool GetValue(GameInfoBool _key)
    {
        bool value;
        return this.bools.TryGetValue(_key, out value) && value;
    }

    public void SetValue(GameInfoString _key, string _value)
    {
        this.strings[_key] = _value;
    }

    public void SetValue(GameInfoInt _key, int _value)
    {
        this.ints[_key] = _value;
    }

    public void SetValue(GameInfoBool _key, bool _value)
    {
        this.bools[_key] = _value;
    }

    /// <summary>Keeps the password the connection to this server sends.</summary>
    public void SavePassword(string _password)
    {
        this.password = _password;
    }

    public string GetPassword()
    {
        return this.password;
    }
}
