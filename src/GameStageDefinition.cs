using System.Collections.Generic;

/// <summary>
/// A spawner from gamestages.xml: for each game stage from which it changes, what it spawns.
/// </summary>
public class GameStageDefinition
{
    public static Dictionary<string, GameStageDefinition> definitions = new Dictionary<string, GameStageDefinition>();

    public string name;

    /// <summary>By ascending stageNum.</summary>
    private List<GameStageDefinition.Stage> stages = new List<GameStageDefinition.Stage>();

    public GameStageDefinition(string _name)
    {
        this.name = _name;
    }

    public void AddStage(GameStageDefinition.Stage _stage)
    {
        int i = 0;
        while (i < this.stages.Count && this.stages[i].stageNum < _stage.stageNum)
        {
            i++;
        }
        this.stages.Insert(i, _stage);
    }

    /// <summary>The highest stage not above _gameStage, or null when the first is above it.</summary>
    public GameStageDefinition.Stage GetStage(int _gameStage)
    {
        GameStageDefinition.Stage result = null;
        foreach (GameStageDefinition.Stage stage in this.stages)
        {
            if (stage.stageNum > _gameStage)
            {
                break;
            }
            result = stage;
        }
        return result;
    }

    public class Stage
    {
        public int stageNum;

        private List<GameStageDefinition.Spawn> spawns = new List<GameStageDefinition.Spawn>();

        public Stage(int _stageNum)
        {
            this.stageNum = _stageNum;
        }

        public void AddSpawn(GameStageDefinition.Spawn _spawn)
        {
            this.spawns.Add(_spawn);
        }

        public int SpawnCount
        {
            get { return this.spawns.Count; }
        }

        public GameStageDefinition.Spawn GetSpawn(int _index)
        {
            return this.spawns[_index];
        }
    }

    /// <summary>Up to spawnCount entities of an entity group, at most maxAlive at once.</summary>
    public class Spawn
    {
        public string groupName;

        public int spawnCount;

        public int maxAlive;

        public float chance;

        /// <summary>How long (world time) the spawn lasts; 0 until spawnCount is reached.</summary>
        public ulong duration;

        public Spawn(string _groupName, int _spawnCount, int _maxAlive, float _chance, ulong _duration)
        {
            this.groupName = _groupName;
            this.spawnCount = _spawnCount;
            this.maxAlive = _maxAlive;
            this.chance = _chance;
            this.duration = _duration;
        }
    }
}
