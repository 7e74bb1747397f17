using System.Collections.Generic;

/// <summary>
/// Spawns for a party of players from a game-stage spawner (gamestages.xml): at the party's level
/// it takes the spawner's stage and works through that stage's spawns in order. A spawn is done
/// when its count has been spawned or, when it has a duration, when that world time has passed.
/// </summary>
public class AIDirectorGameStagePartySpawner
{
    public List<EntityPlayer> partyMembers = new List<EntityPlayer>();

    /// <summary>The game stage the spawns are taken at; -1 until ResetPartyLevel sets it.</summary>
    public int partyLevel = -1;

    /// <summary>The entity group of the spawn under way (null when none is).</summary>
    public string spawnGroupName;

    /// <summary>The most entities of the spawn under way alive at once.</summary>
    public int maxAlive;

    private World world;

    private GameStageDefinition definition;

    private GameStageDefinition.Stage stage;

    private GameStageDefinition.Spawn spawn;

    private int spawnIndex;

    private int spawnCount;

    private ulong spawnEndTime;

    /// <summary>Everyone who joined, kept when they leave so that they find the party again.</summary>
    private List<int> memberIds = new List<int>();

    public AIDirectorGameStagePartySpawner(World _world, string _gameStageName)
    {
        this.world = _world;
        GameStageDefinition.definitions.TryGetValue(_gameStageName, out this.definition);
    }

    /// <summary>Whether the spawn under way has entities left to spawn.</summary>
    public bool canSpawn
    {
        get
        {
            return this.spawn != null && this.spawnCount < this.spawn.spawnCount;
        }
    }

    public void AddMember(EntityPlayer _player)
    {
        this.partyMembers.Add(_player);
        if (!this.memberIds.Contains(_player.entityId))
        {
            this.memberIds.Add(_player.entityId);
        }
    }

    /// <summary>With _checkLevel the party's level is taken again before the next use.</summary>
    public void RemoveMember(EntityPlayer _player, bool _checkLevel)
    {
        this.partyMembers.Remove(_player);
        if (_checkLevel)
        {
            this.partyLevel = -1;
        }
    }

    public bool IsMemberOfParty(int _entityId)
    {
        return this.memberIds.Contains(_entityId);
    }

    /// <summary>Sets the level and starts over with the first spawn of the spawner's stage for it.</summary>
    public void ResetPartyLevel(int _partyLevel)
    {
        this.partyLevel = _partyLevel;
        this.stage = this.definition != null ? this.definition.GetStage(_partyLevel) : null;
        this.startSpawn(0);
    }

    /// <summary>Moves on to the stage's next spawn when the one under way is done; false when none is left.</summary>
    public bool Tick(double _dt)
    {
        if (this.spawn != null && (this.spawn.duration > 0 ? this.world.worldTime >= this.spawnEndTime : this.spawnCount >= this.spawn.spawnCount))
        {
            this.startSpawn(this.spawnIndex + 1);
        }
        return this.spawn != null;
    }

    public void IncSpawnCount()
    {
        this.spawnCount++;
    }

    public void DecSpawnCount(int _count)
    {
        this.spawnCount = System.Math.Max(this.spawnCount - _count, 0);
    }

    private void startSpawn(int _index)
    {
        this.spawnIndex = _index;
        this.spawnCount = 0;
        this.spawn = this.stage != null && _index < this.stage.SpawnCount ? this.stage.GetSpawn(_index) : null;
        this.spawnGroupName = this.spawn != null ? this.spawn.groupName : null;
        this.maxAlive = this.spawn != null ? this.spawn.maxAlive : 0;
        this.spawnEndTime = this.spawn != null ? this.world.worldTime + this.spawn.duration : 0;
    }
}
