namespace RWG2.Rules
{
    /// <summary>
    /// Which prefabs a hub places on its lots. The hubs of this build place none, so the rule
    /// holds nothing.
    /// </summary>
    public class PrefabSpawnRule
    {
    }
}
