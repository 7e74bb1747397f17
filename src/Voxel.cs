using UnityEngine;

/// <summary>Ray queries against the world's blocks.</summary>
public static class Voxel
{
    private const float kStep = 0.1f;

    /// <summary>
    /// Whether a block stops the ray within _distance: a terrain block or one whose shape fills its
    /// space; air, liquids and open shapes (plants) let it through.
    /// </summary>
    public static bool Raycast(World _world, Ray _ray, float _distance, int _layerMask, int _hitMask, float _radius)
    {
        Vector3 dir = _ray.direction.normalized;
        for (float t = 0f; t <= _distance; t += kStep)
        {
            BlockValue bv = _world.GetBlock(World.worldToBlockPos(_ray.origin + dir * t));
            Block block = Block.list[bv.type];
            if (!bv.isair && block != null && (block.blockMaterial == null || !block.blockMaterial.IsLiquid) && (block.IsTerrain() || block.shape.IsSolidSpace))
            {
                return true;
            }
        }
        return false;
    }
}
