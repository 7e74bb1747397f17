using UnityEngine;

/// <summary>
/// Rays through the world's blocks: a walk from cell to cell along the ray (all blocks lie on one
/// layer, which any mask but 0 includes). A hit is a block that blocks movement; HitBlockPos and
/// HitDistance tell where the last ray met it.
/// </summary>
public static class Voxel
{
    public static Vector3i HitBlockPos;

    public static float HitDistance;

    /// <summary>The same ray; the hit mask names no other kind of hit here.</summary>
    public static bool Raycast(World _world, Ray _ray, float _distance, int _layerMask, int _hitMask, float _radius)
    {
        return Raycast(_world, _ray, _distance, _layerMask, _radius);
    }

    public static bool Raycast(World _world, Ray _ray, float _distance, int _layerMask, float _radius)
    {
        if (_world == null || _layerMask == 0)
        {
            return false;
        }
        Vector3 origin = _ray.origin;
        Vector3 dir = _ray.direction;
        Vector3i cell = World.worldToBlockPos(origin);
        int[] step = new int[3];
        float[] next = new float[3];
        float[] delta = new float[3];
        for (int i = 0; i < 3; i++)
        {
            step[i] = dir[i] > 0f ? 1 : -1;
            float c = i == 0 ? cell.x : i == 1 ? cell.y : cell.z;
            delta[i] = dir[i] == 0f ? float.MaxValue : Mathf.Abs(1f / dir[i]);
            next[i] = dir[i] == 0f ? float.MaxValue : ((dir[i] > 0f ? c + 1f : c) - origin[i]) / dir[i];
        }
        float travelled = 0f;
        while (travelled <= _distance)
        {
            BlockValue bv = _world.GetBlock(cell);
            if (!bv.isair && Block.list[bv.type].IsMovementBlocked(_world, cell, bv, BlockFace.None))
            {
                HitBlockPos = cell;
                HitDistance = travelled;
                return true;
            }
            int axis = next[0] < next[1] ? (next[0] < next[2] ? 0 : 2) : (next[1] < next[2] ? 1 : 2);
            travelled = next[axis];
            next[axis] += delta[axis];
            if (axis == 0)
            {
                cell.x += step[0];
            }
            else if (axis == 1)
            {
                cell.y += step[1];
            }
            else
            {
                cell.z += step[2];
            }
        }
        return false;
    }
}
