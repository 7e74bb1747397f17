/*
 * Stamps points of interest from a level image onto generated chunks. The constructor loads the
 * image into m_Poi. DecorateChunkOverlapping maps each column to its pixel and looks up the POI
 * element for that value. It then either writes blocks (an optional decal, a fill column, a block
 * below and a random block on top) or copies a named prefab. Along the way it updates per-column
 * deco-allowed flags. Big top blocks can claim flags in the +X, +Z and +X+Z neighbour chunks.
 */
using System;
using UnityEngine;

public class WorldDecoratorPOIFromImage : IWorldDecorator
{
	/// <summary>
	/// Pixel values indexed by world X and Z; this stays null when the texture is missing, which
	/// turns decoration off.
	/// </summary>
	public ArrayFromPixels<uint> m_Poi;

	private DynamicPrefabDecorator prefabDecorator;

	/// <summary>
	/// When set, columns with a fill height are overwritten up to it whatever they hold.
	/// </summary>
	private bool changeWaterDensity;

	public WorldDecoratorPOIFromImage(string _levelName, DynamicPrefabDecorator _prefabDecorator, bool _bChangeWaterDensity = true)
	{
		prefabDecorator = _prefabDecorator;
		changeWaterDensity = _bChangeWaterDensity;
		Texture2D texture2D = Resources.Load(A.US.ZZ(244345) + _levelName + A.US.ZZ(254671), typeof(Texture2D)) as Texture2D;
		if (texture2D != null)
		{
			Log.Out(A.US.ZZ(254680) + texture2D.width + A.US.ZZ(244485) + texture2D.height);
			Color32[] pixels = texture2D.GetPixels32();
			m_Poi = new ArrayFromPixels<uint>(pixels, texture2D.width, texture2D.height);
			Resources.UnloadAsset(texture2D);
		}
	}

	public void DecorateChunkOverlapping(World _world, Chunk _chunk, Chunk cXp1Z, Chunk cXZp1, Chunk cXp1Zp1, int seed)
	{
		if (m_Poi == null)
		{
			return;
		}
		Chunk chunk = _chunk;
		System.Random random = Utils.RandomFromSeedOnPos(_chunk.X, _chunk.Z, seed);
		// The neighbours may receive deco flags from big top blocks, so nothing is decorated
		// unless all three exist.
		if (cXp1Z == null || cXZp1 == null || cXp1Zp1 == null)
		{
			Log.Warning(A.US.ZZ(238959) + _chunk);
			return;
		}
		chunk = _chunk;
		for (int i = 0; i < Chunk.kSize; i++)
		{
			for (int j = 0; j < Chunk.kSize; j++)
			{
				int blockWorldPosX = chunk.GetBlockWorldPosX(i);
				int blockWorldPosZ = chunk.GetBlockWorldPosZ(j);
				uint key = 0u;
				// Contains is tested first so the indexer is read only inside the image; pixels
				// equal to 16777215 are skipped.
				if (!m_Poi.Contains(blockWorldPosX, blockWorldPosZ) || (key = m_Poi[blockWorldPosX, blockWorldPosZ]) == 16777215)
				{
					continue;
				}
				EnumDecoAllowed decoAllowedAt = chunk.GetDecoAllowedAt(i, j);
				if (decoAllowedAt == EnumDecoAllowed.Nothing)
				{
					continue;
				}
				// The mark comes before the POI lookup, so a value with no POI element still
				// downgrades the column.
				chunk.SetDecoAllowedAt(i, j, EnumDecoAllowed.NoBigOnlySmall);
				PoiMapElement poiForColor = _world.Biomes.getPoiForColor(key);
				if (poiForColor == null)
				{
					continue;
				}
				int num = poiForColor.m_YPos;
				if (num < 0)
				{
					// A negative m_YPos means the POI follows the column's terrain height.
					num = chunk.GetTerrainHeight(i, j);
				}
				if (!poiForColor.m_BlockValue.Equals(BlockValue.Air))
				{
					BlockValue blockValue = poiForColor.m_BlockValue;
					PoiMapDecal randomDecal = poiForColor.GetRandomDecal(random);
					// A decal is added only on near-flat terrain (normal y above 0.98) and only
					// when the cell on the decal's face side is air.
					if (randomDecal != null && chunk.GetTerrainNormal(i, j).y > 0.98f)
					{
						BlockValue block = _world.GetBlock(new Vector3i(blockWorldPosX, num, blockWorldPosZ) + new Vector3i(Utils.BlockFaceToVector(randomDecal.face)));
						if (block.type == 0)
						{
							blockValue.hasdecal = true;
							blockValue.decalface = randomDecal.face;
							blockValue.decaltex = (byte)randomDecal.textureIndex;
						}
					}
					BlockValue block2 = chunk.GetBlock(i, num, j);
					// The block is written only into air, or over a block that agrees with it on
					// being a terrain shape.
					if (block2.type == 0 || Block.list[block2.type].shape.IsTerrain() == Block.list[blockValue.type].shape.IsTerrain())
					{
						BlockValue blockValue2 = chunk.SetBlockRaw(i, num, j, blockValue);
					}
					// Fills only air cells; when m_YPosFill is below num the loop does not run.
					for (int k = num; k <= poiForColor.m_YPosFill; k++)
					{
						BlockValue block3 = chunk.GetBlock(i, k, j);
						if (block3.type == 0)
						{
							BlockValue blockValue3 = chunk.SetBlockRaw(i, k, j, blockValue);
						}
					}
					if (poiForColor.m_BlockBelow.type != 0)
					{
						BlockValue blockValue4 = chunk.SetBlockRaw(i, num - 1, j, poiForColor.m_BlockBelow);
					}
					// Unlike the loop above, this pass overwrites every cell up to m_YPosFill and
					// clears density for non-terrain blocks.
					if (poiForColor.m_YPosFill > 0 && changeWaterDensity)
					{
						if (!Block.list[blockValue.type].shape.IsTerrain())
						{
							sbyte b = chunk.SetDensity(i, num, j, MarchingCubes.DensityAir);
						}
						for (int l = num; l <= poiForColor.m_YPosFill; l++)
						{
							BlockValue blockValue5 = chunk.SetBlockRaw(i, l, j, blockValue);
							if (!Block.list[blockValue.type].shape.IsTerrain())
							{
								chunk.SetDensity(i, l, j, MarchingCubes.DensityAir);
							}
						}
					}
					bool flag = false;
					PoiMapBlock randomBlockOnTop = poiForColor.GetRandomBlockOnTop(random);
					// No top block, or an offset-0 one whose cell above is occupied, closes the
					// column to further decoration.
					if (randomBlockOnTop == null || (randomBlockOnTop.offset == 0 && _world.GetBlock(new Vector3i(blockWorldPosX, num + 1, blockWorldPosZ)).type != 0))
					{
						chunk.SetDecoAllowedAt(i, j, EnumDecoAllowed.NoBigNoSmall);
						continue;
					}
					Block block4 = Block.list[randomBlockOnTop.blockValue.type];
					// Columns already marked NoStreetDeco, such as those claimed by an earlier big
					// block, refuse top blocks.
					flag = decoAllowedAt != EnumDecoAllowed.NoStreetDeco;
					int bigDecorationRadius = block4.BigDecorationRadius;
					if (flag && bigDecorationRadius > 0)
					{
						// Only +X and +Z neighbours exist, so a square reaching below 0 is
						// rejected; radius 2 at i=1 reaches -1.
						if (i - bigDecorationRadius < 0 || j - bigDecorationRadius < 0)
						{
							flag = false;
						}
						if (flag)
						{
							// Checks the (2r+1)x(2r+1) square one cell above num: each cell must
							// be air or ground cover and hold one of the four listed deco values.
							for (int n = -bigDecorationRadius; flag && n <= bigDecorationRadius; n++)
							{
								for (int num2 = -bigDecorationRadius; flag && num2 <= bigDecorationRadius; num2++)
								{
									int num3 = i + n;
									int num4 = j + num2;
									Chunk chunk2 = null;
									if (num3 < Chunk.kSize && num4 < Chunk.kSize)
									{
										chunk2 = _chunk;
									}
									else if (num3 >= Chunk.kSize && num4 < Chunk.kSize)
									{
										chunk2 = cXp1Z;
										// Cells past the edge are the neighbour's columns: 16 is its
										// column 0, 17 its column 1.
										num3 -= Chunk.kSize;
									}
									else if (num3 < Chunk.kSize && num4 >= Chunk.kSize)
									{
										chunk2 = cXZp1;
										num4 -= Chunk.kSize;
									}
									else
									{
										chunk2 = cXp1Zp1;
										num3 -= Chunk.kSize;
										num4 -= Chunk.kSize;
									}
									BlockValue block5 = chunk2.GetBlock(num3, num + 1, num4);
									if (block5.type != 0 && !Block.list[block5.type].blockMaterial.IsGroundCover)
									{
										flag = false;
									}
									EnumDecoAllowed decoAllowedAt2 = chunk2.GetDecoAllowedAt(num3, num4);
									if (decoAllowedAt2 != EnumDecoAllowed.Everything && decoAllowedAt2 != EnumDecoAllowed.OnlySloped && decoAllowedAt2 != EnumDecoAllowed.NoBigOnlySmall && decoAllowedAt2 != EnumDecoAllowed.NoBigNoSmall)
									{
										flag = false;
									}
								}
							}
						}
						if (flag)
						{
							// Claims the whole square as NoStreetDeco, so later columns inside it,
							// here or in the neighbours, fail the checks above.
							for (int num5 = -bigDecorationRadius; flag && num5 <= bigDecorationRadius; num5++)
							{
								for (int num6 = -bigDecorationRadius; flag && num6 <= bigDecorationRadius; num6++)
								{
									int num7 = i + num5;
									int num8 = j + num6;
									Chunk chunk3 = null;
									if (num7 < Chunk.kSize && num8 < Chunk.kSize)
									{
										chunk3 = _chunk;
									}
									else if (num7 >= Chunk.kSize && num8 < Chunk.kSize)
									{
										chunk3 = cXp1Z;
										num7 -= Chunk.kSize;
									}
									else if (num7 < Chunk.kSize && num8 >= Chunk.kSize)
									{
										chunk3 = cXZp1;
										num8 -= Chunk.kSize;
									}
									else
									{
										chunk3 = cXp1Zp1;
										num7 -= Chunk.kSize;
										num8 -= Chunk.kSize;
									}
									chunk3.SetDecoAllowedAt(num7, num8, EnumDecoAllowed.NoStreetDeco);
								}
							}
						}
					}
					if (flag)
					{
						if (!_world.bEditorMode)
						{
							// Outside editor mode, loot placeholders are swapped for a concrete
							// block.
							blockValue = LootContainer.lootPlaceholderMap.Replace(randomBlockOnTop.blockValue, random);
						}
						else
						{
							blockValue = randomBlockOnTop.blockValue;
						}
						blockValue = Block.list[blockValue.type].OnBlockPlaced(_world, 0, new Vector3i(i, num + 1 + randomBlockOnTop.offset, j), blockValue, random);
						// An unchanged value is written raw at the offset height, whereas a value
						// changed by OnBlockPlaced goes through SetBlock at num+1 without the
						// offset.
						if (blockValue.Equals(randomBlockOnTop.blockValue))
						{
							BlockValue blockValue6 = chunk.SetBlockRaw(i, num + 1 + randomBlockOnTop.offset, j, blockValue);
						}
						else
						{
							BlockValue blockValue7 = chunk.SetBlock(_world, i, num + 1, j, blockValue);
						}
						// A column with a radius already holds NoStreetDeco from the claim pass.
						if (bigDecorationRadius == 0)
						{
							chunk.SetDecoAllowedAt(i, j, EnumDecoAllowed.NoBigNoSmall);
						}
					}
					if (!flag)
					{
						chunk.SetDecoAllowedAt(i, j, EnumDecoAllowed.NoBigNoSmall);
					}
				}
				else
				{
					// An air block value selects the prefab branch, which needs both a model name
					// and a prefab decorator.
					if (poiForColor.m_sModelName == null || poiForColor.m_sModelName.Length <= 0 || prefabDecorator == null)
					{
						continue;
					}
					Prefab prefab = prefabDecorator.GetPrefab(poiForColor.m_sModelName);
					// Copies into the first chunk cluster at the column's world position, keeping
					// existing blocks and skipping stability checks.
					prefab.CopyIntoLocal(_world.ChunkClusters[0], new Vector3i(blockWorldPosX, num, blockWorldPosZ), _bOverwriteExistingBlocks: false, _bStabilityCheck: false);
					prefab.CopySleeperVolumes(_world, new Vector3i(blockWorldPosX, num, blockWorldPosZ));
					chunk.SetDecoAllowedAt(i, j, EnumDecoAllowed.NoBigNoSmall);
				}
			}
		}
	}
}
