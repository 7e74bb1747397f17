using UnityEngine;

/// <summary>
/// A sleeper spawn point of a prefab ("Class" Sleeper): the pose a sleeper takes there ("Pose"),
/// where it looks, and the walk types it does not take ("ExcludeWalkType", comma separated).
/// </summary>
public class BlockSleeper : Block
{
    public int pose;

    public Vector3 look = Vector3.forward;

    private int[] excludedWalkTypes = new int[0];

    public override void Init(int _id, string _name)
    {
        base.Init(_id, _name);
        this.pose = this.Properties.Contains("Pose") ? (int)this.Properties.GetFloat("Pose") : 0;
        string value;
        if (this.Properties.Values.TryGetValue("ExcludeWalkType", out value))
        {
            this.excludedWalkTypes = System.Array.ConvertAll(value.Split(','), int.Parse);
        }
    }

    /// <summary>A sleeper takes no room: it lies where the block is.</summary>
    public override bool IsMovementBlocked(WorldBase _world, Vector3i _blockPos, BlockValue _blockValue, BlockFace _face)
    {
        return false;
    }

    /// <summary>The yaw of the block's rotation: a quarter turn a step.</summary>
    public float GetSleeperRotation(BlockValue _blockValue)
    {
        return (_blockValue.rotation & 3) * 90f;
    }

    public bool ExcludesWalkType(int _walkType)
    {
        return System.Array.IndexOf(this.excludedWalkTypes, _walkType) >= 0;
    }
}
