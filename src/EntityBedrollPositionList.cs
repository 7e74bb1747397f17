/*
 * Keeps an entity's list of sleeping bag block positions and mirrors additions and removals onto
 * the world map. Add and Remove flag player stats as changed only for a local entity, while Clear
 * empties only the list.
 */
using System.Collections.Generic;

public class EntityBedrollPositionList
{
    private EntityAlive entity;
    private List<Vector3i> list = new List<Vector3i>();

    public EntityBedrollPositionList(EntityAlive _e)
    {
        entity = _e;
    }

    public void Add(Vector3i _pos)
    {
        list.Add(_pos);
        entity.bPlayerStatsChanged = !entity.isEntityRemote;
        entity.world.ObjectOnMapAdd(new MapObjectSleepingBag(_pos.ToVector3(), entity));
    }

    public bool Remove(Vector3i _pos)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].Equals(_pos))
            {
                // The map object is removed by type and entity id rather than by position, and
                // only the first matching list entry is dropped.
                entity.world.ObjectOnMapRemove(EnumMapObjectType.SleepingBag, entity.entityId);
                list.RemoveAt(i);
                entity.bPlayerStatsChanged = !entity.isEntityRemote;
                return true;
            }
        }
        return false;
    }

    public void Clear()
    {
        list.Clear();
    }

    public int Count
    {
        get
        {
            return list.Count;
        }
    }

    public Vector3i this[int _idx]
    {
        get
        {
            return list[_idx];
        }
    }

    public Vector3i[] GetCopy()
    {
        // Returns null rather than an empty array when the list is empty.
        return list.Count <= 0 ? null : list.ToArray();
    }
}
