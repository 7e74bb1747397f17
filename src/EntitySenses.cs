using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What an entity sees, worked out once a tick per other entity: within its sight range and with no
/// block between the heads. ClearIfExpired forgets the answers at the start of a new tick.
/// </summary>
public class EntitySenses
{
    private EntityAlive entity;

    private Dictionary<int, bool> seen = new Dictionary<int, bool>();

    private int tick = -1;

    public EntitySenses(EntityAlive _entity)
    {
        this.entity = _entity;
    }

    public void ClearIfExpired()
    {
        if (this.tick != Time.frameCount)
        {
            this.tick = Time.frameCount;
            this.seen.Clear();
        }
    }

    public bool CanSee(EntityAlive _other)
    {
        bool result;
        if (!this.seen.TryGetValue(_other.entityId, out result))
        {
            result = this.entity.CanSee(_other.getHeadPosition());
            this.seen[_other.entityId] = result;
        }
        return result;
    }
}
