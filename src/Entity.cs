using UnityEngine;

/// <summary>
/// Anything that lives in the world: players, zombies, animals, dropped items.
/// </summary>
public class Entity : MonoBehaviour
{
    public int entityId = -1;

    public EntityType entityType;

    /// <summary>On the server: the entity of a player who plays on a client.</summary>
    public bool isEntityRemote;

    /// <summary>The id of its EntityClass.</summary>
    public int entityClass;

    public Vector3 position;

    /// <summary>Set when the world takes the entity in (World.SpawnEntityInWorld).</summary>
    public bool Spawned;

    public bool IsDespawned;

    /// <summary>What the entity rides, or null.</summary>
    public Entity AttachedToEntity;

    public Vector3 GetPosition()
    {
        return this.position;
    }

    public virtual void SetPosition(Vector3 _pos)
    {
        this.position = _pos;
    }

    /// <summary>The tile entity that the entity carries (a vehicle's storage); plain entities carry none.</summary>
    public virtual TileEntity GetTileEntity()
    {
        return null;
    }

    public bool IsSpawned()
    {
        return this.Spawned;
    }

    /// <summary>Only living entities die; see EntityAlive.</summary>
    public virtual bool IsDead()
    {
        return false;
    }

    public float GetDistanceSq(Vector3 _pos)
    {
        return (this.position - _pos).sqrMagnitude;
    }

    public float GetDistanceSq(Entity _other)
    {
        return this.GetDistanceSq(_other.position);
    }
}
