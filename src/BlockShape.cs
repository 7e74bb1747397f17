/// <summary>
/// The form of a block, named by its "Shape" property: terrain shapes are drawn from the chunk's
/// densities, the others as models standing in their cell.
/// </summary>
public class BlockShape
{
    /// <summary>Whether decorations of this shape leave the terrain around them as it is.</summary>
    public bool IsOmitTerrainSnappingUp;

    private string name;

    public BlockShape(string _name)
    {
        this.name = _name;
    }

    public bool IsTerrain()
    {
        return this.name == "Terrain";
    }
}
