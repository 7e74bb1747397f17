using System.IO;
using UnityEngine;

/// <summary>
/// Gives biomes from the world's biome map image (biomes.png in the world's folder), one pixel per
/// cell of HubCell.Size blocks with the image's centre at 0, 0; each colour names a biome of
/// biomes.xml. Sub-biomes cover their share of a biome in patches picked by the seed.
/// </summary>
public class WorldBiomeProviderFromImage : IBiomeProvider
{
    private const int kSubBiomePatch = 24;

    protected WorldBiomes biomes;
    protected int seed;
    private ArrayFromPixels<uint> biomeImage;

    public WorldBiomeProviderFromImage(string _worldDir, WorldBiomes _biomes, int _seed)
    {
        this.biomes = _biomes;
        this.seed = _seed;
        string file = Path.Combine(_worldDir, "biomes.png");
        Texture2D image = new Texture2D(1, 1);
        if (File.Exists(file) && image.LoadImage(File.ReadAllBytes(file)))
        {
            this.biomeImage = new ArrayFromPixels<uint>(image.GetPixels32(), image.width, image.height);
        }
    }

    /// <summary>The biome the image gives the cell, or null where it gives none.</summary>
    public BiomeDefinition GetBiomeOfCell(int _cellX, int _cellZ)
    {
        BiomeDefinition biome = null;
        if (this.biomeImage != null && this.biomeImage.Contains(_cellX, _cellZ))
        {
            this.biomes.GetBiomeMap().TryGetValue(this.biomeImage[_cellX, _cellZ], out biome);
        }
        return biome;
    }

    public virtual BiomeDefinition GetBiomeAt(int _x, int _z, out float _normDist)
    {
        _normDist = Mathf.Clamp01(Vector2.Distance(new Vector2(_x, _z), HubCell.GetCellCenter(_x, _z)) / (HubCell.Size * 0.5f));
        return GetBiomeOfCell(Mathf.FloorToInt((float)_x / HubCell.Size), Mathf.FloorToInt((float)_z / HubCell.Size));
    }

    public int GetSubBiomeIdxAt(BiomeDefinition _biome, int _x, int _y, int _z, float _normDist)
    {
        if (_biome == null || _biome.subbiomes.Count == 0)
        {
            return -1;
        }
        double roll = Utils.RandomFromSeedOnPos(Mathf.FloorToInt((float)_x / kSubBiomePatch), Mathf.FloorToInt((float)_z / kSubBiomePatch), this.seed + _biome.m_Id).NextDouble();
        for (int i = 0; i < _biome.subbiomes.Count; i++)
        {
            roll -= _biome.subbiomes[i].m_Prob;
            if (roll < 0)
            {
                return i;
            }
        }
        return -1;
    }
}
