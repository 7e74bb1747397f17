using UnityEngine;

/// <summary>
/// Base of the director parts that send hordes: where a horde gathers before it goes for a target.
/// AIDirectorChunkEventComponent derives from it.
/// </summary>
public abstract class AIDirectorHordeComponent : AIDirectorComponent
{
    /// <summary>A point on the ground 30 to 50 blocks from the target, in a loaded chunk; false when none is found.</summary>
    protected bool FindHordeTargets(Vector3 _targetPos, out Vector3 _hordePos)
    {
        return this.Director.World.GetRandomSpawnPositionMinMaxToPosition(_targetPos, 30, 50, false, out _hordePos);
    }
}
