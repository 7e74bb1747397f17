using System.IO;
using UnityEngine;

/// <summary>What makes an entity: its class, id, place and turn, and the player it belongs to.</summary>
public class EntityCreationData
{
    /// <summary>The entity's class; a player's by default.</summary>
    public int entityClass = EntityClass.FromString(new PlayerProfile().EntityClassName);
    public int id = -1;
    public Vector3 pos;
    public Vector3 rot;
    /// <summary>The entity id of the player the entity belongs to, or -1.</summary>
    public int belongsPlayerId = -1;

    /// <summary>Saved entity data (the biomes a player discovered) and the version it was read at.</summary>
    public byte[] entityData;

    public int readFileVersion;

    public PlayerProfile playerProfile;

    public string skinTexture;

    public void read(BinaryReader _br, bool _bNetworkRead)
    {
        this.entityClass = _br.ReadInt32();
        this.id = _br.ReadInt32();
        this.pos = NetworkUtils.ReadVector3(_br);
        this.rot = NetworkUtils.ReadVector3(_br);
        this.belongsPlayerId = _br.ReadInt32();
    }

    public void write(BinaryWriter _bw, bool _bNetworkWrite)
    {
        _bw.Write(this.entityClass);
        _bw.Write(this.id);
        NetworkUtils.Write(_bw, this.pos);
        NetworkUtils.Write(_bw, this.rot);
        _bw.Write(this.belongsPlayerId);
    }
}
