/*
 * Carries the prefab instances around a player to its client: the server builds it from prefabs
 * keyed by id, write and read keep the same field order, and ProcessPackage turns the list back
 * into a dictionary by id for the prefab LOD manager.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>The prefabs around a player that its client shows from afar.</summary>
public class NetPackageDistantPOIs : NetPackage
{
    private List<PrefabInstance> prefabs = new List<PrefabInstance>();

    public NetPackageDistantPOIs()
    {
    }

    public NetPackageDistantPOIs(Dictionary<int, PrefabInstance> _prefabs)
    {
        this.prefabs.AddRange(_prefabs.Values);
    }

    public override NetPackageType GetPackageId()
    {
        return NetPackageType.DistantPOIs;
    }

    public override void read(BinaryReader _br)
    {
        // Reads the count that write put first, then each prefab's fields in write's order; a
        // count of zero or less reads none.
        for (int i = _br.ReadInt32(); i > 0; i--)
        {
            this.prefabs.Add(new PrefabInstance(_br.ReadInt32(), _br.ReadString(), NetworkUtils.ReadVector3i(_br), NetworkUtils.ReadVector3i(_br), _br.ReadByte(), null, _br.ReadSingle()));
        }
    }

    public override void write(BinaryWriter _bw)
    {
        base.write(_bw);
        _bw.Write(this.prefabs.Count);
        foreach (PrefabInstance pi in this.prefabs)
        {
            _bw.Write(pi.id);
            _bw.Write(pi.filename);
            NetworkUtils.Write(_bw, pi.boundingBoxPosition);
            NetworkUtils.Write(_bw, pi.boundingBoxSize);
            _bw.Write(pi.rotation);
            // The loaded prefab's distant offset is sent when there is one, else the instance's
            // own stored offset.
            _bw.Write(pi.prefab == null ? pi.yOffsetOfPrefab : pi.prefab.distantPOIYOffset);
        }
    }

    /// <summary>On the client: the prefab LOD manager shows these prefabs.</summary>
    public override void ProcessPackage(World _world, INetConnectionCallbacks _netConnectionCallback)
    {
        if (_world == null)
        {
            return;
        }
        Dictionary<int, PrefabInstance> around = new Dictionary<int, PrefabInstance>();
        foreach (PrefabInstance pi in this.prefabs)
        {
            // A duplicate id keeps the last prefab read.
            around[pi.id] = pi;
        }
        GameManager.Instance.prefabLODManager.UpdatePrefabsAround(around);
    }

    public override int GetLength()
    {
        return 4 + this.prefabs.Count * 40;
    }
}
