using System.Collections.Generic;
using System.Xml;

/// <summary>
/// A structure of blocks that world generation places: a box of size cells, each a block or left
/// as the world has it. Read from XML: &lt;prefab size="x,y,z" yoffset spawnerclass
/// spawnersize="x,y,z" spawnertrigger&gt; with &lt;box from="x,y,z" to="x,y,z" block="name"/&gt;
/// children (later boxes over earlier ones) and &lt;sleepervolume start="x,y,z" size="x,y,z" group="name"/&gt;
/// children; a sleeper block (class Sleeper) in a volume is one of its spawn points.
/// </summary>
public class Prefab
{
    public Vector3i size;
    public int yOffset;
    public string StaticSpawnerClass;
    public Vector3i StaticSpawnerSize;
    public int StaticSpawnerTrigger;

    /// <summary>The name of the prefab whose distant mesh stands for this one (distantpoi), null for its own; and how far the mesh is raised (distantpoiyoffset).</summary>
    public string distantPOIOverride;
    public float distantPOIYOffset;

    /// <summary>The prefab's sleeper volumes: each one's corner within the prefab, size and game stage group.</summary>
    public List<Vector3i> SleeperVolumesStart = new List<Vector3i>();
    public List<Vector3i> SleeperVolumesSize = new List<Vector3i>();
    public List<string> SleeperVolumesGroup = new List<string>();

    private BlockValue?[] blocks;

    /// <summary>
    /// A sleeper volume at _relPos within the prefab (placed at _bbPos as _prefabInstanceName) with the
    /// size and group; the world editor gets a box round it.
    /// </summary>
    public void AddSleeperVolume(string _prefabInstanceName, Vector3i _bbPos, Vector3i _relPos, Vector3i _size, string _groupName)
    {
        this.SleeperVolumesStart.Add(_relPos);
        this.SleeperVolumesSize.Add(_size);
        this.SleeperVolumesGroup.Add(_groupName);
        SelectionBoxManager.Instance.AddSelectionBox("SleeperVolume", _prefabInstanceName + "_" + (this.SleeperVolumesStart.Count - 1), _bbPos + _relPos, _size, false);
    }

    public static Prefab Load(string _file)
    {
        XmlDocument xml = new XmlDocument();
        xml.Load(_file);
        XmlElement root = xml.DocumentElement;
        Prefab prefab = new Prefab { size = parse(root.GetAttribute("size")) };
        prefab.yOffset = root.HasAttribute("yoffset") ? int.Parse(root.GetAttribute("yoffset")) : 0;
        prefab.StaticSpawnerClass = root.GetAttribute("spawnerclass");
        prefab.StaticSpawnerSize = root.HasAttribute("spawnersize") ? parse(root.GetAttribute("spawnersize")) : new Vector3i(1, 1, 1);
        prefab.StaticSpawnerTrigger = root.HasAttribute("spawnertrigger") ? int.Parse(root.GetAttribute("spawnertrigger")) : 0;
        prefab.distantPOIOverride = root.HasAttribute("distantpoi") ? root.GetAttribute("distantpoi") : null;
        prefab.distantPOIYOffset = root.HasAttribute("distantpoiyoffset") ? Utils.ParseFloat(root.GetAttribute("distantpoiyoffset")) : 0f;
        prefab.blocks = new BlockValue?[prefab.size.x * prefab.size.y * prefab.size.z];
        foreach (XmlElement box in root.GetElementsByTagName("box"))
        {
            Vector3i from = parse(box.GetAttribute("from"));
            Vector3i to = parse(box.GetAttribute("to"));
            BlockValue block = Block.GetBlockValue(box.GetAttribute("block"));
            for (int x = from.x; x <= to.x; x++)
            {
                for (int y = from.y; y <= to.y; y++)
                {
                    for (int z = from.z; z <= to.z; z++)
                    {
                        prefab.blocks[prefab.index(x, y, z)] = block;
                    }
                }
            }
        }
        foreach (XmlElement volume in root.GetElementsByTagName("sleepervolume"))
        {
            prefab.SleeperVolumesStart.Add(parse(volume.GetAttribute("start")));
            prefab.SleeperVolumesSize.Add(parse(volume.GetAttribute("size")));
            prefab.SleeperVolumesGroup.Add(volume.GetAttribute("group"));
        }
        return prefab;
    }

    private static Vector3i parse(string _s)
    {
        string[] parts = _s.Split(',');
        return new Vector3i(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]));
    }

    private int index(int _x, int _y, int _z)
    {
        return (_y * this.size.z + _z) * this.size.x + _x;
    }

    public Prefab Clone()
    {
        Prefab copy = (Prefab)this.MemberwiseClone();
        copy.blocks = (BlockValue?[])this.blocks.Clone();
        return copy;
    }

    /// <summary>Turns the prefab (and its sleeper volumes) a quarter turn about y: cell x, z moves to size.z - 1 - z, x.</summary>
    public void RotateY()
    {
        BlockValue?[] turned = new BlockValue?[this.blocks.Length];
        Vector3i old = this.size;
        this.size = new Vector3i(old.z, old.y, old.x);
        List<Vector3i> starts = new List<Vector3i>();
        List<Vector3i> sizes = new List<Vector3i>();
        for (int i = 0; i < this.SleeperVolumesStart.Count; i++)
        {
            Vector3i start = this.SleeperVolumesStart[i];
            Vector3i volumeSize = this.SleeperVolumesSize[i];
            starts.Add(new Vector3i(old.z - start.z - volumeSize.z, start.y, start.x));
            sizes.Add(new Vector3i(volumeSize.z, volumeSize.y, volumeSize.x));
        }
        this.SleeperVolumesStart = starts;
        this.SleeperVolumesSize = sizes;
        for (int x = 0; x < old.x; x++)
        {
            for (int y = 0; y < old.y; y++)
            {
                for (int z = 0; z < old.z; z++)
                {
                    turned[index(old.z - 1 - z, y, x)] = this.blocks[(y * old.z + z) * old.x + x];
                }
            }
        }
        this.blocks = turned;
    }

    /// <summary>Sets the prefab's cells that fall into the chunk, the prefab's first cell at world position _pos; loot placeholders are replaced, sleeper blocks (their volumes' spawn points) leave air.</summary>
    public void CopyBlocksIntoChunk(World _world, Chunk _chunk, Vector3i _pos, System.Random _random, bool _bOverwriteExistingBlocks)
    {
        for (int i = 0; i < this.blocks.Length; i++)
        {
            int x = _pos.x + i % this.size.x;
            int y = _pos.y + i / (this.size.x * this.size.z);
            int z = _pos.z + i / this.size.x % this.size.z;
            if (this.blocks[i] == null || World.toChunkXZ(x) != _chunk.X || World.toChunkXZ(z) != _chunk.Z || y < 0 || y >= Chunk.kHeight)
            {
                continue;
            }
            if (_bOverwriteExistingBlocks || _chunk.GetBlock(World.toBlockXZ(x), y, World.toBlockXZ(z)).isair)
            {
                _chunk.SetBlock(_world, World.toBlockXZ(x), y, World.toBlockXZ(z), this.blocks[i].Value.Block is BlockSleeper ? BlockValue.Air : LootContainer.lootPlaceholderMap.Replace(this.blocks[i].Value, _random));
            }
        }
    }

    /// <summary>Adds the prefab's sleeper volumes to the world, the prefab's first cell at world position _pos, with the sleeper blocks in each as its spawn points.</summary>
    public void CopySleeperVolumes(World _world, Vector3i _pos)
    {
        for (int i = 0; i < this.SleeperVolumesStart.Count; i++)
        {
            Vector3i mins = _pos + this.SleeperVolumesStart[i];
            SleeperVolume volume = SleeperVolume.Create(this.SleeperVolumesGroup[i], mins, mins + this.SleeperVolumesSize[i], Vector3i.zero, null);
            for (int j = 0; j < this.blocks.Length; j++)
            {
                Vector3i pos = _pos + new Vector3i(j % this.size.x, j / (this.size.x * this.size.z), j / this.size.x % this.size.z);
                if (this.blocks[j] != null && this.blocks[j].Value.Block is BlockSleeper && volume.Contains(pos.x, pos.y, pos.z))
                {
                    volume.AddSpawnPoint(pos.x, pos.y, pos.z, (BlockSleeper)this.blocks[j].Value.Block, this.blocks[j].Value);
                }
            }
            _world.sleeperVolumes.Add(volume);
        }
    }

    /// <summary>Sets the prefab's cells into the cluster's loaded chunks.</summary>
    public void CopyIntoLocal(ChunkCluster _cluster, Vector3i _pos, bool _bOverwriteExistingBlocks, bool _bStabilityCheck)
    {
        System.Random random = Utils.RandomFromSeedOnPos(_pos.x, _pos.z, _pos.y);
        for (int cx = World.toChunkXZ(_pos.x); cx <= World.toChunkXZ(_pos.x + this.size.x - 1); cx++)
        {
            for (int cz = World.toChunkXZ(_pos.z); cz <= World.toChunkXZ(_pos.z + this.size.z - 1); cz++)
            {
                Chunk chunk = _cluster.GetChunkSync(cx, cz);
                if (chunk != null)
                {
                    CopyBlocksIntoChunk(GameManager.Instance.World, chunk, _pos, random, _bOverwriteExistingBlocks);
                }
            }
        }
    }

    /// <summary>Makes the terrain around the prefab's base (the row below _pos) fully solid in the cluster's loaded chunks.</summary>
    public void SnapTerrainToArea(ChunkCluster _cluster, Vector3i _pos)
    {
        for (int x = 0; x < this.size.x; x++)
        {
            for (int z = 0; z < this.size.z; z++)
            {
                _cluster.SnapTerrainToPositionAroundLocal(new Vector3i(_pos.x + x, _pos.y - 1, _pos.z + z));
            }
        }
    }
}
