/// <summary>The chunks of the map that a player has explored; a chunk observer records into it.</summary>
public class MapChunkDatabase
{
}
