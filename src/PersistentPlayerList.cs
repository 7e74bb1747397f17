using System.Collections.Generic;

/// <summary>What the game keeps of the players who entered it, by platform id.</summary>
public class PersistentPlayerList
{
    public Dictionary<string, PersistentPlayerData> Players = new Dictionary<string, PersistentPlayerData>();

    /// <summary>The player's data (made when the player is new), now mapped to the entity.</summary>
    public PersistentPlayerData CreatePlayerData(string _playerId, int _entityId)
    {
        PersistentPlayerData data;
        if (!this.Players.TryGetValue(_playerId, out data))
        {
            data = new PersistentPlayerData { PlayerId = _playerId };
            this.Players[_playerId] = data;
        }
        data.EntityId = _entityId;
        return data;
    }

    public PersistentPlayerData GetPlayerDataFromEntityID(int _entityId)
    {
        foreach (PersistentPlayerData data in this.Players.Values)
        {
            if (data.EntityId == _entityId)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>The player's data is no longer mapped to an entity.</summary>
    public void UnmapPlayer(string _playerId)
    {
        PersistentPlayerData data;
        if (this.Players.TryGetValue(_playerId, out data))
        {
            data.EntityId = -1;
        }
    }

    /// <summary>The player's data, or null for a player who never entered.</summary>
    public PersistentPlayerData GetPlayerData(string _playerId)
    {
        PersistentPlayerData data;
        return _playerId != null && this.Players.TryGetValue(_playerId, out data) ? data : null;
    }
}
