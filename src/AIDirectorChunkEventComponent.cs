/*
 * Turns player activity into zombie scout visits. Events are summed per area of 5 by 5 chunks in
 * chunkMap. When an area's unexpired total reaches 100, the area is cleared, and scouts are sent
 * from a point 30 to 50 blocks away toward the position of its highest-value event. A scout
 * obtains hordes back through CreateHorde. Each Tick updates the scouts and hordes and drops the
 * ones that are finished. Only chunkMap is saved and loaded.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AIDirectorChunkEventComponent : AIDirectorHordeComponent, AIScoutHordeSpawner.IHordeSpawnRequestHandler
{
    /// <summary>
    /// A horde created for a scout. SpawnMore feeds counts into a single AIHordeSpawner for the
    /// zombieScout group, which is created the first time it is needed.
    /// </summary>
    private class VirtualHorde : AIScoutHordeSpawner.IHorde
    {
        private AIDirectorChunkEventComponent controller;

        private AIHordeSpawner spawner;

        private Vector3 startPos;

        private int numSpawned;

        private bool destroyed;

        /// <summary>
        /// True while fewer than 25 have been requested in total; the count covers requests passed
        /// to SpawnMore, not confirmed spawns.
        /// </summary>
        public bool canSpawnMore => numSpawned < 25;

        public bool isSpawning
        {
            get
            {
                if (spawner != null)
                {
                    return spawner.isSpawning;
                }
                return false;
            }
        }

        public VirtualHorde(AIDirectorChunkEventComponent _controller, Vector3 _startPos)
        {
            controller = _controller;
            startPos = _startPos;
        }

        public void SpawnMore(int size)
        {
            // numToSpawn always equals size: with 10 already requested and size 5, num becomes 15
            // and 5 more are queued.
            int num = numSpawned + size;
            int numToSpawn = num - numSpawned;
            numSpawned = num;
            if (spawner != null)
            {
                spawner.numToSpawn += numToSpawn;
                return;
            }
            spawner = new AIHordeSpawner(controller.Director.World, "zombieScout", startPos, 30f);
            spawner.numToSpawn = numToSpawn;
        }

        /// <summary>
        /// Redirects a live spawner and also stores the position, so a spawner created later starts
        /// there.
        /// </summary>
        public void SetSpawnPos(Vector3 pos)
        {
            if (spawner != null)
            {
                spawner.targetPos = pos;
            }
            startPos = pos;
        }

        public void Destroy()
        {
            if (spawner != null)
            {
                spawner.Cleanup();
            }
            spawner = null;
            destroyed = true;
        }

        /// <summary>
        /// Returns true only after Destroy, so the owner removes the horde. A spawner that finishes
        /// is cleaned up and dropped while the horde itself stays, and a later SpawnMore builds a
        /// new one.
        /// </summary>
        public bool Update(double dt)
        {
            if (destroyed)
            {
                return true;
            }
            if (spawner != null && spawner.Update(dt))
            {
                spawner.Cleanup();
                spawner = null;
            }
            return false;
        }
    }

    public const int kBinaryVersion = 1;

    /// <summary>
    /// Width and depth of one activity area, in chunks.
    /// </summary>
    public const int kChunksPerArea = 5;

    /// <summary>
    /// Keyed by MakeChunkKey of the area coordinates, not of single chunks.
    /// </summary>
    private Dictionary<long, AIDirectorChunkData> chunkMap = new Dictionary<long, AIDirectorChunkData>();

    private List<AIScoutHordeSpawner> zombieScouts = new List<AIScoutHordeSpawner>();

    private List<VirtualHorde> hordes = new List<VirtualHorde>();

    public bool HasAnySpawns => !Utils.IsCollectionEmpty(hordes);

    private bool OtherHordesActive => Director.GetComponent<AIDirectorWanderingHordeComponent>().HasAnySpawns || Director.GetComponent<AIDirectorBloodMoonComponent>().BloodMoonActive;

    public override void Tick(double _dt)
    {
        base.Tick(_dt);
        UpdateZombieScouts(_dt);
    }

    private void UpdateZombieScouts(double dt)
    {
        // Both loops run backwards, so RemoveAt does not shift entries that are still to be
        // visited.
        for (int num = zombieScouts.Count - 1; num >= 0; num--)
        {
            if (zombieScouts[num].Update(Director.World, dt))
            {
                if (AIDirectorConstants.DebugOutput)
                {
                    Log.Out("Zombie scout complete");
                }
                zombieScouts[num].Cleanup();
                zombieScouts.RemoveAt(num);
            }
        }
        for (int num2 = hordes.Count - 1; num2 >= 0; num2--)
        {
            if (hordes[num2].Update(dt))
            {
                if (AIDirectorConstants.DebugOutput)
                {
                    Log.Out("Destroy Chunk Event component's hoard");
                }
                hordes.RemoveAt(num2);
            }
        }
    }

    public override void Read(BinaryReader _stream, int _outerVersion)
    {
        // Saves of version 4 or older hold no chunk data, so nothing is read and the map keeps its
        // contents.
        if (_outerVersion <= 4)
        {
            return;
        }
        chunkMap.Clear();
        // The inner version is passed on to each AIDirectorChunkData.Read.
        int num = _stream.ReadInt32();
        int num2 = _stream.ReadInt32();
        for (int i = 0; i < num2; i++)
        {
            long key = _stream.ReadInt64();
            AIDirectorChunkData aIDirectorChunkData = new AIDirectorChunkData();
            aIDirectorChunkData.Read(_stream, num);
            chunkMap[key] = aIDirectorChunkData;
        }
    }

    public override void Write(BinaryWriter _stream)
    {
        _stream.Write(kBinaryVersion);
        // Layout read back by Read: version, entry count, then a key and its chunk data for each
        // entry.
        _stream.Write(chunkMap.Count);
        foreach (KeyValuePair<long, AIDirectorChunkData> item in chunkMap)
        {
            _stream.Write(item.Key);
            item.Value.Write(_stream);
        }
    }

    private AIDirectorChunkData GetChunkDataFromBlocks(Vector3i _blockPos)
    {
        return GetOrCreateChunkDataFromBlocks(_blockPos, _create: false);
    }

    /// <summary>
    /// Returns null when the area has no data and _create is false.
    /// </summary>
    private AIDirectorChunkData GetOrCreateChunkDataFromBlocks(Vector3i _blockPos, bool _create)
    {
        int chunkXZ = World.toChunkXZ(_blockPos.x);
        int chunkXZ2 = World.toChunkXZ(_blockPos.z);
        // Chunk coordinates are divided by 5, rounding down, to get the area: chunks 0 to 4 share
        // area 0 and chunks -5 to -1 area -1.
        long key = WorldChunkCache.MakeChunkKey(Mathf.FloorToInt(chunkXZ / (float)kChunksPerArea), Mathf.FloorToInt(chunkXZ2 / (float)kChunksPerArea));
        if (chunkMap.TryGetValue(key, out var value))
        {
            return value;
        }
        if (_create)
        {
            value = new AIDirectorChunkData();
            chunkMap[key] = value;
        }
        return value;
    }

    public void NotifyEvent(AIDirectorChunkEvent _chunkEvent)
    {
        // Events are ignored while a blood moon is active or while either game stat is off.
        if (GameStats.GetBool(EnumGameStats.ZombieHordeMeter) && GameStats.GetBool(EnumGameStats.IsSpawnEnemies) && !Director.BloodMoonComponent.BloodMoonActive)
        {
            AIDirectorChunkData chunkData = GetOrCreateChunkDataFromBlocks(_chunkEvent.Position, _create: true);
            chunkData.AddEvent(_chunkEvent);
            UpdateChunkEvent(chunkData);
        }
    }

    public float GetChunkActivityLevel(Vector3i _blockPos)
    {
        // Areas that have never received an event report 0.
        AIDirectorChunkData chunkData = GetChunkDataFromBlocks(_blockPos);
        if (chunkData != null)
        {
            return chunkData.ActivityLevel;
        }
        return 0f;
    }

    public void ExpireEventsInChunk(Vector3i _blockPos)
    {
        AIDirectorChunkData chunkData = GetChunkDataFromBlocks(_blockPos);
        if (chunkData != null)
        {
            chunkData.ExpireEvents(Director.World.worldTime);
        }
    }

    private void UpdateChunkEvent(AIDirectorChunkData _currentEventData)
    {
        if (!GameStats.GetBool(EnumGameStats.ZombieHordeMeter) || !GameStats.GetBool(EnumGameStats.IsSpawnEnemies))
        {
            return;
        }
        // Expired events are removed first, so only live values count toward the threshold.
        _currentEventData.ExpireEvents(Director.World.worldTime);
        // For example, live events worth 40, 35 and 30 sum to 105, which reaches 100, so the 40
        // event is handled.
        if (_currentEventData.ActivityLevel >= 100f)
        {
            AIDirectorChunkEvent mostInterestingEvent = _currentEventData.GetMostInterestingEvent();
            // The area is emptied before the scouts go out, so it has to build up a full 100 again
            // before it can trigger another visit.
            _currentEventData.ClearEvents();
            if (mostInterestingEvent != null)
            {
                HandleChunkEvent(mostInterestingEvent);
            }
            else
            {
                Log.Out("...missing chunk event data, wtf?");
            }
        }
    }

    private void HandleChunkEvent(AIDirectorChunkEvent _chunkEvent)
    {
        SpawnScouts(new Vector3(_chunkEvent.Position.x, _chunkEvent.Position.y, _chunkEvent.Position.z));
    }

    /// <summary>
    /// FindHordeTargets picks a start 30 to 50 blocks from targetPos. The new scout gets this
    /// component as its horde request handler, which leads back to CreateHorde.
    /// </summary>
    public void SpawnScouts(Vector3 targetPos)
    {
        if (FindHordeTargets(targetPos, out var hordePos))
        {
            Log.Out(string.Concat("Zombie scout has gone to a horde site ", hordePos, ", and has spotted a target at ", targetPos, "!"));
            zombieScouts.Add(new AIScoutHordeSpawner(this, CreateFakeSpawner(), hordePos, targetPos, false));
        }
        else
        {
            Log.Out("Zombie scouts have failed to locate a suitable starting point for jumping in.");
        }
    }

    /// <summary>
    /// Each scout gets its own EntitySpawner, named zombieScoutSpawn and built from zero vectors
    /// and 0.
    /// </summary>
    private EntitySpawner CreateFakeSpawner()
    {
        return new EntitySpawner("zombieScoutSpawn", Vector3i.zero, Vector3i.zero, 0);
    }

    /// <summary>
    /// The horde is registered here so that UpdateZombieScouts updates it and removes it once it
    /// reports it is destroyed.
    /// </summary>
    public AIScoutHordeSpawner.IHorde CreateHorde(Vector3 startPos)
    {
        VirtualHorde virtualHorde = new VirtualHorde(this, startPos);
        hordes.Add(virtualHorde);
        return virtualHorde;
    }
}
