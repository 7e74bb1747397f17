using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns the enemies and animals of the biomes around the players as spawning.xml says: every
/// few seconds, for each player, the spawn entries of the biome the player stands in that fit the
/// time of day, each up to its maxcount of living entities around that player and at most one
/// each respawndelay (world time); enemies only while enemies spawn and fewer than
/// MaxSpawnedZombies live. An entity appears on the ground 24 to 40 blocks from the player.
/// </summary>
public class SpawnManagerBiomes
{
    private const int kMinDistance = 24;
    private const int kMaxDistance = 40;

    private World world;

    private float nextCheck;

    /// <summary>The entities spawned for each entry (by player and group) and when the entry may spawn again.</summary>
    private Dictionary<string, List<Entity>> spawned = new Dictionary<string, List<Entity>>();

    private Dictionary<string, ulong> nextSpawnTime = new Dictionary<string, ulong>();

    public SpawnManagerBiomes(World _world)
    {
        this.world = _world;
    }

    public void Update()
    {
        if (Time.time < this.nextCheck)
        {
            return;
        }
        this.nextCheck = Time.time + 3f;
        foreach (EntityPlayer player in this.world.Players.list)
        {
            BiomeDefinition biome = this.world.GetBiome((int)player.position.x, (int)player.position.z);
            BiomeSpawnEntityGroupList groups = biome == null ? null : BiomeSpawningClass.list[biome.m_sBiomeName];
            if (groups != null && !player.IsDead())
            {
                foreach (BiomeSpawnEntityGroupData data in groups.list)
                {
                    this.spawn(player, data);
                }
            }
        }
    }

    private void spawn(EntityPlayer _player, BiomeSpawnEntityGroupData _data)
    {
        if (!(_data.daytime == EDaytime.Any || (_data.daytime == EDaytime.Day) == this.world.IsDaytime()))
        {
            return;
        }
        bool enemies = EntityGroups.IsEnemyGroup(_data.entityGroupRefName);
        if (enemies && (!GameStats.GetBool(EnumGameStats.IsSpawnEnemies) || GameStats.GetInt(EnumGameStats.EnemyCount) >= GamePrefs.GetInt(EnumGamePrefs.MaxSpawnedZombies)))
        {
            return;
        }
        string key = _player.entityId + "/" + _data.entityGroupRefName + "/" + _data.daytime;
        List<Entity> entities;
        if (!this.spawned.TryGetValue(key, out entities))
        {
            entities = this.spawned[key] = new List<Entity>();
        }
        entities.RemoveAll(_e => _e.IsDead() || _e.IsDespawned);
        ulong next;
        if (entities.Count >= _data.maxCount || (this.nextSpawnTime.TryGetValue(key, out next) && this.world.worldTime < next))
        {
            return;
        }
        Vector3 pos;
        if (!this.world.GetRandomSpawnPositionMinMaxToPosition(_player.position, kMinDistance, kMaxDistance, false, out pos))
        {
            return;
        }
        Entity entity = EntityFactory.CreateEntity(EntityGroups.GetRandomFromGroup(_data.entityGroupRefName), pos);
        if (entity is EntityEnemy)
        {
            ((EntityEnemy)entity).SetSpawnerSource(EnumSpawnerSource.Biome);
        }
        this.world.SpawnEntityInWorld(entity);
        entities.Add(entity);
        this.nextSpawnTime[key] = this.world.worldTime + (ulong)_data.respawnDelayInWorldTime;
        Log.Out("Biome spawn of {0} at {1} for player {2}", entity.GetType().Name, pos, _player.entityId);
    }
}
