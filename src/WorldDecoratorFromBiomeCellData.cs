/*
 * Decorates one chunk per call from biome data and the hub-cell layout held by
 * RandomWorldGenerator. It needs the +X, +Z and diagonal neighbour chunks; if any is absent it
 * logs a warning and does nothing. DecorateChunkOverlapping first samples biome and sub-biome
 * indices into two square maps, then visits each chunk column that has a biome and runs four steps
 * in a fixed order: highway marking, path surfacing, prefab placement and single-block decoration.
 * The first two steps write deco-allowed flags that the later steps read, and columns visited
 * later read flags that earlier columns wrote, so the order matters. All random draws share one
 * generator seeded from the chunk position, so a seed repeats its result only while the sequence
 * of draws stays the same.
 */
using UnityEngine;
using System;
using RWG2.PathGenerators;
using System.Collections.Generic;

// Replaces some WorldDecoratorBlocks with a (mostly) cell based generation. Does normal generation if this cell wasn't initialized.

public class WorldDecoratorFromBiomeCellData : IWorldDecorator
{
    /// <summary>
    /// Source of biome and sub-biome lookups, used both to fill the maps and to compare sub-biomes
    /// across the area of multi-block decorations.
    /// </summary>
    IBiomeProvider biomeProvider;
    /// <summary>
    /// May be null; prefab placement is then skipped, while path, highway and block decoration
    /// still run.
    /// </summary>
    private DynamicPrefabDecorator prefabDecorator;
    Dictionary<uint, List<ushort>> texturesTaken = new Dictionary<uint, List<ushort>>();
    /// <summary>
    /// Reseeded at the start of each DecorateChunkOverlapping call and drawn from by every step, so
    /// the number and order of draws decide all later random choices in the chunk.
    /// </summary>
    private System.Random Randomizer;
    //Decoration stuff
    private const int kBiomeMapWidth = 17;
    /// <summary>
    /// Biome per column over a square that reaches past Chunk.kSize into the neighbour chunks,
    /// indexed x + z * kBiomeMapWidth; for x = 3, z = 2 that is 3 + 34 = 37.
    /// </summary>
    BiomeDefinition[] biomeMap = new BiomeDefinition[kBiomeMapWidth * kBiomeMapWidth];
    /// <summary>
    /// Sub-biome index per column in the same layout as biomeMap; values below zero leave the main
    /// biome in place.
    /// </summary>
    int[] idxBiomeMap = new int[kBiomeMapWidth * kBiomeMapWidth];


    /// <summary>
    /// Stores the collaborators only; the random generator is created per chunk when decoration
    /// starts.
    /// </summary>
    public WorldDecoratorFromBiomeCellData(IBiomeProvider _biomeProvider, DynamicPrefabDecorator _prefabDecorator)
    {
        biomeProvider = _biomeProvider;
        prefabDecorator = _prefabDecorator;
    }

    /// <summary>
    /// Seeds the generator from the chunk's X and Z and the seed, fills both maps, then runs the
    /// four per-column steps for each column whose biome is non-null.
    /// </summary>
    public void DecorateChunkOverlapping(World _world, Chunk _chunk, Chunk cXp1Z, Chunk cXZp1, Chunk cXp1Zp1, int seed)
    {
        Chunk  chunk = _chunk;
        Randomizer = Utils.RandomFromSeedOnPos(_chunk.X, _chunk.Z, seed);
        
        // All three neighbours are needed because the map fill and the radius checks reach into
        // them; returning here leaves the chunk undecorated.
        if (cXp1Z == null || cXZp1 == null || cXp1Zp1 == null)
        {
            Log.Warning("GenerateTerrain didn't generate adjacent chunks for chunk -> " + _chunk);
            return;
        }

        // World coordinates of the chunk's local (0,0) column; local offsets are added to these
        // for every world lookup.
        int chunkWorldX = _chunk.GetBlockWorldPosX(0);
        int chunkWorldZ = _chunk.GetBlockWorldPosZ(0);
        //Generating the BiomeMap
        for (int x = 0; x < kBiomeMapWidth; x++)
        {
            for (int z = 0; z < kBiomeMapWidth; z++)
            {
                float normdist;
                BiomeDefinition BiomeAtPos = biomeProvider.GetBiomeAt(chunkWorldX + x, chunkWorldZ + z, out normdist);
                biomeMap[x + z * kBiomeMapWidth] = BiomeAtPos;
                Chunk chunks = _chunk;
                // Chooses the chunk that holds the terrain height for this map column: offsets at
                // or past Chunk.kSize in X, Z or both fall into cXp1Z, cXZp1 or cXp1Zp1.
                if (x < Chunk.kSize && z < Chunk.kSize)
                {
                    chunks = _chunk;
                }
                else if (x >= Chunk.kSize && z < Chunk.kSize)
                {
                    chunks = cXp1Z;
                }
                else if (x < Chunk.kSize && z >= Chunk.kSize)
                {
                    chunks = cXZp1;
                }
                else
                {
                    chunks = cXp1Zp1;
                }
                // The sub-biome depends on terrain height, so the height is read from the owning
                // chunk, with the offset passed through World.toBlockXZ before indexing it.
                int idx_subbiome = biomeProvider.GetSubBiomeIdxAt(BiomeAtPos, chunkWorldX + x, chunks.GetTerrainHeight(World.toBlockXZ(x), World.toBlockXZ(z)), chunkWorldZ + z, normdist); 
                idxBiomeMap[x + z * kBiomeMapWidth] = idx_subbiome;
            }
        }

        // Only the chunk's own columns are visited; the helpers reach into neighbours only for
        // radius checks and for the flag writes of multi-block decorations.
        for (int x = 0; x < Chunk.kSize; x++)
        {
            for (int z = 0; z < Chunk.kSize; z++)
            {
                // The cell may be null; each helper then skips its cell-dependent work.
                HubCell cell = RandomWorldGenerator.Instance.GetBiomeCellByWorldPos(_world.Seed, (float)(chunkWorldX + x), (float)(chunkWorldZ + z), true);
                BiomeDefinition biome = biomeMap[x + z * kBiomeMapWidth];
                // Note: We use the TerrainFromBiomeCellData Terrain Generator, so we stop after this if there is no biome
                if (biome == null)
                {
                    continue;
                }
                // Highway and path run first so the NoBigOnlySmall and NoBigNoSmall flags they set
                // keep prefabs and big decorations off this column.
                ProcessHighwayCellData(_world, _chunk, chunkWorldX, chunkWorldZ, x, z, cell);
                ProcessPathCellData(_world, _chunk, cXp1Z, cXZp1, cXp1Zp1, chunkWorldX, chunkWorldZ, x, z, cell);
                DecorateChunkPrefabsCellData(_world, _chunk, cXp1Z, cXZp1, cXp1Zp1, chunk, chunkWorldX, chunkWorldZ, x, z, biome, cell);
                DecorateChunkColumnCellData(_world, _chunk, cXp1Z, cXZp1, cXp1Zp1, chunkWorldX, chunkWorldZ, x, z, biome, cell);
            }
        }
    }

    /// <summary>
    /// Places cave prefabs on a 4 by 4 grid of cave columns, then at most one surface prefab chosen
    /// by the column's biome or sub-biome. It returns at once unless this column's flag is
    /// Everything, so columns already claimed by paths, highways or earlier decorations get no
    /// prefabs.
    /// </summary>
    private void DecorateChunkPrefabsCellData(World world, Chunk chunkAtLocalPos, Chunk cXp1Z, Chunk cXZp1, Chunk cXp1Zp1, Chunk chunkAtWorldPos, 
                                int chunkWorldX, int chunkWorldZ, int localXoffset, int localZoffset, BiomeDefinition Biome, HubCell cell)
    {
        if (prefabDecorator == null)
        {
            return;
        }
        if (chunkAtLocalPos.GetDecoAllowedAt(localXoffset, localZoffset) != EnumDecoAllowed.Everything)
        {
            return;
        }
        int worldPosX = chunkAtLocalPos.GetBlockWorldPosX(localXoffset);
        int worldPosZ = chunkAtLocalPos.GetBlockWorldPosZ(localZoffset);
        int height = chunkAtLocalPos.GetTerrainHeight(localXoffset, localZoffset) + 1;
        // Cave decoration
        List<CaveAbstract> allCaves = cell != null ? cell.GetCavesTopDown(new Vector2((float)worldPosX, (float)worldPosZ), true) : new List<CaveAbstract>();
        // Caves are found only when a cell exists, so cell is non-null inside the cave branch
        // below.
        bool hasCaves = allCaves.Count > 0;

        // Limits cave prefabs to columns whose world X and Z are multiples of 4, one column in
        // sixteen; in C# -8 % 4 is 0 and -7 % 4 is -3, so negative coordinates keep the same grid.
        if (hasCaves && worldPosX % 4 == 0 && worldPosZ % 4 == 0)
        {
            BiomeDefinition biomeDefinitionCave = RandomWorldGenerator.Instance.BiomeDefinitions[(byte)CustomBN.Cave];
            // One cave prefab entry is picked per grid column; an empty list turns cave prefabs
            // off.
            BiomePrefabDecoration cavedecoration = biomeDefinitionCave.m_DecoPrefabs.Count <= 0 ? null : biomeDefinitionCave.m_DecoPrefabs[this.Randomizer.Next(biomeDefinitionCave.m_DecoPrefabs.Count)];
            List<int> caveDecoPositions = cell.GetCaveDecoPositions(chunkWorldX, chunkWorldZ, allCaves);
            if (cavedecoration != null)
            {
                for (int j = 0; j < caveDecoPositions.Count; j++)
                {
                    int localy = caveDecoPositions[j];
                    // Keeping y in 2..254 keeps the y - 1 and y + 1 probes below inside 1..255.
                    if (localy < 2 || localy > 254)
                    {
                        continue;
                    }
                    // A cave floor needs an air cell that passes the m_Prob chance, air above and
                    // a non-air, non-water block below; NextDouble is drawn only for air cells
                    // because && short-circuits, which changes how many draws follow.
                    if (chunkAtWorldPos.GetBlock(localXoffset, localy, localZoffset).Equals(BlockValue.Air) && (this.Randomizer.NextDouble() < cavedecoration.m_Prob))
                    {
                        BlockValue blockAbove = chunkAtWorldPos.GetBlock(localXoffset, localy + 1, localZoffset);
                        BlockValue blockBelow = chunkAtWorldPos.GetBlock(localXoffset, localy - 1, localZoffset);
                        if (blockAbove.Equals(BlockValue.Air) && !(blockBelow.Equals(BlockValue.Air) || blockBelow.Equals(Block.GetBlockValue("terrWater"))))
                        {
                            Prefab prefab = this.prefabDecorator.GetPrefab(cavedecoration.m_sPrefabName);
                            // chunkAtLocalPos and chunkAtWorldPos are the same chunk in the only
                            // call.
                            prefab.CopyBlocksIntoChunk(world, chunkAtLocalPos, new Vector3i(worldPosX, localy, worldPosZ), this.Randomizer, true);
                            prefab.CopySleeperVolumes(world, new Vector3i(worldPosX, localy, worldPosZ));
                            // A positive trigger adds a cave spawner one block above the prefab
                            // origin to this chunk's spawner list.
                            if (prefab.StaticSpawnerTrigger > 0)
                            {
                                EntitySpawner es = new EntitySpawner(prefab.StaticSpawnerClass, new Vector3i(worldPosX, localy + 1, worldPosZ), prefab.StaticSpawnerSize, prefab.StaticSpawnerTrigger);
                                es.bCaveSpawn = true;
                                chunkAtLocalPos.GetEntitySpawners().Add(es);
                            }
                        }
                    }
                }
            }
        }

        // Surface decorations
        int subBiomeIdx = idxBiomeMap[localXoffset + localZoffset * kBiomeMapWidth];
        // A sub-biome index, when present, replaces the biome for choosing the surface prefab.
        if (subBiomeIdx > -1)
        {
            Biome = Biome.subbiomes[subBiomeIdx];
        }

        // Picks one entry uniformly, then keeps it with chance m_Prob: with m_Prob 0.25 a draw of
        // 0.4 returns and a draw of 0.1 goes on.
        BiomePrefabDecoration prefabDeco = Biome.m_DecoPrefabs.Count <= 0 ? null : Biome.m_DecoPrefabs[this.Randomizer.Next(Biome.m_DecoPrefabs.Count)];
        if (prefabDeco == null || prefabDeco.m_Prob < this.Randomizer.NextDouble())
        {
            return;
        }
        // load model settings
        PrefabModelDecorator prefabModel = null;
        // load prefab
        Prefab prefab_ = this.prefabDecorator.GetPrefab(prefabDeco.m_sPrefabName);
        if (prefab_ == null)
        {
            Log.Error("could not find prefab " + prefabDeco.m_sPrefabName + " at chunk");
            return;
        }
        prefabModel = new PrefabModelDecorator(prefab_, 1);
        // The half-size test that follows needs the footprint centre inside this chunk: a prefab 5
        // wide has half 2, so localXoffset can be at most Chunk.kSize - 3.
        Vector3i prefabSize = prefabModel.GetSize();

        // prefab real world position
        if (localXoffset + prefabSize.x / 2 >= Chunk.kSize || localZoffset + prefabSize.z / 2 >= Chunk.kSize)
        {
            return;
        }
        // Every footprint column, including those in neighbour chunks, must allow Everything or
        // NoBigOnlySmall; the loop conditions stop the scan at the first failure.
        bool spaceToDecorate = true;
        for (int x = 0; spaceToDecorate && x < prefabSize.x; ++x)
        {
            for (int z = 0; spaceToDecorate && z < prefabSize.z; ++z)
            {
                Chunk chunkAtCurrentPos = chunkAtLocalPos;
                // Chunk is OOB
                int currentx = localXoffset + x;
                int currentz = localZoffset + z;
                // Footprint offsets past the chunk edge pick the neighbour chunk in the same way
                // the map fill does.
                if (currentx < Chunk.kSize && currentz < Chunk.kSize)
                {
                    chunkAtCurrentPos = chunkAtLocalPos;
                }
                else if (currentx >= Chunk.kSize && currentz < Chunk.kSize)
                {
                    chunkAtCurrentPos = cXp1Z;
                }
                else if (currentx < Chunk.kSize && currentz >= Chunk.kSize)
                {
                    chunkAtCurrentPos = cXZp1;
                }
                else
                {
                    chunkAtCurrentPos = cXp1Zp1;
                }
                switch (chunkAtCurrentPos.GetDecoAllowedAt(World.toBlockXZ(worldPosX + x), World.toBlockXZ(worldPosZ + z)))
                {
                    case EnumDecoAllowed.Everything:
                    case EnumDecoAllowed.NoBigOnlySmall: // fallthrough
                        break;
                    default:
                        spaceToDecorate = false;
                        break;
                }

            }
        }
        if (!spaceToDecorate)
        {
            return;
        }

        // Ground height is retaken at the footprint centre; the air-above and solid-below checks
        // then probe the anchor column at that height.
        height = chunkAtLocalPos.GetTerrainHeight(localXoffset + prefabSize.x / 2, localZoffset + prefabSize.z / 2) + 1;
        BlockValue blockToCheck = chunkAtLocalPos.GetBlock(localXoffset, height + 1, localZoffset);
        BlockValue blockToCheckBelow = chunkAtLocalPos.GetBlock(localXoffset, height - 1, localZoffset);
        if (!blockToCheck.Equals(BlockValue.Air) || blockToCheckBelow.Equals(BlockValue.Air) || blockToCheckBelow.Equals(Block.GetBlockValue("terrWater")))
            return;
        // The box of the model's size above the ground must also have an empty border in the
        // world.
        if (!BlockTools.IsCubeBorderEmpty(world, new Vector3i(worldPosX, height + 1, worldPosZ), prefabModel.GetSize()))
            return;

        if (prefabModel.iPlaceCount > 0)
        {
            prefabModel.iPlaceCount--;
            // Draws 0 to 3 quarter turns about Y; PrepareRotate is called only when at least one
            // turn follows.
            int rotations = Randomizer.Next(0, 4);
            if (rotations != 0)
                prefabModel.PrepareRotate();
            for (int m = 0; m < rotations; m++)
            {
                prefabModel.RotateY();
            }

            // Copying, registering with the decorator and the sleeper volumes share one origin
            // shifted by the prefab's yOffset, while terrain snapping uses the unshifted height.
            prefabModel.CopyIntoWorldLocal(world, chunkAtLocalPos, new Vector3i(worldPosX, height + prefabModel.prefab.yOffset, worldPosZ));
            this.prefabDecorator.AddPrefab(prefabModel.prefab, prefabDeco.m_sPrefabName, new Vector3i(worldPosX, height + prefabModel.prefab.yOffset, worldPosZ), (byte)rotations);
            prefabModel.prefab.CopySleeperVolumes(world, new Vector3i(worldPosX, height + prefabModel.prefab.yOffset, worldPosZ));
            prefabModel.prefab.SnapTerrainToArea(world.ChunkCache, new Vector3i(worldPosX, height, worldPosZ));
        }
    }

    /// <summary>
    /// Finds decoration spots in one column, each a height plus a biome id, then places at most one
    /// decoration block per spot. With caves it scans upward for cave floors, cave ceilings and the
    /// surface; without caves only the surface counts. Multi-block decorations need free flags and
    /// the same sub-biome across their area, and they mark that area's flags so later columns keep
    /// clear of it.
    /// </summary>
    private void DecorateChunkColumnCellData(World world, Chunk chunkAtLocalPos,  Chunk cXp1Z, Chunk cXZp1, Chunk cXp1Zp1, int chunkWorldX, int chunkWorldZ, int localXoffset, int localZoffset, BiomeDefinition Biome, HubCell cell)
    {
        Chunk chunk = chunkAtLocalPos;
        // The cell above the topmost terrain block: the surface spot, and the top of the cave scan.
        int currentHeight = chunk.GetTerrainHeight(localXoffset, localZoffset) + 1;

        List<int> yPositions = new List<int>(); //Positions of decoration to be placed
        // Parallel to yPositions: entry i holds the biome id used for the spot at height
        // yPositions[i].
        List<byte> yPositionsBiome = new List<byte>();
        List<CaveAbstract> allCaves = cell != null ? cell.GetCavesTopDown(new Vector2((float)(chunkWorldX + localXoffset), (float)(chunkWorldZ + localZoffset)), true) : new List<CaveAbstract>();
        bool hasCaves = allCaves.Count > 0;

        if (hasCaves)
        {
            int startingY = 1;
            // Scans from y = 1 up to and including the surface cell, so the posy - 1 probe never
            // goes below 0.
            for (int posy = startingY; posy < currentHeight + 1; posy++)
            {
                BlockValue TestBlock = chunk.GetBlock(localXoffset, posy, localZoffset);
                if (TestBlock.Equals(BlockValue.Air))
                {
                    BlockValue blockAbove = chunk.GetBlock(localXoffset, posy + 1, localZoffset);
                    BlockValue blockBelow = chunk.GetBlock(localXoffset, posy - 1, localZoffset);
                    int placementHeight = currentHeight;
                    if (cell != null)
                    {
                        if (posy < currentHeight)
                        {
                            // Cave floor: air with air above and a non-air, non-water block below;
                            // it takes the Cave biome's decorations.
                            if ((posy < currentHeight) && blockAbove.Equals(BlockValue.Air) && !(blockBelow.Equals(BlockValue.Air) || blockBelow.Equals(Block.GetBlockValue("terrWater"))))
                            {
                                yPositions.Add(posy);
                                yPositionsBiome.Add((byte)CustomBN.Cave);
                                continue;
                            }
                            // Cave ceiling: air with air below and a block above; it uses the
                            // Yourland biome and places at this air cell.
                            if (posy < currentHeight && blockBelow.Equals(BlockValue.Air) && !blockAbove.Equals(BlockValue.Air))
                            {
                                yPositions.Add(posy);
                                yPositionsBiome.Add((byte)CustomBN.Yourland);
                                placementHeight = posy;
                            }
                        }
                        else if (posy == currentHeight && placementHeight == currentHeight) // basicly running under the surface
                        {
                            // At the surface cell only a non-air, non-water block below makes a
                            // spot, using the column's own biome.
                            BlockValue prevblock = chunk.GetBlock(localXoffset, posy - 1, localZoffset);
                            if (!(prevblock.type == BlockValue.Air.type || prevblock.type == Block.GetBlockValue("terrWater").type))
                            {
                                yPositions.Add(posy);
                                yPositionsBiome.Add(Biome.m_Id);
                            }
                        }
                    }
                    else if (posy == currentHeight && placementHeight == currentHeight) // basicly running under the surface
                    {
                        BlockValue prevblock = chunk.GetBlock(localXoffset, posy - 1, localZoffset);
                        if (!(prevblock.type == BlockValue.Air.type || prevblock.type == Block.GetBlockValue("terrWater").type))
                        {
                            yPositions.Add(posy);
                            yPositionsBiome.Add(Biome.m_Id);
                            chunk.SetDensity(localXoffset, posy - 1, localZoffset, MarchingCubes.DensityTerrain); 
                        }
                    }
                    
                    if (posy > currentHeight && placementHeight != currentHeight)
                        chunk.SetHeight(localXoffset, localZoffset, (byte)placementHeight);
                }
            }
        }
        else
        {
            int topBlockAtPos = 0;
            if (currentHeight > 0)
            {
                BlockValue prevBlock = chunk.GetBlock(localXoffset, currentHeight - 1, localZoffset);
                topBlockAtPos = prevBlock.type;
            }
            // Air or water under the surface cell means no surface decoration in this column.
            if (!(topBlockAtPos == BlockValue.Air.type || topBlockAtPos == Block.GetBlockValue("terrWater").type))
            {
                yPositions.Add(currentHeight);
                yPositionsBiome.Add(Biome.m_Id);
            }
        }

        // Each spot is handled on its own; Biome is replaced by the spot's biome id, so cave floor
        // and ceiling spots use their own definitions.
        for (int i = 0; i < yPositions.Count; i++)
        {
            currentHeight = yPositions[i];
            Biome = RandomWorldGenerator.Instance.BiomeDefinitions[yPositionsBiome[i]];
            if (currentHeight >= 255)
            {
                continue;
            }
            BlockValue blockToCheck = chunk.GetBlock(localXoffset, currentHeight, localZoffset);
            if (!blockToCheck.Equals(BlockValue.Air)) //Not placing decoration on decoration
            {
                continue;
            }
            // Read once per spot; OnlySloped passes here but limits the choice below to blocks
            // that can decorate slopes.
            EnumDecoAllowed loc_allowed = chunk.GetDecoAllowedAt(localXoffset, localZoffset);
            switch (loc_allowed)
            {
                case EnumDecoAllowed.Everything:
                case EnumDecoAllowed.NoBigOnlySmall:
                case EnumDecoAllowed.OnlySloped:
                    break;
                default:
                    continue;
            }

            if (Biome == null)
            {
                continue;
            }
            //Biome at Position with subbiome to get the right kind of decorationblocks
            int subBiomeIdx = idxBiomeMap[localXoffset + localZoffset * kBiomeMapWidth];
            // The sub-biome index was computed for the column's surface biome, so it is applied to
            // the spot's biome only when that biome has an entry at that index.
            if (subBiomeIdx > -1)
            {
                if (subBiomeIdx < Biome.subbiomes.Count)
                {
                    Biome = Biome.subbiomes[subBiomeIdx];
                }
            }

            int worldPosX = chunk.GetBlockWorldPosX(localXoffset);
            int worldPosZ = chunk.GetBlockWorldPosZ(localZoffset);
            // Loop trough decoration blocks of Biome at position
            for (int decocount = 0; decocount < Biome.m_DecoBlocks.Count; decocount++)
            {
                // Entries are tried in list order and the first one that passes every check is
                // placed before the loop breaks, so earlier entries take precedence.
                BlockValue blockValuePlacement = Biome.m_DecoBlocks[decocount].m_BlockValue;
                Block decorationblock = Block.list[blockValuePlacement.type];
                if (loc_allowed == EnumDecoAllowed.OnlySloped && !decorationblock.CanDecorateOnSlopes)
                {
                    continue;
                }
                // Plants need a block with nonzero FertileLevel directly under the spot.
                if (decorationblock.blockMaterial.IsPlant && Block.list[chunk.GetBlock(localXoffset, currentHeight - 1, localZoffset).type].blockMaterial.FertileLevel == 0)
                {
                    continue;
                }
                // Each entry that gets this far uses one random draw and is kept with chance
                // m_Prob.
                if (this.Randomizer.NextDouble() >= Biome.m_DecoBlocks[decocount].m_Prob)
                {
                    continue;
                }
                int BigDecorationRadius = decorationblock.BigDecorationRadius;
                int SmallDecorationRadius = decorationblock.SmallDecorationRadius;
                // The area check uses the larger radius R; its square starts at this column and
                // spans 2R in +X and +Z, centred R away: for R = 2 at localXoffset 5 it covers
                // local X 5..9 with the centre at 7.
                int MaxDecorationRadius = Utils.FastMax(BigDecorationRadius, SmallDecorationRadius);

                if (MaxDecorationRadius > 0)
                {
                    // The centre must lie inside this chunk; the far half of the square may fall
                    // into a neighbour.
                    if (localXoffset + MaxDecorationRadius >= Chunk.kSize ||
                        localZoffset + MaxDecorationRadius >= Chunk.kSize)
                    {
                        continue;
                    }
                    bool MaxRadiusFits = true;
                    for (int xDecorationOffset = -MaxDecorationRadius; MaxRadiusFits && xDecorationOffset <= MaxDecorationRadius; xDecorationOffset++)
                    {
                        for (int zDecorationOffset = -MaxDecorationRadius; MaxRadiusFits && zDecorationOffset <= MaxDecorationRadius; zDecorationOffset++)
                        {
                            // Offsets are shifted by R so the square centres on the placement
                            // point; coordinates past the edge are rebased into the matching
                            // neighbour below.
                            int localx = localXoffset + MaxDecorationRadius + xDecorationOffset;
                            int localz = localZoffset + MaxDecorationRadius + zDecorationOffset;
                            Chunk chunkAtPosition = null;
                            if (localx < Chunk.kSize && localz < Chunk.kSize)
                            {
                                chunkAtPosition = chunk;
                            }
                            else if (localx >= Chunk.kSize && localz < Chunk.kSize)
                            {
                                chunkAtPosition = cXp1Z;
                                localx -= Chunk.kSize;
                            }
                            else if (localx < Chunk.kSize && localz >= Chunk.kSize)
                            {
                                chunkAtPosition = cXZp1;
                                localz -= Chunk.kSize;
                            }
                            else
                            {
                                chunkAtPosition = cXp1Zp1;
                                localx -= Chunk.kSize;
                                localz -= Chunk.kSize;
                            }

                            EnumDecoAllowed allowed = chunkAtPosition.GetDecoAllowedAt(localx, localz);
                            // Inside the small radius TooSteep is also accepted, while the outer
                            // ring rejects it; any other flag, such as NoBigNoSmall, fails the
                            // fit.
                            if (xDecorationOffset >= -SmallDecorationRadius
                                && xDecorationOffset <= SmallDecorationRadius
                                && zDecorationOffset >= -SmallDecorationRadius
                                && zDecorationOffset <= SmallDecorationRadius)
                            {
                                if (allowed != EnumDecoAllowed.Everything &&
                                    allowed != EnumDecoAllowed.OnlySloped &&
                                    allowed != EnumDecoAllowed.TooSteep &&
                                    allowed != EnumDecoAllowed.NoBigOnlySmall)
                                {
                                    MaxRadiusFits = false;
                                    break;
                                }
                            }
                            else
                            {
                                if (allowed != EnumDecoAllowed.Everything &&
                                    allowed != EnumDecoAllowed.OnlySloped &&
                                    allowed != EnumDecoAllowed.NoBigOnlySmall)
                                {
                                    MaxRadiusFits = false;
                                    break;
                                }
                            }
                            int checkWorldX = worldPosX + MaxDecorationRadius + xDecorationOffset;
                            int checkWorldZ = worldPosZ + MaxDecorationRadius + zDecorationOffset;
                            float normdist;
                            BiomeDefinition BiomeAtCurrentDecorationPos = biomeProvider.GetBiomeAt(checkWorldX, checkWorldZ, out normdist); // Get the Overlapped BiomeDefinition, NOT the mix
                            // Every covered column must have this column's sub-biome index, so a
                            // big decoration does not straddle a sub-biome border.
                            int idx_subbiome = biomeProvider.GetSubBiomeIdxAt(BiomeAtCurrentDecorationPos, checkWorldX, chunkAtPosition.GetTerrainHeight(localx, localz), checkWorldZ, normdist);
                            // Check if it is in the same biome and subzone
                            if (idx_subbiome != subBiomeIdx)
                            {
                                MaxRadiusFits = false;
                                break;
                            }
                        }
                    }
                    if (!MaxRadiusFits)
                    {
                        continue;
                    }
                }

                // Loot placeholders are swapped for a concrete block; an Air result ends the
                // search for this spot without trying later entries.
                BlockValue placeBlock = LootContainer.lootPlaceholderMap.Replace(blockValuePlacement, Randomizer);
                if (placeBlock.Equals(BlockValue.Air))
                {
                    break;
                }
                // Local position in this chunk, used as is when the decoration has no radius.
                Vector3i decorationPos = new Vector3i(localXoffset, currentHeight, localZoffset);
                if (Biome.m_DecoBlocks[decocount].randomRotateMax > 0)
                {
                    placeBlock.rotation = BiomeBlockDecoration.GetRandomRotation(Randomizer.NextDouble(), Biome.m_DecoBlocks[decocount].randomRotateMax);
                }

                Chunk chunkForDecoration = null;

                if (MaxDecorationRadius == 0)
                {
                    chunkForDecoration = chunk;
                }
                else
                {
                    //LocalPosition: Switch that the WorldPosition is being accesd at decoration Radius
                    int newWorldX = worldPosX + MaxDecorationRadius;
                    int newWorldZ = worldPosZ + MaxDecorationRadius;
                    //Chunk on which the position of the world-edge lies
                    Chunk newChunkForDecoration = null;

                    // The centre at local (x + R, z + R) decides which chunk receives the block.
                    int currentEdgeLocalX = localXoffset + MaxDecorationRadius;
                    int currentEdgeLocalZ = localZoffset + MaxDecorationRadius;

                    if (currentEdgeLocalX < Chunk.kSize && currentEdgeLocalZ < Chunk.kSize)
                    {
                        newChunkForDecoration = chunk;
                    }
                    else if (currentEdgeLocalX >= Chunk.kSize && currentEdgeLocalZ < Chunk.kSize)
                    {
                        newChunkForDecoration = cXp1Z;
                    }
                    else if (currentEdgeLocalX < Chunk.kSize && currentEdgeLocalZ >= Chunk.kSize)
                    {
                        newChunkForDecoration = cXZp1;
                    }
                    else
                    {
                        newChunkForDecoration = cXp1Zp1;
                    }

                    chunkForDecoration = newChunkForDecoration;
                    // The centre's world position is turned into a position inside that chunk,
                    // then y is set back to the spot height.
                    decorationPos = World.toBlock(newWorldX, currentHeight, newWorldZ);
                    decorationPos.y = currentHeight;
                    // The small radius is reread from the block actually placed, which can differ
                    // from the list entry after placeholder replacement.
                    SmallDecorationRadius = Block.list[placeBlock.type].SmallDecorationRadius;

                    //Iteration of decoration area "field"
                    for (int x = -MaxDecorationRadius; x <= MaxDecorationRadius; x++)
                    {
                        for (int z = -MaxDecorationRadius; z <= MaxDecorationRadius; z++)
                        {
                            newChunkForDecoration = null;
                            currentEdgeLocalX = localXoffset + MaxDecorationRadius + x;
                            currentEdgeLocalZ = localZoffset + MaxDecorationRadius + z;

                            if (currentEdgeLocalX < Chunk.kSize && currentEdgeLocalZ < Chunk.kSize)
                            {
                                newChunkForDecoration = chunk;
                            }
                            else if (currentEdgeLocalX >= Chunk.kSize && currentEdgeLocalZ < Chunk.kSize)
                            {
                                newChunkForDecoration = cXp1Z;
                            }
                            else if (currentEdgeLocalX < Chunk.kSize && currentEdgeLocalZ >= Chunk.kSize)
                            {
                                newChunkForDecoration = cXZp1;
                            }
                            else
                            {
                                newChunkForDecoration = cXp1Zp1;
                            }

                            // If it is still inside the small decoration position -> NoBigNoSmall
                            if (x >= -SmallDecorationRadius && x <= SmallDecorationRadius
                                && z >= -SmallDecorationRadius && z <= SmallDecorationRadius)
                            {
                                newChunkForDecoration.SetDecoAllowedAt(World.toBlockXZ(newWorldX + x), World.toBlockXZ(newWorldZ + z), EnumDecoAllowed.NoBigNoSmall);
                            }
                            else
                            {
                                // Flags go into whichever chunk owns each column, so neighbour
                                // columns visited later see them too; the outer ring gets
                                // NoBigOnlySmall, leaving room only for small decorations.
                                newChunkForDecoration.SetDecoAllowedAt(World.toBlockXZ(newWorldX + x), World.toBlockXZ(newWorldZ + z), EnumDecoAllowed.NoBigOnlySmall);
                            }

                        }
                    }

                }
                
                if (decorationPos.y != TerrainFromBiomeCellData.BaseHeight)
                {
                    placeBlock = Block.list[placeBlock.type].OnBlockPlaced(world, 0, decorationPos, placeBlock, Randomizer);
                }
                chunkForDecoration.SetBlock(world, decorationPos.x, decorationPos.y, decorationPos.z, placeBlock);
                Block block = Block.list[placeBlock.type];
                // Terrain around the block is snapped unless its shape opts out or it is a terrain
                // decoration; the position passed is one below the spot, in world coordinates.
                if (!block.shape.IsOmitTerrainSnappingUp && !block.IsTerrainDecoration)
                {
                    world.ChunkCache.SnapTerrainToPositionAroundLocal(new Vector3i(chunkForDecoration.GetBlockWorldPosX(decorationPos.x), currentHeight - 1, chunkForDecoration.GetBlockWorldPosZ(decorationPos.z)));
                }
                break;
            } // for Loop (placing one decoration per height + biome)
        }// for Loop for found decoration spots (spot =  height + biome)

    }

    /// <summary>
    /// Marks a column NoBigOnlySmall when the cell's lot yields a non-air block there, so prefabs
    /// and big decorations avoid highway lots while small ones stay allowed.
    /// </summary>
    private void ProcessHighwayCellData(World world, Chunk chunkAtLocalPos, int chunkWorldX, int chunkWorldZ, int localXoffset, int localZoffset, HubCell cell)
    {
        Chunk chunk = chunkAtLocalPos;
        if (cell == null)
        {
            return;
        }
        HubCell.Lot lot;
        BlockValue highwayValue = cell.GetBlockValueOnLot(new Vector2((float)(chunkWorldX + localXoffset), (float)(chunkWorldZ + localZoffset)), out lot);
        if (!highwayValue.Equals(BlockValue.Air))
        {
            chunk.SetDecoAllowedAt(localXoffset, localZoffset, EnumDecoAllowed.NoBigOnlySmall);
        }
    }

    /// <summary>
    /// Surfaces path columns and reserves room around paths. Inside the path radius it writes path
    /// material (broken stone on highway edges, a filled channel for rivers), sets a surface block
    /// from a POI map element with an optional decal and top block, and marks the column
    /// NoBigNoSmall. In a wider band around the path it only marks the column NoBigOnlySmall.
    /// </summary>
    private void ProcessPathCellData(World world, Chunk chunkAtLocalPos, Chunk cXp1Z, Chunk cXZp1, Chunk cXp1Zp1, int chunkWorldX, int chunkWorldZ, int localXoffset, int localZoffset, HubCell cell)
    {
        Chunk chunk = chunkAtLocalPos;
        if (cell == null)
        {
            return;
        }
        HubCell.PathInfo pathInfo = cell.GetPathInfoFromPoint(new Vector2((float)(chunkWorldX + localXoffset), (float)(chunkWorldZ + localZoffset)), false);
        // distance is compared with RadiusSqr, so it is a squared distance: a path of radius 4
        // covers distances up to 16.
        if (pathInfo.HasData)
        {
            if (pathInfo.distance <= pathInfo.path.RadiusSqr)
            {
                byte height = chunk.GetTerrainHeight(localXoffset, localZoffset);
                byte pathHeight = (byte)(height + 1);
                // The map element is looked up by the colour key parsed from the hex string; when
                // none exists an empty element takes its place so the path material can still be
                // set.
                PoiMapElement poiForceElement = world.Biomes.getPoiForColor(Convert.ToUInt32("FFFF00FF", 16));
                // The path's surface block goes into a copy, so the shared map element stays as it is.
                poiForceElement = poiForceElement == null ? new PoiMapElement() : poiForceElement.Clone();

                // Highway edge: within 1.5 blocks of the radius and not on the path's first or
                // last end point; with radius 6 and distance 25 (5 blocks) the gap is 1, so the
                // column counts as edge.
                if (pathInfo.path.Radius - Mathf.Sqrt(pathInfo.distance) <= 1.5f
                    && (pathInfo.path.GetType().Equals(typeof(PathHighway)) || pathInfo.path.GetType().Equals(typeof(PathInterbiomeHighway)))
                    && !(pathInfo.pathPointBIndex == pathInfo.path.Points.Count - 1 && pathInfo.pointIsOnPointB || pathInfo.pathPointAIndex == 0 && pathInfo.pointIsOnPointA))
                {
                    // The block goes in only where density at pathHeight is negative; the
                    // element's material is set either way.
                    if (chunk.GetDensity(localXoffset, pathHeight, localZoffset) < 0)
                    {
                        chunk.SetBlock(world, localXoffset, (int)pathHeight, localZoffset, Block.GetBlockValue("terrStoneBroken"));
                    }
                    poiForceElement.m_BlockValue = Block.GetBlockValue("terrStoneBroken");
                    poiForceElement.m_sBlockName = Block.list[Block.GetBlockValue("terrStoneBroken").type].GetBlockName();
                }
                else if (pathInfo.path.GetType().Equals(typeof(PathRiver)))
                {
                    // Rivers use the provider's full height minus 0.5 plus BaseHeight, truncated
                    // by the byte cast: a full height of 12.3 with BaseHeight 10 gives (byte)21.8
                    // = 21.
                    height = (byte)(RandomWorldGenerator.Instance.biomeProvider.GetFullHeightAt(chunkWorldX + localXoffset, chunkWorldZ + localZoffset) - 0.5f + TerrainFromBiomeCellData.BaseHeight);
                    // Fills from the old surface block up to just below that height with the river
                    // material, setting density to air wherever it was not already.
                    for (int h = pathHeight - 1; h < height; h++)
                    {
                        if (chunk.GetDensity(localXoffset, h, localZoffset) != MarchingCubes.DensityAir)
                        {
                            chunk.SetDensity(localXoffset, h, localZoffset, MarchingCubes.DensityAir);
                        }
                        chunk.SetBlock(world, localXoffset, h, localZoffset, pathInfo.path.PathMaterial);
                    }
                    poiForceElement.m_BlockValue = pathInfo.path.PathMaterial;
                    poiForceElement.m_sBlockName = Block.list[pathInfo.path.PathMaterial.type].GetBlockName();
                }
                else
                {
                    if (chunk.GetDensity(localXoffset, pathHeight, localZoffset) < 0)
                    {
                        chunk.SetBlock(world, localXoffset, (int)pathHeight, localZoffset, pathInfo.path.PathMaterial);
                    }
                    poiForceElement.m_BlockValue = pathInfo.path.PathMaterial;
                    poiForceElement.m_sBlockName = Block.list[pathInfo.path.PathMaterial.type].GetBlockName();
                }

                // Country roads swap in a different map element, so the material chosen above is
                // not used for their surface block.
                if (pathInfo.path.Type.Equals(PathType.CountryRoad))
                {
                    poiForceElement = world.Biomes.getPoiForColor(Convert.ToUInt32("FFFFFF00", 16));
                }
                // Without an element the column keeps its earlier flags and gets no surface block.
                if (poiForceElement == null)
                {
                    return;
                }

                // For rivers this is the filled height; for every other path it is the original
                // terrain height.
                int probHeight = height;
                if (probHeight < 0)
                {
                    probHeight = chunk.GetTerrainHeight(localXoffset, localZoffset);
                }
                //Place static Blocktype in a pattern from PoiMapElement-List
                if (!poiForceElement.m_BlockValue.Equals(BlockValue.Air))
                {
                    BlockValue surfaceBlock = poiForceElement.m_BlockValue;
                    PoiMapDecal decal = poiForceElement.GetRandomDecal(Randomizer);
                    if (decal != null)
                    {
                        // Decals only go on near-flat ground with normal y above 0.98, and only
                        // when the block next to the surface on the decal's face has type 0.
                        if (chunk.GetTerrainNormal(localXoffset, localZoffset).y > 0.98f)
                        {
                            BlockValue checkedDecoPatternBlock = world.GetBlock(new Vector3i(chunkWorldX + localXoffset, probHeight, chunkWorldZ + localZoffset) + new Vector3i(Utils.BlockFaceToVector(decal.face)));
                            if (checkedDecoPatternBlock.type == 0)
                            {
                                surfaceBlock.hasdecal = true;
                                surfaceBlock.decalface = decal.face;
                                surfaceBlock.decaltex = (byte)decal.textureIndex;
                            }
                        }
                    }
                    // Overwrites the surface block raw; non-terrain shapes also get air density at
                    // that cell.
                    chunk.SetBlockRaw(localXoffset, probHeight, localZoffset, surfaceBlock);

                    if (!Block.list[surfaceBlock.type].shape.IsTerrain())
                    {
                        chunk.SetDensity(localXoffset, probHeight, localZoffset, MarchingCubes.DensityAir);
                    }

                    PoiMapBlock RandomAbove = poiForceElement.GetRandomBlockOnTop(Randomizer);
                    if (RandomAbove != null)
                    {
                        // A top block with a nonzero offset is placed even if the cell above is
                        // taken; with offset 0 that cell must have type 0.
                        if (RandomAbove.offset != 0 || world.GetBlock(new Vector3i(chunkWorldX + localXoffset, probHeight + 1, chunkWorldZ + localZoffset)).type == 0)
                        {
                            BlockValue blockAbove = RandomAbove.blockValue;

                            //Custom decoration space checkup
                            bool EnoughSpace = true;
                            Block checkDecoSpace = Block.list[blockAbove.type];
                            // Same area rules as the block decoration step, except that a failure
                            // only drops the top block and sets no flags.
                            int MaxDecorationRadius = Utils.FastMax(checkDecoSpace.BigDecorationRadius, checkDecoSpace.SmallDecorationRadius);
                            if (MaxDecorationRadius > 0)
                            {
                                // A centre outside the chunk clears EnoughSpace, and the loop
                                // conditions then skip the scan entirely.
                                if (localXoffset + MaxDecorationRadius >= Chunk.kSize ||
                                    localZoffset + MaxDecorationRadius >= Chunk.kSize)
                                {
                                    EnoughSpace = false;
                                }
                                for (int xDecorationOffset = -MaxDecorationRadius; EnoughSpace && xDecorationOffset <= MaxDecorationRadius; xDecorationOffset++)
                                {
                                    for (int zDecorationOffset = -MaxDecorationRadius; EnoughSpace && zDecorationOffset <= MaxDecorationRadius; zDecorationOffset++)
                                    {
                                        int localx = localXoffset + MaxDecorationRadius + xDecorationOffset;
                                        int localz = localZoffset + MaxDecorationRadius + zDecorationOffset;
                                        Chunk chunkAtPosition = null;
                                        if (localx < Chunk.kSize && localz < Chunk.kSize)
                                        {
                                            chunkAtPosition = chunk;
                                        }
                                        else if (localx >= Chunk.kSize && localz < Chunk.kSize)
                                        {
                                            chunkAtPosition = cXp1Z;
                                            localx -= Chunk.kSize;
                                        }
                                        else if (localx < Chunk.kSize && localz >= Chunk.kSize)
                                        {
                                            chunkAtPosition = cXZp1;
                                            localz -= Chunk.kSize;
                                        }
                                        else
                                        {
                                            chunkAtPosition = cXp1Zp1;
                                            localx -= Chunk.kSize;
                                            localz -= Chunk.kSize;
                                        }

                                        EnumDecoAllowed allowed = chunkAtPosition.GetDecoAllowedAt(localx, localz);
                                        if (xDecorationOffset >= -checkDecoSpace.SmallDecorationRadius
                                            && xDecorationOffset <= checkDecoSpace.SmallDecorationRadius
                                            && zDecorationOffset >= -checkDecoSpace.SmallDecorationRadius
                                            && zDecorationOffset <= checkDecoSpace.SmallDecorationRadius)
                                        {
                                            if (allowed != EnumDecoAllowed.Everything &&
                                                allowed != EnumDecoAllowed.OnlySloped &&
                                                allowed != EnumDecoAllowed.TooSteep &&
                                                allowed != EnumDecoAllowed.NoBigOnlySmall)
                                            {
                                                EnoughSpace = false;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            if (allowed != EnumDecoAllowed.Everything &&
                                                allowed != EnumDecoAllowed.OnlySloped &&
                                                allowed != EnumDecoAllowed.NoBigOnlySmall)
                                            {
                                                EnoughSpace = false;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // In editor mode loot placeholders stay as they are.
                            if (!world.bEditorMode)
                            {
                                blockAbove = LootContainer.lootPlaceholderMap.Replace(RandomAbove.blockValue, Randomizer);
                            }
                            else
                            {
                                blockAbove = RandomAbove.blockValue;
                            }
                            if (EnoughSpace)
                            {
                                // An unreplaced value is written raw at its offset; a replaced one
                                // goes through SetBlock directly above the surface, ignoring the
                                // offset.
                                if (blockAbove.Equals(RandomAbove.blockValue))
                                {
                                    chunk.SetBlockRaw(localXoffset, probHeight + 1 + RandomAbove.offset, localZoffset, blockAbove);
                                }
                                else
                                {
                                    chunk.SetBlock(world, localXoffset, probHeight + 1, localZoffset, blockAbove);
                                }
                            }
                        }
                    }
                    // The path column itself takes no further decorations of any size.
                    chunk.SetDecoAllowedAt(localXoffset, localZoffset, EnumDecoAllowed.NoBigNoSmall);
                }
            }
            else if (pathInfo.distance <= pathInfo.path.RadiusSqr + 32 * 32)
            {
                // The band limit is RadiusSqr + 1024: for radius 4 that is 1040, about 32.2 blocks
                // from the path, and only small decorations are allowed there.
                chunk.SetDecoAllowedAt(localXoffset, localZoffset, EnumDecoAllowed.NoBigOnlySmall);
            }
        }
    }
}
