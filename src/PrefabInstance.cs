using UnityEngine;

/// <summary>A prefab placed in the world: which, where its box lies, and its quarter turns.</summary>
public class PrefabInstance
{
    public int id;

    /// <summary>The prefab placed; null on a client, which knows the placement only.</summary>
    public Prefab prefab;

    /// <summary>The prefab's name, which its files are named after.</summary>
    public string filename;

    public Vector3i boundingBoxPosition;

    public Vector3i boundingBoxSize;

    public byte rotation;

    /// <summary>How far the prefab's distant mesh is raised (on a client, where the prefab is not known).</summary>
    public float yOffsetOfPrefab;

    public PrefabInstance(int _id, string _filename, Vector3i _position, Vector3i _size, byte _rotation, Prefab _prefab, float _yOffsetOfPrefab)
    {
        this.id = _id;
        this.filename = _filename;
        this.boundingBoxPosition = _position;
        this.boundingBoxSize = _size;
        this.rotation = _rotation;
        this.prefab = _prefab;
        this.yOffsetOfPrefab = _yOffsetOfPrefab;
    }

    /// <summary>The box the prefab takes.</summary>
    public Bounds GetAABB()
    {
        Vector3 size = new Vector3(this.boundingBoxSize.x, this.boundingBoxSize.y, this.boundingBoxSize.z);
        return new Bounds(this.boundingBoxPosition.ToVector3() + size * 0.5f, size);
    }
}
