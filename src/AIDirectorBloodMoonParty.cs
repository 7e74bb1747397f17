/*
 * Spawns and steers blood moon zombies for a group of players who stand close together. The party
 * spawner holds the members, the party level and the spawn timing. Each Tick first refreshes every
 * tracked zombie: dead or despawned ones are dropped, and the rest are retargeted as needed. Then,
 * when spawning is allowed, Tick spawns one zombie near the next member in turn until the alive
 * cap is reached. Each tracked zombie is paired with the player it chases. On each refresh it
 * attacks that player within 100 units and otherwise walks toward the player's position. Players
 * join through AddPlayer or TryAddPlayer, which also point the player's bloodMoonParty back at
 * this party.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIDirectorBloodMoonParty
{
    /// <summary>
    /// Pairs an enemy with the player it chases; TickBloodMoonZombie replaces targetPlayer whenever
    /// that player is dead, not spawned or has entity id -1.
    /// </summary>
    private class BloodMoonZombie
    {
        public EntityPlayer targetPlayer;
        public EntityEnemy zombie;

        public BloodMoonZombie(EntityEnemy _zombie, EntityPlayer _targetPlayer)
        {
            zombie = _zombie;
            targetPlayer = _targetPlayer;
        }
    }

    private const float SpawnDistance = 30f;

    /// <summary>
    /// Square of 30, so TryAddPlayer can compare squared distances without taking a square root.
    /// </summary>
    private const float MergeBuddyRadiusSq = 900f;

    private const float SpawnAttempts = 8f;

    private const float SpawnDirectionRange = 10f;

    private const float SpawnPosDistance = 50f;

    public const float FERAL_SIGHT_DISTANCE = 100f;

    /// <summary>
    /// Square of FERAL_SIGHT_DISTANCE; inside it TickBloodMoonZombie sets an attack target, outside
    /// it only an investigate position.
    /// </summary>
    public const float FERAL_SIGHT_DISTANCE_SQ = 10000f;

    private AIDirectorGameStagePartySpawner partySpawner;

    private AIDirectorBloodMoonComponent controller;

    /// <summary>
    /// Picked once per party and shared by every spawn, so zombies tend to come from the same side
    /// of each member.
    /// </summary>
    private Vector3 spawnDir;

    /// <summary>
    /// Round-robin position in partySpawner.partyMembers for the next spawn attempt.
    /// </summary>
    private int nextMemberIndex;

    private readonly int bloodMoonEnemyCount;

    /// <summary>
    /// Entries leave this list when TickBloodMoonZombie returns false during Tick, or all at once
    /// in KillPartyZombies.
    /// </summary>
    private List<BloodMoonZombie> bloodMoonZombies = new List<BloodMoonZombie>();

    public AIDirectorBloodMoonParty(EntityPlayer _initialPlayer, AIDirectorBloodMoonComponent _controller, int _day, int _bloodMoonCount)
    {
        partySpawner = new AIDirectorGameStagePartySpawner(_controller.Director.World, "bmzDefault");
        partySpawner.AddMember(_initialPlayer);
        // Back reference from the player to the party; AddPlayer sets it the same way for later
        // members.
        _initialPlayer.bloodMoonParty = this;
        controller = _controller;
        // Random.value lies in 0..1, so the angle covers a full turn about the up axis; the result
        // is a horizontal vector of length 50.
        spawnDir = Quaternion.AngleAxis(360f * Random.value, Vector3.up) * Vector3.forward * SpawnPosDistance;
        bloodMoonEnemyCount = _bloodMoonCount;
    }

    /// <summary>
    /// Returns true after a successful spawn, when the alive cap is reached, or when the spawner is
    /// not ready. Returns false when _canSpawn is false, the party has no members or the spawn
    /// attempt fails.
    /// </summary>
    public bool Tick(World _world, double _dt, bool _canSpawn)
    {
        // A party level of -1 is replaced through ResetPartyLevel, which passes 0 to the spawner.
        if (partySpawner.partyLevel == -1)
        {
            ResetPartyLevel();
        }
        int i = 0;
        BloodMoonZombie entry;
        // The index advances only when nothing is removed, so RemoveAt never makes the loop skip
        // the entry that slides into slot i.
        while (i < bloodMoonZombies.Count)
        {
            entry = bloodMoonZombies[i];
            if (!TickBloodMoonZombie(entry))
            {
                bloodMoonZombies.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
        partySpawner.Tick(_dt);
        bool flag = false;
        if (_canSpawn)
        {
            if (!partySpawner.canSpawn)
            {
                return true;
            }
            // nextMemberIndex is a round-robin index into the members, so each member gets
            // a spawn in turn. It wraps to 0 at the end of the list, which may have shrunk since
            // the last tick.
            if (nextMemberIndex >= partySpawner.partyMembers.Count)
            {
                nextMemberIndex = 0;
            }
            if (nextMemberIndex < partySpawner.partyMembers.Count)
            {
                EntityPlayer entityPlayer = partySpawner.partyMembers[nextMemberIndex];
                // The cap applies only when maxAlive is positive: for example, maxAlive 20, a
                // BloodMoonEnemyCount stat of 8 and 3 members gives min(20, 24) = 20 zombies
                // alive.
                if (partySpawner.maxAlive > 0 && bloodMoonZombies.Count >= Mathf.Min(partySpawner.maxAlive, GameStats.GetInt(EnumGameStats.BloodMoonEnemyCount) * partySpawner.partyMembers.Count))
                {
                    flag = true;
                }
                else if (SpawnBloodMoonZombie(_world, entityPlayer, entityPlayer.GetPosition(), spawnDir))
                {
                    nextMemberIndex++;
                    flag = true;
                }
                else
                {
                    // The index also advances on failure, so a member with no usable spawn point
                    // does not block spawns for the others.
                    nextMemberIndex++;
                }
            }
        }
        return flag;
    }

    public void PlayerLoggedOut(EntityPlayer _player)
    {
        partySpawner.RemoveMember(_player, _checkLevel: false);
        // The member list just shrank, so the round-robin index is wrapped to stay inside it.
        if (nextMemberIndex >= partySpawner.partyMembers.Count)
        {
            nextMemberIndex = 0;
        }
    }

    public void KillPartyZombies()
    {
        // Lowers the spawner's count by every tracked entry before they are killed, balancing the
        // IncSpawnCount done for each spawn.
        partySpawner.DecSpawnCount(bloodMoonZombies.Count);
        for (int i = 0; i < bloodMoonZombies.Count; i++)
        {
            BloodMoonZombie entry = bloodMoonZombies[i];
            // Only zombies that still exist and are alive get killed; the rest are simply dropped
            // by the Clear below.
            if (!(entry.zombie == null) && !entry.zombie.IsDead() && !entry.zombie.IsDespawned && !(entry.zombie.gameObject == null))
            {
                entry.zombie.Kill(DamageResponse.New(true));
            }
        }
        bloodMoonZombies.Clear();
    }

    public bool IsEmpty => partySpawner.partyMembers.Count < 1;

    public bool IsMemberOfParty(int _entityID)
    {
        return partySpawner.IsMemberOfParty(_entityID);
    }

    /// <summary>
    /// Joins the player when they are within 30 units of any one member: a member at (0,0,0) and a
    /// player at (18,0,24) give 324 + 576 = 900, which is not over 900, so the player joins.
    /// </summary>
    public bool TryAddPlayer(EntityPlayer _player)
    {
        int i = 0;
        EntityPlayer entityPlayer;
        float sqrMagnitude;
        while (i < partySpawner.partyMembers.Count)
        {
            entityPlayer = partySpawner.partyMembers[i];
            sqrMagnitude = (entityPlayer.GetPosition() - _player.GetPosition()).sqrMagnitude;
            // Uses MergeBuddyRadiusSq (900). A player joins when within 30 units of any
            // single member.
            if (sqrMagnitude <= MergeBuddyRadiusSq)
            {
                AddPlayer(_player);
                return true;
            }
            i++;
        }
        return false;
    }

    public void AddPlayer(EntityPlayer _player)
    {
        partySpawner.AddMember(_player);
        _player.bloodMoonParty = this;
    }

    /// <summary>
    /// Starts steering an existing enemy toward target from the next Tick on; the spawner's spawn
    /// count is not changed.
    /// </summary>
    public void TakeoverZombie(EntityEnemy zombie, EntityPlayer target)
    {
        bloodMoonZombies.Add(new BloodMoonZombie(zombie, target));
    }

    private void ResetPartyLevel()
    {
        partySpawner.ResetPartyLevel(0);
    }

    /// <summary>
    /// Returns false without spawning when the global enemy limit is reached, the player is not a
    /// valid living target, or no spawn point is found.
    /// </summary>
    private bool SpawnBloodMoonZombie(World world, EntityPlayer player, Vector3 playerPos, Vector3 spawnPos)
    {
        if (GameStats.GetInt(EnumGameStats.EnemyCount) >= GamePrefs.GetInt(EnumGamePrefs.MaxSpawnedZombies))
        {
            return false;
        }
        if (player.IsDead() || !player.IsSpawned() || player.entityId == -1)
        {
            return false;
        }
        // Vector3 is a struct, so only this local copy is turned and spawnDir keeps its value;
        // Random.value 0.75 gives (1.5 - 1) * 10 = 5 degrees, and the full range is -10 to 10.
        spawnPos = Quaternion.AngleAxis((Random.value * 2f - 1f) * SpawnDirectionRange, Vector3.up) * spawnPos;
        // Searches for a point 30 to 40 units from the spot that lies along the turned direction
        // from the player.
        if (!world.GetRandomSpawnPositionMinMaxToPosition(playerPos + spawnPos, 30, 40, _randomizeSpawnHeight: true, out var pos))
        {
            return false;
        }
        Log.Out("Bloodmoon attempting to spawn " + partySpawner.spawnGroupName);
        // The entity class comes from the spawner's group, which the constructor sets to
        // bmzDefault.
        int randomFromGroup = EntityGroups.GetRandomFromGroup(partySpawner.spawnGroupName);
        EntityEnemy entityEnemy = (EntityEnemy)EntityFactory.CreateEntity(randomFromGroup, pos);
        world.SpawnEntityInWorld(entityEnemy);
        entityEnemy.SetSpawnerSource(EnumSpawnerSource.Dynamic);
        int num = GameUtils.WorldTimeToDays(world.worldTime);
        int num2 = GameUtils.WorldTimeToHours(world.worldTime);
        int num3 = GameUtils.WorldTimeToMinutes(world.worldTime);
        Log.Out("Bloodmoon day {0} hour {1:00}, min {2:00} special zombie {3} spawned near player {4}", num, num2, num3, bloodMoonZombies.Count + 1, player.entityId);
        // Marks the new enemy as a feral horde zombie and as a chunk observer.
        entityEnemy.IsHordeZombie = true;
        entityEnemy.isFeral = true;
        entityEnemy.bIsChunkObserver = true;
        BloodMoonZombie entry = new BloodMoonZombie(entityEnemy, player);
        bloodMoonZombies.Add(entry);
        // Gives the zombie its target at once instead of waiting for the next Tick; the result is
        // ignored because the entry was just added.
        TickBloodMoonZombie(entry);
        // Paired with the DecSpawnCount in KillPartyZombies.
        partySpawner.IncSpawnCount();
        return true;
    }

    /// <summary>
    /// Returns the nearest member who is alive, spawned and has a valid entity id, or null when
    /// there is no such member.
    /// </summary>
    private EntityPlayer FindTarget(Vector3 zombiePosition)
    {
        float num = float.MaxValue;
        EntityPlayer result = null;
        for (int i = 0; i < partySpawner.partyMembers.Count; i++)
        {
            EntityPlayer entityPlayer = partySpawner.partyMembers[i];
            if (entityPlayer.IsDead() || !entityPlayer.IsSpawned() || entityPlayer.entityId == -1)
            {
                continue;
            }
            float sqrMagnitude = (zombiePosition - entityPlayer.GetPosition()).sqrMagnitude;
            // The comparison is strict, so on equal distances the member found earlier stays the
            // target.
            if (!(sqrMagnitude >= num))
            {
                num = sqrMagnitude;
                result = entityPlayer;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns false when the entry should be dropped: the zombie is gone, or no target could be
    /// found, in which case the zombie is killed first.
    /// </summary>
    private bool TickBloodMoonZombie(BloodMoonZombie bmZombie)
    {
        if (bmZombie.zombie == null || bmZombie.zombie.IsDead() || bmZombie.zombie.IsDespawned || bmZombie.zombie.gameObject == null)
        {
            return false;
        }
        if (bmZombie.targetPlayer == null || bmZombie.targetPlayer.IsDead() || !bmZombie.targetPlayer.IsSpawned() || bmZombie.targetPlayer.entityId == -1)
        {
            bmZombie.targetPlayer = FindTarget(bmZombie.zombie.GetPosition());
        }
        if (bmZombie.targetPlayer != null)
        {
            float sqrMagnitude = (bmZombie.zombie.GetPosition() - bmZombie.targetPlayer.GetPosition()).sqrMagnitude;
            // A zombie 80 units away gives 6400, which is within 10000, so it attacks; at 120
            // units it gives 14400, so it only investigates the player's position.
            if (sqrMagnitude <= FERAL_SIGHT_DISTANCE_SQ)
            {
                bmZombie.zombie.SetAttackTarget(bmZombie.targetPlayer, 1200);
            }
            else
            {
                bmZombie.zombie.SetInvestigatePosition(bmZombie.targetPlayer.GetPosition(), 1200);
            }
        }
        else
        {
            // No valid member is left to chase, so the zombie is killed and the false return makes
            // Tick drop the entry.
            bmZombie.zombie.Kill(DamageResponse.New(true));
            return false;
        }
        return true;
    }
}
