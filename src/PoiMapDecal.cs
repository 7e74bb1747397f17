/// <summary>
/// A decal a POI map element puts on its block's face, with the chance it is picked.
/// </summary>
public class PoiMapDecal
{
    public BlockFace face;
    public int textureIndex;
    public double m_Prob;
}
