using System.Collections.Generic;

/// <summary>What the server keeps of a player beyond a session: the player's platform id.</summary>
public class PersistentPlayerData
{
    public string PlayerId;

    /// <summary>The players this player lets use what it owns.</summary>
    public HashSet<string> ACL;
}
