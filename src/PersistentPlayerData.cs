using System.Collections.Generic;

/// <summary>What the game keeps of a player beyond a session: its platform id, its entity and the players it lets use what it owns (its ACL).</summary>
public class PersistentPlayerData
{
    public string PlayerId;

    public int EntityId = -1;

    public HashSet<string> ACL = new HashSet<string>();

    public void AddPlayerToACL(string _playerId)
    {
        this.ACL.Add(_playerId);
    }
}
