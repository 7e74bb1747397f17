using RWG2.PathGenerators;
using UnityEngine;

/// <summary>
/// Makes the terrain of a generated world's chunks: each column is bedrock, stone, three rows of
/// dirt and a grass top at the base height plus the biome provider's height (less a river's
/// bed), with the caves of its cell carved out; after decoration the biome's deco blocks are
/// scattered on the ground columns that still take everything.
/// </summary>
public class TerrainFromBiomeCellData
{
    /// <summary>The y that height 0 of the biome provider stands for.</summary>
    public const int BaseHeight = 62;

    private World world;

    public TerrainFromBiomeCellData(World _world)
    {
        this.world = _world;
    }

    public void GenerateTerrain(Chunk _chunk)
    {
        BlockValue bedrock = Block.GetBlockValue("terrBedrock");
        BlockValue stone = Block.GetBlockValue("terrStone");
        BlockValue dirt = Block.GetBlockValue("terrDirt");
        BlockValue grass = Block.GetBlockValue("terrGrass");
        for (int x = 0; x < Chunk.kSize; x++)
        {
            for (int z = 0; z < Chunk.kSize; z++)
            {
                int worldX = _chunk.GetBlockWorldPosX(x);
                int worldZ = _chunk.GetBlockWorldPosZ(z);
                float heightAdditive;
                float height = RandomWorldGenerator.Instance.biomeProvider.GetHeightAt(worldX, worldZ, out heightAdditive);
                int top = Mathf.Clamp(BaseHeight + Mathf.FloorToInt(height + heightAdditive), 1, Chunk.kHeight - 2);
                for (int y = 0; y <= top; y++)
                {
                    _chunk.SetBlockRaw(x, y, z, y == 0 ? bedrock : y < top - 3 ? stone : y < top ? dirt : grass);
                    _chunk.SetDensity(x, y, z, MarchingCubes.DensityTerrain);
                }
                HubCell cell = RandomWorldGenerator.Instance.GetBiomeCellByWorldPos(this.world.Seed, worldX, worldZ, true);
                foreach (CaveAbstract cave in cell.GetCavesTopDown(new Vector2(worldX, worldZ), true))
                {
                    foreach (PathPoint3D point in cave.Points)
                    {
                        float dx = worldX + 0.5f - point.Point.x;
                        float dz = worldZ + 0.5f - point.Point.z;
                        float halfHeightSqr = point.RadiusSqr - dx * dx - dz * dz;
                        if (halfHeightSqr <= 0f)
                        {
                            continue;
                        }
                        float halfHeight = Mathf.Sqrt(halfHeightSqr);
                        for (int y = Mathf.Max(1, Mathf.CeilToInt(point.Point.y - halfHeight)); y <= Mathf.Min(top, Mathf.FloorToInt(point.Point.y + halfHeight)); y++)
                        {
                            _chunk.SetBlockRaw(x, y, z, cave.pathMaterial);
                            _chunk.SetDensity(x, y, z, MarchingCubes.DensityAir);
                        }
                    }
                }
            }
        }
    }

    /// <summary>Scatters the deco blocks of the chunk's biome on its ground columns that still take every decoration.</summary>
    public void FillDecoration(Chunk _chunk)
    {
        float normDist;
        BiomeDefinition biome = RandomWorldGenerator.Instance.biomeProvider.GetBiomeAt(_chunk.GetBlockWorldPosX(0), _chunk.GetBlockWorldPosZ(0), out normDist);
        WorldBlockFiller filler = new WorldBlockFiller((int)biome.m_uiColor, RandomWorldGenerator.Instance.biomeProvider, Utils.RandomFromSeedOnPos(_chunk.X, _chunk.Z, this.world.Seed + 1), this.world.Biomes);
        filler.resetBlockInformation();
        for (int x = 0; x < Chunk.kSize; x++)
        {
            for (int z = 0; z < Chunk.kSize; z++)
            {
                int top = _chunk.GetTerrainHeight(x, z);
                if (_chunk.GetDecoAllowedAt(x, z) == EnumDecoAllowed.Everything && top < Chunk.kHeight - 2 && _chunk.GetBlock(x, top + 1, z).isair)
                {
                    filler.setBlockToFill(x, 0, z, (byte)top);
                }
            }
        }
        filler.fillChunk(_chunk);
    }
}
