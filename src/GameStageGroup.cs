using System.Collections.Generic;

/// <summary>
/// A sleeper group from gamestages.xml: bundles of spawners, each spawning a number of entities.
/// </summary>
public class GameStageGroup
{
    public static Dictionary<string, GameStageGroup> groups = new Dictionary<string, GameStageGroup>();

    /// <summary>Game stage adjustments by name; a volume adds its adjustment to the player's stage.</summary>
    public static Dictionary<string, int> adjust = new Dictionary<string, int>();

    /// <summary>The group of volumes that name none.</summary>
    public static string defaultGroupName;

    public float emptyChance;

    public float decoyChance;

    public float decoy1hpChance;

    public List<GameStageGroup.SpawnBundle> bundles = new List<GameStageGroup.SpawnBundle>();

    /// <summary>The named group, or null.</summary>
    public static GameStageGroup TryGet(string _name)
    {
        GameStageGroup group;
        GameStageGroup.groups.TryGetValue(_name, out group);
        return group;
    }

    /// <summary>From count.x to count.y spawns of stage's spawner.</summary>
    public struct SpawnBundle
    {
        public Vector2i count;

        public GameStageDefinition stage;
    }
}
