using UnityEngine;

/// <summary>
/// A shape made of fixed vertices in its unit cell, turned about the cell's centre by the block's rotation.
/// </summary>
public abstract class BlockShapeRotatedAbstract : BlockShape
{
    protected Vector3[] vertices;

    protected abstract void createVertices();

    public override void Init(Block _block)
    {
        base.Init(_block);
        this.createVertices();
    }

    /// <summary>The vertices turned by the block's rotation about the cell's centre and moved to _drawPos.</summary>
    public Vector3[] rotateVertices(Vector3[] _vertices, Vector3 _drawPos, BlockValue _blockValue)
    {
        Quaternion rotation = this.GetRotation(_blockValue);
        Vector3 centre = new Vector3(0.5f, 0.5f, 0.5f);
        Vector3[] turned = new Vector3[_vertices.Length];
        for (int i = 0; i < _vertices.Length; i++)
        {
            turned[i] = rotation * (_vertices[i] - centre) + centre + _drawPos;
        }
        return turned;
    }
}
