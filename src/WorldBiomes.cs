/*
 * Builds two lookup tables keyed by a colour value from the top-level elements of a biomes XML
 * document: biome definitions and POI map elements. The constructor reads each element's
 * hexadecimal colour first, then fills a biome through the recursive readBiome or a POI element
 * from its attributes and its decal and blockontop children. Biomes and POIs sit in separate
 * dictionaries, so one colour can name both. Lookups go through GetBiomeMap and getPoiForColor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

/// <summary>
/// The biomes and POI map elements of a generated world, read from biomes.xml: &lt;biome id name
/// color&gt; with &lt;block name prob clusterprob rotatemax&gt;, &lt;prefab name prob&gt; and &lt;subbiome
/// name prob&gt; children (a sub-biome holds blocks and prefabs the same way), and &lt;poi color block
/// ypos yposfill blockbelow prefab&gt; with &lt;decal face texture prob&gt; and &lt;blockontop name offset
/// prob&gt; children. Colours are hexadecimal.
/// </summary>
public class WorldBiomes
{
    private Dictionary<uint, BiomeDefinition> biomeMap = new Dictionary<uint, BiomeDefinition>();
    private Dictionary<uint, PoiMapElement> poiMap = new Dictionary<uint, PoiMapElement>();

    public WorldBiomes(XmlDocument _xml)
    {
        foreach (XmlElement element in _xml.DocumentElement.ChildNodes.OfType<XmlElement>())
        {
            // Base-16 parsing turns "FF0000" into 16711680. It runs before the element's name is
            // checked, so every top-level element's color is parsed.
            uint color = Convert.ToUInt32(element.GetAttribute("color"), 16);
            if (element.Name == "biome")
            {
                BiomeDefinition biome = readBiome(element);
                // The id must fit a byte (0 to 255), or byte.Parse throws.
                biome.m_Id = byte.Parse(element.GetAttribute("id"));
                biome.m_uiColor = color;
                this.biomeMap[color] = biome;
            }
            else if (element.Name == "poi")
            {
                PoiMapElement poi = new PoiMapElement();
                poi.m_sBlockName = element.HasAttribute("block") ? element.GetAttribute("block") : null;
                // With no block attribute, the element places air.
                poi.m_BlockValue = poi.m_sBlockName == null ? BlockValue.Air : Block.GetBlockValue(poi.m_sBlockName);
                // Without ypos the height is -1, and without yposfill the fill is 0.
                poi.m_YPos = element.HasAttribute("ypos") ? int.Parse(element.GetAttribute("ypos")) : -1;
                poi.m_YPosFill = element.HasAttribute("yposfill") ? int.Parse(element.GetAttribute("yposfill")) : 0;
                poi.m_BlockBelow = element.HasAttribute("blockbelow") ? Block.GetBlockValue(element.GetAttribute("blockbelow")) : BlockValue.Air;
                poi.m_sModelName = element.HasAttribute("prefab") ? element.GetAttribute("prefab") : null;
                foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
                {
                    if (child.Name == "decal")
                    {
                        // Enum.Parse here is case-sensitive, so face must match a BlockFace member
                        // name exactly.
                        poi.decals.Add(new PoiMapDecal { face = (BlockFace)Enum.Parse(typeof(BlockFace), child.GetAttribute("face")), textureIndex = int.Parse(child.GetAttribute("texture")), m_Prob = prob(child) });
                    }
                    else if (child.Name == "blockontop")
                    {
                        poi.blocksOnTop.Add(new PoiMapBlock { blockValue = Block.GetBlockValue(child.GetAttribute("name")), offset = child.HasAttribute("offset") ? int.Parse(child.GetAttribute("offset")) : 0, m_Prob = prob(child) });
                    }
                }
                this.poiMap[color] = poi;
            }
        }
    }

    private static double prob(XmlElement _element)
    {
        // With no prob attribute the weight is 1.0. The invariant culture reads "0.5" as one half
        // in any locale.
        return _element.HasAttribute("prob") ? double.Parse(_element.GetAttribute("prob"), CultureInfo.InvariantCulture) : 1.0;
    }

    private static BiomeDefinition readBiome(XmlElement _element)
    {
        BiomeDefinition biome = new BiomeDefinition { m_sBiomeName = _element.GetAttribute("name"), m_Prob = (float)prob(_element) };
        foreach (XmlElement child in _element.ChildNodes.OfType<XmlElement>())
        {
            if (child.Name == "block")
            {
                biome.m_DecoBlocks.Add(new BiomeBlockDecoration
                {
                    m_BlockValue = Block.GetBlockValue(child.GetAttribute("name")),
                    m_Prob = prob(child),
                    m_dClusterProb = child.HasAttribute("clusterprob") ? double.Parse(child.GetAttribute("clusterprob"), CultureInfo.InvariantCulture) : 0.0,
                    randomRotateMax = child.HasAttribute("rotatemax") ? int.Parse(child.GetAttribute("rotatemax")) : 0
                });
            }
            else if (child.Name == "prefab")
            {
                biome.m_DecoPrefabs.Add(new BiomePrefabDecoration { m_sPrefabName = child.GetAttribute("name"), m_Prob = prob(child) });
            }
            else if (child.Name == "subbiome")
            {
                // The recursion lets sub-biomes nest to any depth; each is read exactly like a
                // biome.
                biome.subbiomes.Add(readBiome(child));
            }
        }
        return biome;
    }

    /// <summary>The biomes by their map colour.</summary>
    public Dictionary<uint, BiomeDefinition> GetBiomeMap()
    {
        // This returns the dictionary itself, so a caller's changes show up in later lookups.
        return this.biomeMap;
    }

    /// <summary>The POI map element of the colour, or null.</summary>
    public PoiMapElement getPoiForColor(uint _color)
    {
        PoiMapElement poi;
        // On a miss, TryGetValue leaves poi null, which is what the caller gets back.
        this.poiMap.TryGetValue(_color, out poi);
        return poi;
    }
}
