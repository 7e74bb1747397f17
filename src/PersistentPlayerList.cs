using System.Collections.Generic;

/// <summary>What the server keeps of the players who entered its game, by platform id.</summary>
public class PersistentPlayerList
{
    public Dictionary<string, PersistentPlayerData> Players = new Dictionary<string, PersistentPlayerData>();

    /// <summary>The player's data, or null for a player who never entered.</summary>
    public PersistentPlayerData GetPlayerData(string _playerId)
    {
        PersistentPlayerData data;
        return _playerId != null && this.Players.TryGetValue(_playerId, out data) ? data : null;
    }
}
