/// <summary>
/// A kind of loot container from loot.xml: its slots, sounds and search time. LootContainer.lootList
/// holds them by id; blocks and tile entities store that id.
/// </summary>
public class LootContainer
{
    public static LootContainer[] lootList = new LootContainer[ushort.MaxValue + 1];

    /// <summary>The placeholder blocks of loot.xml and the blocks that stand for them.</summary>
    public static LootPlaceholderMap lootPlaceholderMap = new LootPlaceholderMap();

    public int Id;

    /// <summary>Columns and rows of the container's slots.</summary>
    public Vector2i size;

    public string soundOpen;

    public string soundClose;

    /// <summary>Seconds a player searches the container before it opens.</summary>
    public float openTime;
}
