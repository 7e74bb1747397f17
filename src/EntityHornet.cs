using UnityEngine;

/// <summary>
/// A flying enemy: it does not fall; its motion, set by its AI, slows by a tenth a tick and stops at
/// blocks that block movement.
/// </summary>
public class EntityHornet : EntityEnemy
{
    protected override void moveEntity()
    {
        if (this.world == null || this.IsDead())
        {
            base.moveEntity();
            return;
        }
        Bounds box = this.boundingBox;
        box.center += this.motion;
        if (this.blocked(box))
        {
            this.motion = Vector3.zero;
        }
        else
        {
            this.position += this.motion;
            this.transform.position = this.position;
        }
        this.motion *= 0.9f;
    }

    /// <summary>Whether the straight way to _target is free of blocks; _distance is its length.</summary>
    protected bool isCourseTraversable(Vector3 _target, out float _distance)
    {
        Vector3 way = _target - this.position;
        _distance = way.magnitude;
        Bounds box = this.boundingBox;
        for (int i = 1; i < _distance; i++)
        {
            box.center += way / _distance;
            if (this.blocked(box))
            {
                return false;
            }
        }
        return true;
    }

    private bool blocked(Bounds _box)
    {
        Vector3i pos = World.worldToBlockPos(_box.center);
        BlockValue bv = this.world.GetBlock(pos);
        return this.world.GetChunkFromWorldPos(pos) == null || Block.list[bv.type].IsMovementBlocked(this.world, pos, bv, BlockFace.None);
    }
}
