using System.Collections.Generic;

/// <summary>
/// What a colour of a POI map places (biomes.xml, &lt;poi&gt;): a block at m_YPos (negative: the
/// terrain height) filled up to m_YPosFill, a block below, decals and blocks on top, or a prefab.
/// </summary>
public class PoiMapElement
{
    public BlockValue m_BlockValue;
    public string m_sBlockName;
    public int m_YPos = -1;
    public int m_YPosFill;
    public BlockValue m_BlockBelow;
    public string m_sModelName;

    public List<PoiMapDecal> decals = new List<PoiMapDecal>();
    public List<PoiMapBlock> blocksOnTop = new List<PoiMapBlock>();

    /// <summary>The first decal whose chance _random passes, or null.</summary>
    public PoiMapDecal GetRandomDecal(System.Random _random)
    {
        return this.decals.Find(_d => _random.NextDouble() < _d.m_Prob);
    }

    /// <summary>The first block on top whose chance _random passes, or null.</summary>
    public PoiMapBlock GetRandomBlockOnTop(System.Random _random)
    {
        return this.blocksOnTop.Find(_b => _random.NextDouble() < _b.m_Prob);
    }

    /// <summary>A copy that a caller may change without changing the map's element.</summary>
    public PoiMapElement Clone()
    {
        return (PoiMapElement)this.MemberwiseClone();
    }
}
