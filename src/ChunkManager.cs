using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the chunks around each chunk observer loaded: missing ones are requested from the
/// provider, and ones no observer covers any more are saved when modified and dropped.
/// </summary>
public class ChunkManager
{
    /// <summary>A point the world keeps loaded, viewDim chunks around it in x and z.</summary>
    public class ChunkObserver
    {
        public Vector3 position;
        public int viewDim;
        public object mapDatabase;
        /// <summary>The chunks around it are shown (their meshes built): a local player's observer.</summary>
        public bool bBuildVisualMeshAround;
    }

    private List<ChunkObserver> observers = new List<ChunkObserver>();
    private ChunkCluster cluster;

    public ChunkManager(ChunkCluster _cluster)
    {
        this.cluster = _cluster;
    }

    public ChunkObserver AddChunkObserver(Vector3 _pos, bool _bBuildVisualMeshAround, int _viewDim, int _entityIdToSendChunksTo)
    {
        ChunkObserver observer = new ChunkObserver { position = _pos, viewDim = _viewDim, bBuildVisualMeshAround = _bBuildVisualMeshAround };
        this.observers.Add(observer);
        this.Update();
        return observer;
    }

    public void RemoveChunkObserver(ChunkObserver _observer)
    {
        this.observers.Remove(_observer);
        this.Update();
    }

    public void Update()
    {
        HashSet<long> wanted = new HashSet<long>();
        foreach (ChunkObserver observer in this.observers)
        {
            int cx = World.toChunkXZ(Mathf.FloorToInt(observer.position.x));
            int cz = World.toChunkXZ(Mathf.FloorToInt(observer.position.z));
            for (int x = cx - observer.viewDim; x <= cx + observer.viewDim; x++)
            {
                for (int z = cz - observer.viewDim; z <= cz + observer.viewDim; z++)
                {
                    wanted.Add(WorldChunkCache.MakeChunkKey(x, z));
                    if (this.cluster.GetChunkSync(x, z) == null)
                    {
                        Chunk chunk = this.cluster.ChunkProvider.RequestChunk(x, z);
                        if (chunk != null)
                        {
                            this.cluster.AddChunkSync(chunk);
                        }
                    }
                    Chunk shown = observer.bBuildVisualMeshAround ? this.cluster.GetChunkSync(x, z) : null;
                    if (shown != null && shown.NeedsRegeneration)
                    {
                        shown.BuildMeshes();
                    }
                }
            }
        }
        foreach (Chunk chunk in this.cluster.GetChunkArrayCopySync())
        {
            long key = WorldChunkCache.MakeChunkKey(chunk.X, chunk.Z);
            if (!wanted.Contains(key))
            {
                if (chunk.isModified)
                {
                    this.cluster.ChunkProvider.SaveChunk(chunk);
                }
                this.cluster.RemoveChunkSync(key);
            }
        }
    }
}
