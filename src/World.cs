using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The running world: its chunks (from the save game's region files or the world's terrain), the
/// world time, which advances while the game runs, and the AI director. SaveWorld writes the
/// modified chunks and the world state (time and director data) into the save game.
/// </summary>
public class World : WorldBase
{
    /// <summary>Real seconds one in-game day lasts.</summary>
    private const double kRealSecondsPerDay = 3600.0;
    private const int kStateVersion = 3;

    public ulong worldTime;
    public AIDirector aiDirector;
    public List<ChunkCluster> ChunkClusters = new List<ChunkCluster>();
    public ChunkManager m_ChunkManager;

    /// <summary>The markers on the players' maps and compass (their bedrolls among them).</summary>
    private readonly List<MapObject> objectsOnMap = new List<MapObject>();
    public DictionaryList<int, Entity> Entities = new DictionaryList<int, Entity>();
    public DictionaryList<int, EntityPlayer> Players = new DictionaryList<int, EntityPlayer>();

    /// <summary>The sleeper volumes of the world's prefabs; a volume ticks while its chunk is loaded.</summary>
    public List<SleeperVolume> sleeperVolumes = new List<SleeperVolume>();

    private SpawnManagerBiomes biomeSpawnManager;

    /// <summary>The seed a generated world is made from (map_info.xml), and its biomes; 0 and null for a flat world.</summary>
    public int Seed;
    public WorldBiomes Biomes;

    /// <summary>True in the world editor, where generation places loot placeholders as they are.</summary>
    public bool bEditorMode;

    private string saveDir;
    private double worldTimeFraction;
    private int lastEntityId;

    /// <summary>
    /// Opens the named world with the save game of _gameName; a save game that has no world state
    /// starts a new game. A client's copy of a server's world (no game name) has no save game.
    /// </summary>
    public World(string _worldName, string _gameName)
    {
        string worldDir = GameIO.GetWorldDir(_worldName);
        this.saveDir = _gameName == null ? null : GameIO.GetSaveGameDir(_worldName, _gameName);
        this.ChunkClusters.Add(new ChunkCluster(new ChunkProvider(this, worldDir, this.saveDir == null ? null : Path.Combine(this.saveDir, "Region"))));
        this.m_ChunkManager = new ChunkManager(this.ChunkCache);
        this.aiDirector = new AIDirector(this);
        this.biomeSpawnManager = new SpawnManagerBiomes(this);
        if (this.saveDir == null)
        {
            Log.Out("World '{0}' of the server opened", _worldName);
        }
        else if (File.Exists(Path.Combine(this.saveDir, "main.ttw")))
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(Path.Combine(this.saveDir, "main.ttw"))))
            {
                int version = reader.ReadInt32();
                this.worldTime = reader.ReadUInt64();
                this.aiDirector.Read(reader);
                for (int i = version > 1 ? reader.ReadInt32() : 0; i > 0; i--)
                {
                    SleeperVolume volume = SleeperVolume.Read(reader);
                    if (volume != null)
                    {
                        this.sleeperVolumes.Add(volume);
                    }
                }
                if (version > 2)
                {
                    GameTimer.Instance.ticks = reader.ReadUInt64();
                }
            }
            Log.Out("World '{0}' loaded from {1}, day {2} {3:00}:{4:00}", _worldName, this.saveDir, GameUtils.WorldTimeToDays(this.worldTime), GameUtils.WorldTimeToHours(this.worldTime), GameUtils.WorldTimeToMinutes(this.worldTime));
        }
        else
        {
            this.aiDirector.InitNewGame();
            Log.Out("World '{0}' created, save game {1}", _worldName, this.saveDir);
        }
    }

    public ChunkCluster ChunkCache
    {
        get { return this.ChunkClusters[0]; }
    }

    public static int toChunkXZ(int _v)
    {
        return _v >> 4;
    }

    public static int toBlockXZ(int _v)
    {
        return _v & 15;
    }

    /// <summary>The position inside its chunk.</summary>
    public static Vector3i toBlock(Vector3i _pos)
    {
        return toBlock(_pos.x, _pos.y, _pos.z);
    }

    public GameManager gameManager
    {
        get { return GameManager.Instance; }
    }

    public Entity GetEntity(int _entityId)
    {
        Entity entity;
        return this.Entities.dict.TryGetValue(_entityId, out entity) ? entity : null;
    }

    /// <summary>The player that plays on this machine, or null.</summary>
    public EntityPlayerLocal GetLocalPlayer()
    {
        return this.Entities.list.Find(_e => _e is EntityPlayerLocal) as EntityPlayerLocal;
    }

    /// <summary>Sets the density of the cell at the position, in its loaded chunk, and marks the chunk modified.</summary>
    public void SetDensity(int _clrIdx, Vector3i _pos, sbyte _density, bool _bForceDensity)
    {
        Chunk chunk = this.GetChunkFromWorldPos(_pos);
        if (chunk != null)
        {
            Vector3i local = World.toBlock(_pos);
            chunk.SetDensity(local.x, local.y, local.z, _density);
            chunk.isModified = true;
        }
    }

    /// <summary>The entity id of the player on this machine, -1 without one.</summary>
    public int GetLocalPlayerId()
    {
        EntityPlayerLocal player = this.GetLocalPlayer();
        return player == null ? -1 : player.entityId;
    }

    /// <summary>The players of this machine, the primary one first.</summary>
    public List<EntityPlayerLocal> GetLocalPlayers()
    {
        return this.Entities.list.OfType<EntityPlayerLocal>().ToList();
    }

    /// <summary>The first player of this machine.</summary>
    public EntityPlayerLocal GetPrimaryPlayer()
    {
        return this.GetLocalPlayer();
    }

    /// <summary>The map markers of the kind.</summary>
    public List<MapObject> GetObjectOnMapList(EnumMapObjectType _type)
    {
        return this.objectsOnMap.FindAll(_o => _o.type == _type);
    }

    public void ObjectOnMapAdd(MapObject _mapObject)
    {
        this.objectsOnMap.Add(_mapObject);
    }

    public void ObjectOnMapRemove(EnumMapObjectType _type, long _key)
    {
        this.objectsOnMap.RemoveAll(_o => _o.type == _type && _o.key == _key);
    }

    public override TileEntity GetTileEntity(int _clrIdx, Vector3i _pos)
    {
        Chunk chunk = this.ChunkClusters[_clrIdx].GetChunkSync(toChunkXZ(_pos.x), toChunkXZ(_pos.z));
        return chunk == null ? null : chunk.GetTileEntity(toBlock(_pos));
    }

    /// <summary>The tile entity of the entity with the id (a vehicle's storage, a dropped backpack), or null.</summary>
    public TileEntity GetTileEntity(int _entityId)
    {
        Entity entity = this.GetEntity(_entityId);
        return entity == null ? null : entity.GetTileEntity();
    }

    /// <summary>The position inside its chunk of the block at the world position.</summary>
    public static Vector3i toBlock(int _x, int _y, int _z)
    {
        return new Vector3i(toBlockXZ(_x), _y, toBlockXZ(_z));
    }

    public override BlockValue GetBlock(int _x, int _y, int _z)
    {
        return this.ChunkCache.GetBlock(new Vector3i(_x, _y, _z));
    }

    public override BlockValue GetBlock(Vector3i _pos)
    {
        return this.ChunkCache.GetBlock(_pos);
    }

    public override BlockValue GetBlock(int _clrIdx, int _x, int _y, int _z)
    {
        return this.ChunkClusters[_clrIdx].GetBlock(new Vector3i(_x, _y, _z));
    }

    /// <summary>The block that holds the point.</summary>
    public static Vector3i worldToBlockPos(Vector3 _pos)
    {
        return new Vector3i(_pos);
    }

    /// <summary>The light at the block, 0 to 1: full sunlight at or above its column's top, none below.</summary>
    public float GetLightBrightness(Vector3i _pos)
    {
        Chunk chunk = this.GetChunkFromWorldPos(_pos);
        return chunk != null && _pos.y >= chunk.GetHeight(toBlockXZ(_pos.x), toBlockXZ(_pos.z)) ? 1f : 0f;
    }

    /// <summary>How much harder land claims make the block to damage: this game's blocks hold no land claim blocks, so 1.</summary>
    public float GetLandProtectionHardnessModifier(Vector3i _blockPos, EntityAlive _entity, PersistentPlayerData _player)
    {
        return 1f;
    }

    /// <summary>Whether the block lies in a trader's protected area: this game's prefabs hold no traders, so none does.</summary>
    public bool IsWithinTraderArea(Vector3i _blockPos)
    {
        return false;
    }

    public override Chunk GetChunkFromWorldPos(Vector3i _pos)
    {
        return this.ChunkCache.GetChunkSync(toChunkXZ(_pos.x), toChunkXZ(_pos.z));
    }

    public Chunk GetChunkFromWorldPos(int _x, int _y, int _z)
    {
        return this.GetChunkFromWorldPos(new Vector3i(_x, _y, _z));
    }

    /// <summary>Sets the block and its density, marks the chunk modified and returns the old value; nothing happens where no chunk is loaded.</summary>
    public BlockValue SetBlock(int _clrIdx, Vector3i _pos, BlockValue _bv, bool _bNotify, bool _bUpdateLight)
    {
        Chunk chunk = this.ChunkClusters[_clrIdx].GetChunkSync(toChunkXZ(_pos.x), toChunkXZ(_pos.z));
        if (chunk == null || _pos.y < 0 || _pos.y >= Chunk.kHeight)
        {
            return BlockValue.Air;
        }
        int x = toBlockXZ(_pos.x);
        int z = toBlockXZ(_pos.z);
        BlockValue old = chunk.GetBlock(x, _pos.y, z);
        chunk.SetBlockRaw(x, _pos.y, z, _bv);
        Block block = Block.list[_bv.type];
        chunk.SetDensity(x, _pos.y, z, block != null && block.IsTerrain() ? MarchingCubes.DensityTerrain : MarchingCubes.DensityAir);
        chunk.isModified = true;
        chunk.NeedsRegeneration = true;
        // A new kind of block: the old one's removal runs, its tile entity goes with it, and the new one's addition runs.
        if (old.type != _bv.type)
        {
            if (Block.list[old.type] != null)
            {
                Block.list[old.type].OnBlockRemoved(this, chunk, _pos, old);
            }
            chunk.RemoveTileEntityAt<TileEntity>(this, _pos);
            if (block != null)
            {
                block.OnBlockAdded(this, chunk, _pos, _bv);
            }
        }
        return old;
    }

    /// <summary>A block change made by game logic: it is set here and sent to the other side.</summary>
    public override void SetBlockRPC(Vector3i _pos, BlockValue _bv)
    {
        this.gameManager.SetBlocksRPC(new List<BlockChangeInfo> { new BlockChangeInfo(0, _pos, _bv) });
    }

    /// <summary>The same, with the density the block's cell gets.</summary>
    public void SetBlockRPC(Vector3i _pos, BlockValue _bv, int _density)
    {
        this.SetBlockRPC(_pos, _bv);
        Chunk chunk = this.GetChunkFromWorldPos(_pos);
        if (chunk != null)
        {
            chunk.SetDensity(toBlockXZ(_pos.x), _pos.y, toBlockXZ(_pos.z), (sbyte)_density);
        }
    }

    /// <summary>The terrain height at the column, 0 where its chunk is not loaded.</summary>
    public int GetHeight(int _x, int _z)
    {
        Chunk chunk = this.GetChunkFromWorldPos(_x, 0, _z);
        return chunk == null ? 0 : chunk.GetHeight(toBlockXZ(_x), toBlockXZ(_z));
    }

    /// <summary>True for a client's copy of a server's world: this process runs no server.</summary>
    public override bool IsRemote()
    {
        return !Steam.Network.IsServer;
    }

    public override ulong GetWorldTime()
    {
        return this.worldTime;
    }

    public override GameManager GetGameManager()
    {
        return GameManager.Instance;
    }

    /// <summary>
    /// A point on the ground _minRange to _maxRange blocks (horizontally) from _pos, where a chunk is
    /// loaded; false when no such point is found in a few tries.
    /// </summary>
    public bool GetRandomSpawnPositionMinMaxToPosition(Vector3 _pos, int _minRange, int _maxRange, bool _randomizeSpawnHeight, out Vector3 _position)
    {
        for (int i = 0; i < 8; i++)
        {
            float angle = Random.value * 2f * Mathf.PI;
            float distance = Random.Range((float)_minRange, (float)_maxRange);
            int x = Mathf.FloorToInt(_pos.x + Mathf.Cos(angle) * distance);
            int z = Mathf.FloorToInt(_pos.z + Mathf.Sin(angle) * distance);
            Chunk chunk = this.GetChunkFromWorldPos(x, 0, z);
            if (chunk != null)
            {
                _position = new Vector3(x + 0.5f, chunk.GetHeight(toBlockXZ(x), toBlockXZ(z)) + 1, z + 0.5f);
                return true;
            }
        }
        _position = Vector3.zero;
        return false;
    }

    /// <summary>An id that no entity of this world has.</summary>
    public int GetNextEntityId()
    {
        return ++this.lastEntityId;
    }

    /// <summary>Takes the entity into the world, under a new id unless it has one; a server's clients get one that no player plays.</summary>
    public void SpawnEntityInWorld(Entity _entity)
    {
        if (_entity.entityId == -1)
        {
            _entity.entityId = this.GetNextEntityId();
        }
        this.Entities.Add(_entity.entityId, _entity);
        if (_entity is EntityPlayer)
        {
            this.Players.Add(_entity.entityId, (EntityPlayer)_entity);
        }
        _entity.world = this;
        _entity.transform.position = _entity.position;
        _entity.Spawned = true;
        if (!this.IsRemote() && !(_entity is EntityPlayer))
        {
            ConnectionManager.Instance.SendPackage(new NetPackageEntitySpawn(_entity), true);
        }
    }

    /// <summary>Takes the entity out of the world and destroys it (on the server's clients too).</summary>
    public void RemoveEntity(int _entityId, EnumRemoveEntityReason _reason)
    {
        Entity entity = this.GetEntity(_entityId);
        if (entity != null)
        {
            this.Entities.Remove(_entityId);
            this.Players.Remove(_entityId);
            entity.IsDespawned = true;
            Object.Destroy(entity.gameObject);
            if (!this.IsRemote() && !(entity is EntityPlayer))
            {
                ConnectionManager.Instance.SendPackage(new NetPackageEntityRemove(_entityId), true);
            }
        }
    }

    /// <summary>Advances world time by the real seconds passed, ticks the director (on the server) and keeps the observed chunks loaded.</summary>
    public void Tick(float _dt)
    {
        this.worldTimeFraction += _dt * GameUtils.TicksPerDay / kRealSecondsPerDay;
        ulong ticks = (ulong)this.worldTimeFraction;
        this.worldTimeFraction -= ticks;
        this.worldTime += ticks;
        if (!this.IsRemote())
        {
            this.aiDirector.Tick(_dt);
        }
        this.m_ChunkManager.Update();
        // The server's tile entities tick with their chunks once each game tick.
        ulong gameTicks = GameTimer.Instance.ticks;
        GameTimer.Instance.updateTimer(_dt);
        if (GameTimer.Instance.ticks != gameTicks && !this.IsRemote())
        {
            foreach (Chunk chunk in this.ChunkCache.GetChunkArrayCopySync())
            {
                foreach (TileEntity te in chunk.GetTileEntities())
                {
                    te.UpdateTick(this);
                }
            }
        }
        if (!this.IsRemote())
        {
            this.tickEntities();
            this.biomeSpawnManager.Update();
        }
    }

    /// <summary>
    /// Ticks every entity, takes out those marked to unload, counts the living enemies (EnemyCount),
    /// lets the players touch the sleeper volumes near them and ticks the volumes of loaded chunks.
    /// </summary>
    private void tickEntities()
    {
        int enemies = 0;
        foreach (Entity entity in this.Entities.list.ToArray())
        {
            if (entity.markedForUnload)
            {
                this.RemoveEntity(entity.entityId, EnumRemoveEntityReason.Unloaded);
                continue;
            }
            entity.OnUpdateEntity();
            if (entity is EntityEnemy && !entity.IsDead())
            {
                enemies++;
            }
        }
        GameStats.Set(EnumGameStats.EnemyCount, enemies);
        foreach (SleeperVolume volume in this.sleeperVolumes)
        {
            if (this.GetChunkFromWorldPos(volume.mins) == null)
            {
                continue;
            }
            foreach (EntityPlayer player in this.Players.list)
            {
                volume.CheckTouching(this, player);
            }
            volume.Tick(this);
        }
    }

    /// <summary>The biome at the column of a generated world; null in a flat world.</summary>
    public BiomeDefinition GetBiome(int _x, int _z)
    {
        float normDist;
        return this.ChunkCache.ChunkProvider.Generator == null ? null : this.ChunkCache.ChunkProvider.Generator.biomeProvider.GetBiomeAt(_x, _z, out normDist);
    }

    /// <summary>Fills _list with the entities of the type (or a subtype) whose position lies in the box, and returns it.</summary>
    public List<Entity> GetEntitiesInBounds(System.Type _type, Bounds _bounds, List<Entity> _list)
    {
        foreach (Entity entity in this.Entities.list)
        {
            if (_type.IsInstanceOfType(entity) && _bounds.Contains(entity.position))
            {
                _list.Add(entity);
            }
        }
        return _list;
    }

    /// <summary>The nearest player within _maxDistance of the entity (a negative distance has no limit); dead ones only with _bIncludeDead.</summary>
    public EntityPlayer GetClosestPlayer(Entity _entity, float _maxDistance, bool _bIncludeDead)
    {
        EntityPlayer closest = null;
        float best = _maxDistance < 0f ? float.MaxValue : _maxDistance * _maxDistance;
        foreach (EntityPlayer player in this.Players.list)
        {
            float distanceSq = player.GetDistanceSq(_entity);
            if (player != _entity && (_bIncludeDead || !player.IsDead()) && distanceSq <= best)
            {
                closest = player;
                best = distanceSq;
            }
        }
        return closest;
    }

    /// <summary>Day lasts DayLightLength hours and ends at 22:00 (or at the day's length when that is later).</summary>
    public bool IsDaytime()
    {
        int length = GameStats.GetInt(EnumGameStats.DayLightLength);
        int end = Mathf.Max(22, Mathf.Min(length, 24));
        int hour = GameUtils.WorldTimeToHours(this.worldTime);
        return hour >= end - length && hour < end;
    }

    /// <summary>The position moved inside the world's area and height.</summary>
    public Vector3 ClampToValidWorldPos(Vector3 _pos)
    {
        float half = this.ChunkCache.ChunkProvider.WorldSize / 2f - 1f;
        return new Vector3(Mathf.Clamp(_pos.x, -half, half), Mathf.Clamp(_pos.y, 0f, Chunk.kHeight - 1), Mathf.Clamp(_pos.z, -half, half));
    }

    /// <summary>Damage to the block: it breaks (turns to air, on every side) once its damage reaches its MaxDamage.</summary>
    public void DamageBlock(Vector3i _pos, int _damage)
    {
        Chunk chunk = this.GetChunkFromWorldPos(_pos);
        BlockValue bv = this.GetBlock(_pos);
        if (chunk == null || bv.isair || _damage <= 0)
        {
            return;
        }
        int damage = chunk.GetBlockDamage(toBlockXZ(_pos.x), _pos.y, toBlockXZ(_pos.z)) + _damage;
        if (damage >= Block.list[bv.type].MaxDamage)
        {
            this.SetBlockRPC(_pos, BlockValue.Air);
            return;
        }
        chunk.SetBlockDamage(toBlockXZ(_pos.x), _pos.y, toBlockXZ(_pos.z), damage);
        chunk.isModified = true;
    }

    /// <summary>Writes the modified chunks and the world state (time, director data, sleeper volumes and the game's ticks) into the save game.</summary>
    public void SaveWorld()
    {
        foreach (ChunkCluster cluster in this.ChunkClusters)
        {
            cluster.SaveModifiedChunks();
            cluster.ChunkProvider.ClearCache();
        }
        if (this.ChunkCache.ChunkProvider.Generator != null)
        {
            this.ChunkCache.ChunkProvider.Generator.Save(this.saveDir);
        }
        Directory.CreateDirectory(this.saveDir);
        using (BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(this.saveDir, "main.ttw"))))
        {
            writer.Write(kStateVersion);
            writer.Write(this.worldTime);
            this.aiDirector.Write(writer);
            writer.Write(this.sleeperVolumes.Count);
            foreach (SleeperVolume volume in this.sleeperVolumes)
            {
                volume.Write(writer);
            }
            writer.Write(GameTimer.Instance.ticks);
        }
        Log.Out("World saved to " + this.saveDir);
    }

    /// <summary>Closes the save game's region files.</summary>
    public void Cleanup()
    {
        foreach (ChunkCluster cluster in this.ChunkClusters)
        {
            cluster.ChunkProvider.ClearCache();
        }
    }
}
