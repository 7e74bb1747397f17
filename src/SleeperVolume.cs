/*
 * Tracks one box-shaped region of sleeper spawn points and runs its lifecycle: a player near the
 * box arms a spawn pass, later ticks create enemies one per call at spawn points no player can
 * see, and kills and cooldowns decide when the region may fill again. Tick drives the flow. It
 * runs UpdateSpawning, prunes dead or missing entity ids, and, once CheckTouching has recorded a
 * player, calls TryDoRespawn to reset the counters and the spawn point queue. The map from entity
 * id to class name lets a later pass re-add living enemies or recreate ones that were unloaded.
 * Read and Write persist the whole state in a versioned binary layout.
 */
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;

public class SleeperVolume
{
    public Vector3i mins
    {
        get { return this.minsValue; }
        private set { this.minsValue = value; }
    }

    public Vector3i maxs
    {
        get { return this.maxsValue; }
        private set { this.maxsValue = value; }
    }

    /// <summary>
    /// Called once per update for the region. flag keeps wasSpawned from before UpdateSpawning, so
    /// the method can see a spawn pass that ended on this tick while no entity was tracked.
    /// </summary>
    public void Tick(World _world)
    {
        bool flag = this.wasSpawned;
        this.UpdateSpawning(_world);
        if (this.entities != null)
        {
            // Walks backward so RemoveAt(i) does not shift entries not yet visited. An id that no
            // longer resolves is dropped from entities but kept in map, so a later pass can
            // recreate it. A dead one counts as killed and leaves map too.
            for (int i = this.entities.Count - 1; i >= 0; i--)
            {
                EntityAlive entityAlive = (EntityAlive)_world.GetEntity(this.entities[i]);
                bool flag2 = entityAlive != null && entityAlive.IsDead();
                if (entityAlive == null || flag2)
                {
                    if (flag2)
                    {
                        this.killedCount++;
                        this.map.Remove(this.entities[i]);
                    }
                    this.entities.RemoveAt(i);
                }
            }
            // When every tracked entity is gone, the list becomes null, which the touch test reads
            // as idle. Only when kills reach the spawned count (for example 3 spawned, 3 killed)
            // is the region marked touched with a cooldown 120000 world-time units ahead. If some
            // enemies merely unloaded, no cooldown is set here.
            if (this.entities.Count < 1)
            {
                this.entities = null;
                if (this.killedCount >= this.spawnedCount)
                {
                    this.cooldownWorldTime = _world.worldTime + 120000UL;
                    this.wasTouched = true;
                }
            }
        }
        else if (flag != this.wasSpawned)
        {
            this.cooldownWorldTime = _world.worldTime + 120000UL;
            this.wasTouched = true;
            Log.Out("Force full respawn volume because the group stage is done numSpawnedZombie ");
        }
        // An emptied map is nulled so the map != null checks in TryDoRespawn and Write treat it as
        // absent.
        if (this.map != null && this.map.Count < 1)
        {
            this.map = null;
        }
        // A player recorded by CheckTouching since the last tick gets one respawn attempt. The
        // field is then cleared and the idle countdown restarts at 100.
        if (this.playerTouching != null)
        {
            this.TryDoRespawn(_world);
            this.playerTouching = null;
            this.cooldownCountDown = 100;
        }
        else
        {
            // With no player touching, the countdown drops once per Tick. It keeps going below
            // zero, so reaching zero fires only once per reset to 100. At that point sleeping
            // tracked enemies are despawned, and an untouched region has its cooldown moved 120000
            // ahead.
            if (--this.cooldownCountDown == 0)
            {
                if (this.entities != null)
                {
                    EntityAlive entityAlive2;
                    for (int j = this.entities.Count - 1; j >= 0; j--)
                    {
                        entityAlive2 = _world.GetEntity(this.entities[j]) as EntityAlive;
                        if (entityAlive2 != null && entityAlive2.IsSleeping)
                        {
                            // Sleeping enemies are unloaded and removed from entities, but their
                            // map entries stay, so the next pass can recreate them.
                            entityAlive2.IsDespawned = true;
                            entityAlive2.MarkToUnload();
                            this.entities.RemoveAt(j);
                        }
                    }
                }
                if (!this.wasTouched)
                {
                    this.cooldownWorldTime = _world.worldTime + 120000UL;
                }
            }
        }
    }

    /// <summary>
    /// Arms a new spawn pass for playerTouching. It returns early without a group, while a pass
    /// runs, while enemies are still tracked, or while a touched region is inside its cooldown.
    /// </summary>
    private void TryDoRespawn(World world)
    {
        if (this.group == null || this.wasSpawned || (this.entities != null && this.entities.Count > 0) || (world.worldTime < this.cooldownWorldTime && this.wasTouched))
        {
            return;
        }
        // Restarting the countdown here keeps the idle despawn in Tick from firing soon after a
        // respawn is armed.
        this.cooldownCountDown = 100;
        // Once the cooldown has passed, remembered entities are forgotten, so the pass rolls a
        // fresh group instead of restoring the old one.
        if (this.map != null && world.worldTime > this.cooldownWorldTime)
        {
            this.map = null;
        }
        // A pass starts if there are remembered entities to restore, if the group has no empty
        // chance, or if the roll beats that chance. With emptyChance 0.3, a roll of 0.5 spawns and
        // a roll of 0.2 leaves the region empty.
        if ((this.map != null && this.map.Count > 0) || this.group.emptyChance <= 0f || UnityEngine.Random.value > this.group.emptyChance)
        {
            this.wasSpawned = true;
            this.wasTouched = false;
            // Each remembered id is queued on readdToSpawnList. UpdateSpawning pops the ids from
            // the end and either tracks the live entity again or recreates it.
            if (this.map != null && this.map.Count > 0)
            {
                this.readdToSpawnList = new List<int>(this.map.Count);
                foreach (KeyValuePair<int, string> keyValuePair in this.map)
                {
                    this.readdToSpawnList.Add(keyValuePair.Key);
                }
            }
            int num;
            // The adjustment named by gameStageAdj (null is looked up as empty) shifts the
            // player's game stage. A missing key means no shift, and the result is clamped at 0,
            // so stage 10 with an adjustment of -15 gives 0.
            if (!GameStageGroup.adjust.TryGetValue(this.gameStageAdj ?? string.Empty, out num))
            {
                num = 0;
            }
            this.curStage = Mathf.Max(0, GetEntityStage(this.playerTouching) + num);
            if (this.spawnPoints != null)
            {
                if (this.spawnPoints.Count > 0)
                {
                    // spawnIndexList holds every spawn point index not yet used this pass, and
                    // TakeHiddenSpawnPoint removes entries from it.
                    this.spawnIndexList = new List<int>(this.spawnPoints.Count);
                    for (int i = 0; i < this.spawnPoints.Count; i++)
                    {
                        this.spawnIndexList.Add(i);
                    }
                    this.spawnCountList = (this.spawnCountList ?? new List<int>());
                    this.spawnCountList.Clear();
                    // Rolls one count per bundle between count.x and count.y inclusive; the
                    // integer Random.Range excludes its upper bound, hence the +1. UpdateSpawning
                    // sums these counts to choose the bundle for each spawn.
                    for (int j = 0; j < this.group.bundles.Count; j++)
                    {
                        GameStageGroup.SpawnBundle spawnBundle = this.group.bundles[j];
                        this.spawnCountList.Add(UnityEngine.Random.Range(spawnBundle.count.x, spawnBundle.count.y + 1));
                    }
                }
            }
            if (this.entities != null)
            {
                this.entities.Clear();
            }
            // Zeroing currentUpdateTime lets the next UpdateSpawning act at once.
            this.currentUpdateTime = 0UL;
            this.spawnedCount = 0;
            this.killedCount = 0;
        }
        else
        {
            // A failed empty roll still starts the full cooldown and marks the region touched, so
            // nearby players do not trigger a re-roll on every tick.
            Log.Out("Rolled to do full respawn but empty chance failed");
            this.cooldownWorldTime = world.worldTime + 120000UL;
            this.wasTouched = true;
        }
    }

    /// <summary>
    /// Only the first qualifying player between Ticks is recorded, and Tick consumes and clears it.
    /// Nothing is recorded while enemy spawning is turned off.
    /// </summary>
    public void CheckTouching(World _world, EntityPlayer _player)
    {
        if (!GameStats.GetBool(EnumGameStats.IsSpawnEnemies))
        {
            return;
        }
        if (this.playerTouching == null && this.OnCheckTouching(_world, _player))
        {
            this.playerTouching = _player;
        }
    }

    /// <summary>
    /// While enemies are tracked, a player counts anywhere within 30 units of the box on each axis.
    /// When idle, the margin is 6 on x and z and 0 on y, so the player must also be inside the
    /// box's vertical span.
    /// </summary>
    private bool OnCheckTouching(World _world, EntityPlayer _player)
    {
        bool flag = false;
        bool result = false;
        bool flag2 = false;
        Vector3 position = _player.GetPosition();
        if (this.entities != null)
        {
            Vector3i vector3i = new Vector3i(SleeperVolume.activeTouchMargin, SleeperVolume.activeTouchMargin, SleeperVolume.activeTouchMargin);
            Vector3i vector3i2 = this.mins - vector3i;
            Vector3i vector3i3 = this.maxs + vector3i;
            if (position.x >= (float)vector3i2.x && position.x < (float)vector3i3.x && position.y >= (float)vector3i2.y && position.y < (float)vector3i3.y && position.z >= (float)vector3i2.z && position.z < (float)vector3i3.z)
            {
                flag2 = true;
            }
        }
        else
        {
            Vector3i vector3i4 = new Vector3i(SleeperVolume.idleTouchMarginXZ, SleeperVolume.idleTouchMarginY, SleeperVolume.idleTouchMarginXZ);
            Vector3i vector3i5 = this.mins - vector3i4;
            Vector3i vector3i6 = this.maxs + vector3i4;
            if (position.x >= (float)vector3i5.x && position.x < (float)vector3i6.x && position.y >= (float)vector3i5.y && position.y < (float)vector3i6.y && position.z >= (float)vector3i5.z && position.z < (float)vector3i6.z)
            {
                flag = true;
            }
        }
        // For a touched region, any player's spawn point within BedrollDeadZoneSize of the box
        // vetoes the idle touch. It also moves the cooldown to at least 24000 past now. The
        // active-margin touch ignores this veto.
        if (flag && this.wasTouched)
        {
            int @int = GamePrefs.GetInt(EnumGamePrefs.BedrollDeadZoneSize);
            Vector3i vector3i7 = new Vector3i(@int, @int, @int);
            Vector3i vector3i8 = this.mins - vector3i7;
            Vector3i vector3i9 = this.maxs + vector3i7;
            for (int i = 0; i < _world.Players.list.Count; i++)
            {
                EntityPlayer entityPlayer = _world.Players.list[i];
                for (int j = 0; j < entityPlayer.SpawnPoints.Count; j++)
                {
                    Vector3 vector = entityPlayer.SpawnPoints[j].ToVector3();
                    if (vector.x >= (float)vector3i8.x && vector.x < (float)vector3i9.x && vector.y >= (float)vector3i8.y && vector.y < (float)vector3i9.y && vector.z >= (float)vector3i8.z && vector.z < (float)vector3i9.z)
                    {
                        result = true;
                        break;
                    }
                }
                if (result)
                {
                    this.cooldownWorldTime = Math.Max(this.cooldownWorldTime, _world.worldTime + 24000UL);
                    break;
                }
            }
        }
        // True when the active margin matched, or when the idle margin matched and no spawn point
        // vetoed it.
        return flag2 || (flag && !result);
    }

    /// <summary>
    /// Base stage for curStage before the adjustment. TryDoRespawn runs only from Tick with
    /// playerTouching set.
    /// </summary>
    private static int GetEntityStage(EntityPlayer player)
    {
        return player.gameStage;
    }

    /// <summary>
    /// A point counts as hidden only if, for every player, all 18 rays from the head to the block
    /// center plus each offset hit something in Voxel.Raycast. One clear ray returns false at once.
    /// The player's model layer is set to 2 during the rays and restored on both exit paths.
    /// </summary>
    private bool IsHiddenFromAllPlayers(World world, int spawnPoint)
    {
        SleeperVolume.SpawnPoint spawnPoint2 = this.spawnPoints[spawnPoint];
        Vector3 vector = new Vector3(0.5f, 0.5f, 0.5f);
        Vector3 a = spawnPoint2.pos.ToVector3() + vector;
        for (int i = 0; i < world.Players.list.Count; i++)
        {
            EntityPlayer entityPlayer = world.Players.list[i];
            Vector3 headPosition = entityPlayer.getHeadPosition();
            int modelLayer = entityPlayer.GetModelLayer();
            entityPlayer.SetModelLayer(2, false);
            for (int j = 0; j < SleeperVolume.visibilityOffsets.Length; j++)
            {
                // The ray length stops at the target point, so geometry behind the spawn point
                // cannot count as a blocker.
                Vector3 normalized = (a + SleeperVolume.visibilityOffsets[j] - headPosition).normalized;
                float num = Vector3.Distance(a + SleeperVolume.visibilityOffsets[j], headPosition);
                bool flag = Voxel.Raycast(world, new UnityEngine.Ray(headPosition, normalized), num, 66, 0f);
                if (!flag)
                {
                    entityPlayer.SetModelLayer(modelLayer, false);
                    return false;
                }
            }
            entityPlayer.SetModelLayer(modelLayer, false);
        }
        return true;
    }

    /// <summary>
    /// Starts at one random position and keeps removing entries from spawnIndexList until a hidden
    /// point turns up. Visible points are consumed too, so they are not offered again this pass.
    /// With 4 indices and a start of 3, the first try takes position 3; the next finds 3 &gt;= 3
    /// and wraps to 0. Returns -1 once the list is empty.
    /// </summary>
    private int TakeHiddenSpawnPoint(World world)
    {
        int num = UnityEngine.Random.Range(0, this.spawnIndexList.Count);
        while (this.spawnIndexList.Count > 0)
        {
            int num2 = num;
            if (num2 >= this.spawnIndexList.Count)
            {
                num2 %= this.spawnIndexList.Count;
            }
            int result = this.spawnIndexList[num2];
            this.spawnIndexList.RemoveAt(num2);
            if (this.IsHiddenFromAllPlayers(world, result))
            {
                return result;
            }
        }
        return -1;
    }

    /// <summary>
    /// Does at most one spawn or re-add per call, runs at most every 4 world-time units, and skips
    /// while the global enemy count is at MaxSpawnedZombies. flag records whether this call used a
    /// spawn point or a queued id. Leaving it false ends the pass by clearing wasSpawned, which
    /// Tick notices.
    /// </summary>
    private void UpdateSpawning(World world)
    {
        if (!this.wasSpawned || world.worldTime < this.currentUpdateTime)
        {
            return;
        }
        if (!GameStats.GetBool(EnumGameStats.IsSpawnEnemies))
        {
            return;
        }
        this.currentUpdateTime = world.worldTime + 4UL;
        if (GameStats.GetInt(EnumGameStats.EnemyCount) >= GamePrefs.GetInt(EnumGamePrefs.MaxSpawnedZombies))
        {
            return;
        }
        bool flag = false;
        if (this.spawnIndexList != null && this.spawnIndexList.Count > 0)
        {
            // While a re-add queue exists, it takes priority over fresh bundles. An empty but
            // non-null queue leaves flag false, which ends the pass.
            if (this.readdToSpawnList != null)
            {
                if (this.readdToSpawnList.Count > 0)
                {
                    int num = this.readdToSpawnList[this.readdToSpawnList.Count - 1];
                    this.readdToSpawnList.RemoveAt(this.readdToSpawnList.Count - 1);
                    // An id still present in the world is tracked again without a new entity, and
                    // it counts toward spawnedCount.
                    if (world.GetEntity(num) != null)
                    {
                        if (this.entities == null)
                        {
                            this.entities = new List<int>();
                        }
                        this.entities.Add(num);
                        flag = true;
                        this.spawnedCount++;
                    }
                    else
                    {
                        // Otherwise the old enemy is rebuilt from its stored class name at a new
                        // hidden spawn point, and its map entry moves to the new id.
                        string text = this.map[num];
                        this.map.Remove(num);
                        int num2 = this.TakeHiddenSpawnPoint(world);
                        if (num2 >= 0)
                        {
                            SleeperVolume.SpawnPoint spawnPoint = this.spawnPoints[num2];
                            BlockValue block = world.GetBlock(spawnPoint.pos);
                            // Only a spawn point whose block is air gets an entity. Otherwise the
                            // point is still consumed and flag is still set, so the pass goes on.
                            if (block.type == BlockValue.Air.type)
                            {
                                Log.Out("Re adding sleeper group with old entity for entity prefab id: " + text);
                                int num3 = EntityClass.FromString(text);
                                EntityEnemy entityEnemy = (EntityEnemy)EntityFactory.CreateEntity(num3, spawnPoint.pos.ToVector3() + new Vector3(0.5f, 0f, 0.5f));
                                // blockID 0, as set when reading saves older than version 9, skips
                                // the walk-type check. An entity rejected by the sleeper block is
                                // unloaded before it enters the world.
                                if (spawnPoint.blockID == 0 || !((BlockSleeper)Block.list[spawnPoint.blockID]).ExcludesWalkType(entityEnemy.GetWalkType()))
                                {
                                    entityEnemy.SetRotation(new Vector3(0f, spawnPoint.rot, 0f));
                                    entityEnemy.SetSpawnerSource(EnumSpawnerSource.Dynamic);
                                    entityEnemy.IsSleeper = true;
                                    // Decoy status and the 1 hp roll use the group's chances, and
                                    // a chance of 0 never applies.
                                    entityEnemy.IsSleeperDecoy = (this.group.decoyChance > 0f && UnityEngine.Random.value <= this.group.decoyChance);
                                    entityEnemy.SleeperSpawnPosition = spawnPoint.pos.ToVector3();
                                    entityEnemy.SleeperSpawnLookDir = spawnPoint.look;
                                    if (entityEnemy.IsSleeperDecoy && this.group.decoy1hpChance > 0f && UnityEngine.Random.value <= this.group.decoy1hpChance)
                                    {
                                        entityEnemy.Health = 1;
                                    }
                                    entityEnemy.TriggerSleeperPose(spawnPoint.pose);
                                    world.SpawnEntityInWorld(entityEnemy);
                                    if (this.entities == null)
                                    {
                                        this.entities = new List<int>();
                                    }
                                    this.entities.Add(entityEnemy.entityId);
                                    this.map.Add(entityEnemy.entityId, EntityClass.list[entityEnemy.entityClass].entityClassName);
                                    this.spawnedCount++;
                                }
                                else
                                {
                                    entityEnemy.OnEntityUnload();
                                }
                            }
                            flag = true;
                        }
                    }
                }
            }
            else
            {
                // Picks the bundle whose running count total first exceeds spawnedCount. With
                // counts [2, 3] and 2 spawned, the totals are 2 then 5, so bundle 1 is used. Once
                // spawnedCount reaches the total, spawnBundle stays default, its stage is null,
                // and the pass ends.
                int num4 = 0;
                GameStageGroup.SpawnBundle spawnBundle = default(GameStageGroup.SpawnBundle);
                for (int i = 0; i < this.spawnCountList.Count; i++)
                {
                    num4 += this.spawnCountList[i];
                    if (num4 > this.spawnedCount)
                    {
                        spawnBundle = this.group.bundles[i];
                        break;
                    }
                }
                if (spawnBundle.stage != null)
                {
                    // Only the first spawn entry of the stage matching curStage is used, and the
                    // enemy is a random member of that entity group.
                    GameStageDefinition.Stage stage = spawnBundle.stage.GetStage(this.curStage);
                    if (stage != null)
                    {
                        GameStageDefinition.Spawn spawn = stage.GetSpawn(0);
                        int num5 = this.TakeHiddenSpawnPoint(world);
                        if (num5 >= 0)
                        {
                            SleeperVolume.SpawnPoint spawnPoint2 = this.spawnPoints[num5];
                            BlockValue block2 = world.GetBlock(spawnPoint2.pos);
                            if (block2.type == BlockValue.Air.type)
                            {
                                Log.Out("Spawning sleeper group around: " + spawn.groupName);
                                int randomFromGroup = EntityGroups.GetRandomFromGroup(spawn.groupName);
                                EntityEnemy entityEnemy2 = (EntityEnemy)EntityFactory.CreateEntity(randomFromGroup, spawnPoint2.pos.ToVector3() + new Vector3(0.5f, 0f, 0.5f));
                                if (spawnPoint2.blockID == 0 || !((BlockSleeper)Block.list[spawnPoint2.blockID]).ExcludesWalkType(entityEnemy2.GetWalkType()))
                                {
                                    entityEnemy2.SetRotation(new Vector3(0f, spawnPoint2.rot, 0f));
                                    entityEnemy2.SetSpawnerSource(EnumSpawnerSource.Dynamic);
                                    entityEnemy2.IsSleeper = true;
                                    entityEnemy2.IsSleeperDecoy = (this.group.decoyChance > 0f && UnityEngine.Random.value <= this.group.decoyChance);
                                    entityEnemy2.SleeperSpawnPosition = spawnPoint2.pos.ToVector3();
                                    entityEnemy2.SleeperSpawnLookDir = spawnPoint2.look;
                                    if (entityEnemy2.IsSleeperDecoy && this.group.decoy1hpChance > 0f && UnityEngine.Random.value <= this.group.decoy1hpChance)
                                    {
                                        entityEnemy2.Health = 1;
                                    }
                                    entityEnemy2.TriggerSleeperPose(spawnPoint2.pose);
                                    world.SpawnEntityInWorld(entityEnemy2);
                                    if (this.entities == null)
                                    {
                                        this.entities = new List<int>();
                                    }
                                    // A fresh spawn creates map on demand; the re-add path only
                                    // runs when map already holds entries.
                                    if (this.map == null)
                                    {
                                        this.map = new Dictionary<int, string>();
                                    }
                                    this.entities.Add(entityEnemy2.entityId);
                                    this.map.Add(entityEnemy2.entityId, EntityClass.list[entityEnemy2.entityClass].entityClassName);
                                    this.spawnedCount++;
                                }
                                else
                                {
                                    entityEnemy2.OnEntityUnload();
                                }
                            }
                            flag = true;
                        }
                    }
                }
            }
        }
        this.wasSpawned = flag;
        // Dropping the queue when a pass ends means the next TryDoRespawn rebuilds it from map.
        if (!flag)
        {
            this.readdToSpawnList = null;
        }
    }

    /// <summary>
    /// Half-open test: mins is inclusive and maxs exclusive on each axis. The touch tests use the
    /// same rule after widening the box by their margins.
    /// </summary>
    public bool Contains(int _x, int _y, int _z)
    {
        return _x >= this.mins.x && _x < this.maxs.x && _y >= this.mins.y && _y < this.maxs.y && _z >= this.mins.z && _z < this.maxs.z;
    }

    /// <summary>
    /// Captures the sleeper block's look vector, its rotation for this block value, its pose and
    /// the block type id. The list is created on first use.
    /// </summary>
    public void AddSpawnPoint(int _x, int _y, int _z, BlockSleeper _classInstance, BlockValue _blockValue)
    {
        if (this.spawnPoints == null)
        {
            this.spawnPoints = new List<SleeperVolume.SpawnPoint>();
        }
        this.spawnPoints.Add(new SleeperVolume.SpawnPoint(new Vector3i(_x, _y, _z), _classInstance.look, _classInstance.GetSleeperRotation(_blockValue), _classInstance.pose, (int)_blockValue.type));
    }

    /// <summary>
    /// Sets only bounds, group name, group and stage adjustment; every counter and list starts
    /// empty or null. A null group makes TryDoRespawn return at once.
    /// </summary>
    public static SleeperVolume Create(string groupName, Vector3i _mins, Vector3i _maxs, Vector3i _offset, string _gameStageAdj)
    {
        SleeperVolume sleeperVolume = new SleeperVolume();
        sleeperVolume.mins = _mins;
        sleeperVolume.maxs = _maxs;
        sleeperVolume.groupName = groupName;
        sleeperVolume.group = GameStageGroup.TryGet(groupName);
        sleeperVolume.gameStageAdj = _gameStageAdj;
        return sleeperVolume;
    }

    /// <summary>
    /// Reads the layout that Write produces for version 9 and each older version. A version above
    /// SaveVersion returns null. Each field added later is guarded by a version check, so older
    /// saves leave it at its default.
    /// </summary>
    public static SleeperVolume Read(BinaryReader _br)
    {
        SleeperVolume sleeperVolume = new SleeperVolume();
        byte b = _br.ReadByte();
        if (b > SleeperVolume.SaveVersion)
        {
            global::Log.Warning("Incompatible SleeperVolume version #");
            return null;
        }
        // Versions 2 and up carry the group name. An empty name leaves group null.
        if (b > 1)
        {
            sleeperVolume.groupName = _br.ReadString();
            if (!string.IsNullOrEmpty(sleeperVolume.groupName))
            {
                sleeperVolume.group = GameStageGroup.TryGet(sleeperVolume.groupName);
            }
        }
        sleeperVolume.mins = new Vector3i(_br.ReadInt32(), _br.ReadInt32(), _br.ReadInt32());
        sleeperVolume.maxs = new Vector3i(_br.ReadInt32(), _br.ReadInt32(), _br.ReadInt32());
        sleeperVolume.cooldownWorldTime = _br.ReadUInt64();
        if (b > 1)
        {
            sleeperVolume.currentUpdateTime = _br.ReadUInt64();
            sleeperVolume.spawnedCount = _br.ReadInt32();
            if (b > 7)
            {
                sleeperVolume.killedCount = _br.ReadInt32();
            }
            sleeperVolume.curStage = _br.ReadInt32();
            // Version 4 stored an int where later versions store the adjustment name. That int is
            // read and discarded, and the name becomes empty.
            if (b > 3)
            {
                if (b > 4)
                {
                    sleeperVolume.gameStageAdj = _br.ReadString();
                }
                else
                {
                    sleeperVolume.gameStageAdj = string.Empty;
                    _br.ReadInt32();
                }
            }
        }
        if (b > 5)
        {
            sleeperVolume.cooldownCountDown = _br.ReadInt32();
        }
        sleeperVolume.wasSpawned = _br.ReadBoolean();
        sleeperVolume.wasTouched = _br.ReadBoolean();
        // Lists are stored as a byte count followed by entries. A count of 0 leaves the list null,
        // matching how the other methods treat "none".
        int num = (int)_br.ReadByte();
        if (num > 0)
        {
            sleeperVolume.spawnPoints = new List<SleeperVolume.SpawnPoint>(num);
            for (int i = 0; i < num; i++)
            {
                sleeperVolume.spawnPoints.Add(SleeperVolume.SpawnPoint.Read(_br, (int)b));
            }
        }
        if (b > 1)
        {
            num = (int)_br.ReadByte();
            if (num > 0)
            {
                sleeperVolume.spawnIndexList = new List<int>(num);
                for (int j = 0; j < num; j++)
                {
                    sleeperVolume.spawnIndexList.Add((int)_br.ReadByte());
                }
            }
        }
        num = (int)_br.ReadByte();
        if (num > 0)
        {
            sleeperVolume.entities = new List<int>(num);
            for (int k = 0; k < num; k++)
            {
                sleeperVolume.entities.Add(_br.ReadInt32());
            }
        }
        if (b > 7)
        {
            num = (int)_br.ReadByte();
            if (num > 0)
            {
                sleeperVolume.map = new Dictionary<int, string>();
                for (int l = 0; l < num; l++)
                {
                    int num2 = _br.ReadInt32();
                    // A duplicate id still consumes its string so the stream stays aligned, and
                    // the entry read first is kept.
                    if (sleeperVolume.map.ContainsKey(num2))
                    {
                        global::Log.Warning("SleeperVolume read entity map duplicate key (ignoring) " + num2 + " old: " + _br.ReadString() + " new: " + sleeperVolume.map[num2] + ".");
                    }
                    else
                    {
                        sleeperVolume.map.Add(num2, _br.ReadString());
                    }
                }
            }
        }
        if (b > 2)
        {
            num = (int)_br.ReadByte();
            if (num > 0)
            {
                sleeperVolume.spawnCountList = new List<int>(num);
                for (int m = 0; m < num; m++)
                {
                    sleeperVolume.spawnCountList.Add(_br.ReadInt32());
                }
            }
        }
        return sleeperVolume;
    }

    /// <summary>
    /// Always writes the newest layout, in the field order Read expects for version 9. Null strings
    /// are written as empty, and null lists as a count of 0. List counts and spawn indices are cast
    /// to byte.
    /// </summary>
    public void Write(BinaryWriter _bw)
    {
        _bw.Write(SleeperVolume.SaveVersion);
        _bw.Write(this.groupName ?? string.Empty);
        _bw.Write(this.mins.x);
        _bw.Write(this.mins.y);
        _bw.Write(this.mins.z);
        _bw.Write(this.maxs.x);
        _bw.Write(this.maxs.y);
        _bw.Write(this.maxs.z);
        _bw.Write(this.cooldownWorldTime);
        _bw.Write(this.currentUpdateTime);
        _bw.Write(this.spawnedCount);
        _bw.Write(this.killedCount);
        _bw.Write(this.curStage);
        _bw.Write(this.gameStageAdj ?? string.Empty);
        _bw.Write(this.cooldownCountDown);
        _bw.Write(this.wasSpawned);
        _bw.Write(this.wasTouched);
        _bw.Write((byte)((this.spawnPoints == null) ? 0 : this.spawnPoints.Count));
        if (this.spawnPoints != null)
        {
            for (int i = 0; i < this.spawnPoints.Count; i++)
            {
                this.spawnPoints[i].Write(_bw);
            }
        }
        _bw.Write((byte)((this.spawnIndexList == null) ? 0 : this.spawnIndexList.Count));
        if (this.spawnIndexList != null)
        {
            for (int j = 0; j < this.spawnIndexList.Count; j++)
            {
                _bw.Write((byte)this.spawnIndexList[j]);
            }
        }
        _bw.Write((byte)((this.entities == null) ? 0 : this.entities.Count));
        if (this.entities != null)
        {
            for (int k = 0; k < this.entities.Count; k++)
            {
                _bw.Write(this.entities[k]);
            }
        }
        _bw.Write((byte)((this.map == null) ? 0 : this.map.Count));
        if (this.map != null)
        {
            // Each map entry is written as id then class name, the pair Read adds back.
            foreach (KeyValuePair<int, string> keyValuePair in this.map)
            {
                _bw.Write(keyValuePair.Key);
                _bw.Write(keyValuePair.Value);
            }
        }
        _bw.Write((byte)((this.spawnCountList == null) ? 0 : this.spawnCountList.Count));
        if (this.spawnCountList != null)
        {
            for (int l = 0; l < this.spawnCountList.Count; l++)
            {
                _bw.Write(this.spawnCountList[l]);
            }
        }
    }

    /// <summary>
    /// Written first by Write. Read rejects anything higher and uses lower values to skip fields
    /// added later.
    /// </summary>
    private const byte SaveVersion = 9;

    /// <summary>
    /// Maps entity id to entity class name for enemies of the current or last pass not known to be
    /// dead. A later pass uses it to restore or recreate them.
    /// </summary>
    private Dictionary<int, string> map;

    private List<SleeperVolume.SpawnPoint> spawnPoints;

    /// <summary>
    /// Indices into spawnPoints not yet taken this pass.
    /// </summary>
    private List<int> spawnIndexList;

    /// <summary>
    /// Ids of enemies the region is tracking; null when there are none, which switches touch
    /// detection to the idle margins.
    /// </summary>
    private List<int> entities;

    /// <summary>
    /// Rolled count per group bundle for the current pass.
    /// </summary>
    private List<int> spawnCountList;

    /// <summary>
    /// Remembered ids waiting to be re-added during a restore pass; null outside one.
    /// </summary>
    private List<int> readdToSpawnList;

    private GameStageGroup group;

    private int spawnedCount;

    private int killedCount;

    private int curStage;

    /// <summary>
    /// worldTime before which a touched region will not respawn.
    /// </summary>
    private ulong cooldownWorldTime;

    /// <summary>
    /// Next worldTime at which UpdateSpawning may act.
    /// </summary>
    private ulong currentUpdateTime;

    /// <summary>
    /// True while a spawn pass is running.
    /// </summary>
    private bool wasSpawned;

    /// <summary>
    /// Set when the region was cleared or the empty roll failed. It makes cooldownWorldTime binding
    /// and turns on the spawn-point veto.
    /// </summary>
    private bool wasTouched;

    private string groupName;

    private string gameStageAdj;

    /// <summary>
    /// Ticks left before idle sleepers are despawned; reset to 100 on each touch.
    /// </summary>
    private int cooldownCountDown;

    /// <summary>
    /// Player recorded by CheckTouching and consumed by the next Tick.
    /// </summary>
    private EntityPlayer playerTouching;

    private Vector3i minsValue;

    private Vector3i maxsValue;

    /// <summary>
    /// Offsets from a spawn block's center: a 3 by 3 grid at the center's height and another one
    /// unit above, giving the 18 ray targets.
    /// </summary>
    private static readonly Vector3[] visibilityOffsets = new Vector3[]
    {
        new Vector3(-1f, 0f, -1f),
        new Vector3(-1f, 0f, 0f),
        new Vector3(-1f, 0f, 1f),
        new Vector3(0f, 0f, -1f),
        new Vector3(0f, 0f, 0f),
        new Vector3(0f, 0f, 1f),
        new Vector3(1f, 0f, -1f),
        new Vector3(1f, 0f, 0f),
        new Vector3(1f, 0f, 1f),
        new Vector3(-1f, 1f, -1f),
        new Vector3(-1f, 1f, 0f),
        new Vector3(-1f, 1f, 1f),
        new Vector3(0f, 1f, -1f),
        new Vector3(0f, 1f, 0f),
        new Vector3(0f, 1f, 1f),
        new Vector3(1f, 1f, -1f),
        new Vector3(1f, 1f, 0f),
        new Vector3(1f, 1f, 1f)
    };

    private static readonly int idleTouchMarginXZ = 6;

    private static readonly int idleTouchMarginY = 0;

    private static readonly int activeTouchMargin = 30;

    /// <summary>
    /// Saved description of one sleeper spot: block position, look direction, yaw, pose id and
    /// sleeper block type.
    /// </summary>
    public struct SpawnPoint
    {
        public SpawnPoint(Vector3i _pos, Vector3 _look, float _rot, int _pose, int _blockID)
        {
            this.pos = _pos;
            this.look = _look;
            this.rot = _rot;
            this.pose = _pose;
            this.blockID = _blockID;
        }

        /// <summary>
        /// The version checks mirror Write. look is read from version 7 on and is Vector3.forward
        /// before that; blockID is read from version 9 on and is 0 before that.
        /// </summary>
        public static SleeperVolume.SpawnPoint Read(BinaryReader _br, int _version)
        {
            Vector3i pos = new Vector3i(_br.ReadInt32(), _br.ReadInt32(), _br.ReadInt32());
            Vector3 vforward = Vector3.forward;
            if (_version > 6)
            {
                vforward = new Vector3(_br.ReadSingle(), _br.ReadSingle(), _br.ReadSingle());
            }
            float rot = _br.ReadSingle();
            byte pose = _br.ReadByte();
            int blockID;
            if (_version > 8)
            {
                blockID = (int)_br.ReadUInt16();
            }
            else
            {
                blockID = 0;
            }
            return new SleeperVolume.SpawnPoint(pos, vforward, rot, (int)pose, blockID);
        }

        /// <summary>
        /// pose is saved as one byte and blockID as an unsigned 16-bit value.
        /// </summary>
        public void Write(BinaryWriter _bw)
        {
            _bw.Write(this.pos.x);
            _bw.Write(this.pos.y);
            _bw.Write(this.pos.z);
            _bw.Write(this.look.x);
            _bw.Write(this.look.y);
            _bw.Write(this.look.z);
            _bw.Write(this.rot);
            _bw.Write((byte)this.pose);
            _bw.Write((ushort)this.blockID);
        }

        public readonly Vector3i pos;

        public readonly Vector3 look;

        public readonly float rot;

        public readonly int pose;

        public readonly int blockID;
    }
}
