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

    /// <summary>The id of the player the entity is (-1 for no player).</summary>
    public int belongsPlayerId = -1;

    public Vector3 position;

    /// <summary>Pitch (x) and yaw (y) in degrees; yaw 0 faces +z, 90 faces +x.</summary>
    public Vector3 rotation;

    /// <summary>The movement of one tick.</summary>
    public Vector3 motion;

    public bool onGround;

    public bool isCollidedHorizontally;

    /// <summary>The world the entity is in; set when the world takes it in.</summary>
    public World world;

    /// <summary>Set when the world takes the entity in (World.SpawnEntityInWorld).</summary>
    public bool Spawned;

    public bool IsDespawned;

    /// <summary>What the entity rides, or null.</summary>
    public Entity AttachedToEntity;

    /// <summary>What spawned the entity.</summary>
    private EnumSpawnerSource spawnerSource;

    public void SetSpawnerSource(EnumSpawnerSource _spawnerSource)
    {
        this.spawnerSource = _spawnerSource;
    }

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
        this.transform.position = _pos;
    }

    public void SetRotation(Vector3 _rot)
    {
        this.rotation = _rot;
    }

    /// <summary>The box the entity fills: its collider's, else a 0.6 x 1.8 box standing on its position.</summary>
    public Bounds boundingBox
    {
        get
        {
            BoxCollider box = this.GetComponent<BoxCollider>();
            if (box == null)
            {
                return new Bounds(this.position + new Vector3(0f, 0.9f, 0f), new Vector3(0.6f, 1.8f, 0.6f));
            }
            return new Bounds(this.position + box.center, box.size);
        }
    }

    public float GetDistance(Entity _other)
    {
        return Mathf.Sqrt(this.GetDistanceSq(_other));
    }

    /// <summary>Sets the entity up from its class once the factory made it.</summary>
    public virtual void Init(int _entityClass)
    {
        this.entityClass = _entityClass;
    }

    /// <summary>One tick of the entity, run by the world each frame.</summary>
    public virtual void OnUpdateEntity()
    {
    }

    /// <summary>The entity leaves the world as its chunk unloads.</summary>
    public virtual void OnEntityUnload()
    {
        Object.Destroy(this.gameObject);
    }

    /// <summary>The world removes it on its next tick.</summary>
    public void MarkToUnload()
    {
        this.markedForUnload = true;
    }

    public bool markedForUnload;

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
