using UnityEngine;

/// <summary>
/// A quest objective to dig up a buried treasure chest. The server picks the point (the client asks
/// with NetPackageQuestTreasurePoint) and the client's objective keeps it.
/// </summary>
public class ObjectiveTreasureChest : BaseObjective
{
    /// <summary>The radius, in blocks, of the circle the chest is searched in as the quest starts; the TreasureRadius skill shrinks it.</summary>
    public static float TreasureRadiusInitial = 9f;

    /// <summary>Where the chest lies; y is -1 until the server sent the point.</summary>
    public Vector3i position = new Vector3i(0, -1, 0);

    /// <summary>
    /// A point _distance blocks from the player in a random direction, three blocks below the ground,
    /// as the treasure-chest quest action places its chest; y is at most 0 where no chunk is loaded.
    /// </summary>
    public static Vector3i CalculateTreasurePoint(int _entityId, float _distance, string _questID)
    {
        World world = GameManager.Instance.World;
        Entity player = world.GetEntity(_entityId);
        if (player == null)
        {
            return new Vector3i(0, -1, 0);
        }
        Vector3 direction = new Vector3(Random.Range(-1f, 1f), 0f, Random.Range(-1f, 1f));
        direction.Normalize();
        Vector3 point = player.position + direction * _distance;
        return new Vector3i((int)point.x, world.GetHeight((int)point.x, (int)point.z) - 3, (int)point.z);
    }

    /// <summary>
    /// As its quest starts on a client, the objective asks the server for its point, its Value blocks
    /// from the player (50 without one).
    /// </summary>
    public override void AddHooks()
    {
        World world = GameManager.Instance.World;
        if (world != null && world.IsRemote())
        {
            float distance = string.IsNullOrEmpty(this.Value) ? 50f : Utils.ParseFloat(this.Value);
            ConnectionManager.Instance.SendToServer(new NetPackageQuestTreasurePoint(this.OwnerQuest.OwnerJournal.OwnerPlayer.entityId, distance, this.OwnerQuest.ID), false);
        }
    }

    /// <summary>Keeps the point the server picked, and stores it with the quest as the action does.</summary>
    public void FinalizePoint(int _x, int _y, int _z)
    {
        this.position = new Vector3i(_x, _y, _z);
        this.OwnerQuest.DataVariables["treasure_chest"] = string.Format("{0} {1} {2}", _x, _y, _z);
    }
}
