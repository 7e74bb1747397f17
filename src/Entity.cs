using UnityEngine;

/// <summary>
/// Anything that lives in the world: players, zombies, animals, dropped items.
/// </summary>
public class Entity : MonoBehaviour
{
    public int entityId = -1;

    /// <summary>The id of its EntityClass.</summary>
    public int entityClass;

    /// <summary>The id of the player the entity is (-1 for no player).</summary>
    public int belongsPlayerId = -1;

    public Vector3 position;

    /// <summary>Its rotation in euler angles (pitch, yaw, roll).</summary>
    public Vector3 rotation;

    /// <summary>Set when the world takes the entity in (World.SpawnEntityInWorld).</summary>
    public bool Spawned;

    public bool IsDespawned;

    /// <summary>What the entity rides, or null.</summary>
    public Entity AttachedToEntity;

    /// <summary>The motion to apply this tick.</summary>
    public Vector3 motion;

    /// <summary>Whether it flies free of gravity (the editor's fly mode).</summary>
    public DataItem<bool> IsFlyMode = new DataItem<bool>(false);

    /// <summary>The entity's model on its object, if it has one.</summary>
    public EModel emodel;

    /// <summary>Its character controller ran into a collider (ColliderHitCallForward hands it on); kept as the last hit.</summary>
    public ControllerColliderHit LastColliderHit;

    public virtual void OnControllerColliderHit(ControllerColliderHit _hit)
    {
        this.LastColliderHit = _hit;
    }

    /// <summary>The way it faces, level with the ground when unpitched.</summary>
    public Vector3 GetForwardVector()
    {
        return Quaternion.Euler(this.rotation) * Vector3.forward;
    }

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
