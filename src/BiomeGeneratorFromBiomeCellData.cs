using RWG2.PathGenerators;
using UnityEngine;

/// <summary>
/// The biomes and heights of a generated world: each column has its cell's biome; its height
/// above the terrain's base comes from smooth noise of the seed (the pre-trim height), is
/// flattened inside the cell's hub and trimmed by the cell's paths (the full height).
/// </summary>
public class BiomeGeneratorFromBiomeCellData : WorldBiomeProviderFromImage
{
    public BiomeGeneratorFromBiomeCellData(string _worldDir, WorldBiomes _biomes, int _seed) : base(_worldDir, _biomes, _seed)
    {
    }

    public override BiomeDefinition GetBiomeAt(int _x, int _z, out float _normDist)
    {
        base.GetBiomeAt(_x, _z, out _normDist);
        return RandomWorldGenerator.Instance.GetBiomeCellByWorldPos(this.seed, _x, _z, true).Biome;
    }

    public float GetPreTrimHeightAt(int _x, int _z)
    {
        return 1f + 6f * noise(_x / 48f, _z / 48f, 1) + 3f * noise(_x / 16f, _z / 16f, 2);
    }

    public float GetFullHeightAt(float _x, float _z)
    {
        return GetFullHeightAt(Mathf.FloorToInt(_x), Mathf.FloorToInt(_z));
    }

    public float GetFullHeightAt(int _x, int _z)
    {
        float heightAdditive;
        return GetHeightAt(_x, _z, out heightAdditive);
    }

    /// <summary>The full height, and what the terrain lies below it (a river's bed).</summary>
    public float GetHeightAt(int _x, int _z, out float _heightAdditive)
    {
        float height = GetPreTrimHeightAt(_x, _z);
        _heightAdditive = 0f;
        HubCell cell = RandomWorldGenerator.Instance.GetBiomeCellByWorldPos(this.seed, _x, _z, true);
        if (cell.Hub != null)
        {
            cell.Hub.SetModifiedTerrainHeight(ref height, _x, _z);
        }
        foreach (PathAbstract path in cell.Data.GetPathsAt(_x, _z))
        {
            float trimAmount = 0f;
            path.CalculateTrimming(new Vector2(_x, _z), ref trimAmount, ref height, ref _heightAdditive, true);
        }
        return height;
    }

    /// <summary>Value noise of the seed from 0 to 1, smooth between whole coordinates.</summary>
    private float noise(float _x, float _z, int _octave)
    {
        int x0 = Mathf.FloorToInt(_x);
        int z0 = Mathf.FloorToInt(_z);
        float fx = smooth(_x - x0);
        float fz = smooth(_z - z0);
        float a = Mathf.Lerp(lattice(x0, z0, _octave), lattice(x0 + 1, z0, _octave), fx);
        float b = Mathf.Lerp(lattice(x0, z0 + 1, _octave), lattice(x0 + 1, z0 + 1, _octave), fx);
        return Mathf.Lerp(a, b, fz);
    }

    private static float smooth(float _t)
    {
        return _t * _t * (3f - 2f * _t);
    }

    private float lattice(int _x, int _z, int _octave)
    {
        return (Utils.HashOfPos(_x, _z, this.seed + _octave) & 0xFFFF) / 65536f;
    }
}
