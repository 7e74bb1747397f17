/*
 * Scatters a biome's decoration blocks over the ground columns of one chunk. A caller resets the
 * filler, records columns with setBlockToFill, then calls fillChunk. setBlockToFill tracks the
 * bounding box of recorded cells, a per-cell top table and the count of y=0 entries. fillChunk
 * looks up the biome by colour id and runs placeDecoration for each decoration. placeDecoration
 * picks random ground columns in the box and hands each to placeDecorationCluster, which writes
 * the blocks and resets the written cells to 255 in the table.
 */
using System;
using UnityEngine;

public class WorldBlockFiller
{
	private int maxX;

	private int minX;

	private int maxY;

	private int minY;

	private int maxZ;

	private int minZ;

	/// <summary>
	/// One byte per cell, with 255 meaning no entry; placeDecoration reads the y=0 entry of a
	/// column as that column's ground height.
	/// </summary>
	private byte[] blockTops;

	private System.Random rand;

	private int blockCount;

	private int filledBlocks;

	/// <summary>
	/// Count of y=0 recordings; it is both fillChunk's shared budget and the base of each
	/// decoration's target count.
	/// </summary>
	private int groundBlocks;

	private int biomeColorId;

	private WorldBiomes biomeRules;

	public WorldBlockFiller(int iBiomeColorId, WorldBiomeProviderFromImage _biomeProvider, System.Random _rand, WorldBiomes _rules)
	{
		rand = _rand;
		blockCount = Chunk.kSize * Chunk.kSize * Chunk.kHeight;
		blockTops = new byte[blockCount];
		biomeColorId = iBiomeColorId;
		biomeRules = _rules;
	}

	public void resetBlockInformation()
	{
		// Min and max start inverted, so the first setBlockToFill sets both to its own
		// coordinates.
		for (int i = 0; i < blockCount; i++)
		{
			blockTops[i] = byte.MaxValue;
		}
		maxX = 0;
		minX = Chunk.kSize;
		maxY = 0;
		minY = Chunk.kHeight;
		maxZ = 0;
		minZ = Chunk.kSize;
		filledBlocks = 0;
		groundBlocks = 0;
	}

	public void setBlockToFill(int x, int y, int z, byte top)
	{
		maxX = ((x <= maxX) ? maxX : x);
		maxY = ((y <= maxY) ? maxY : y);
		maxZ = ((z <= maxZ) ? maxZ : z);
		minX = ((x >= minX) ? minX : x);
		minY = ((y >= minY) ? minY : y);
		minZ = ((z >= minZ) ? minZ : z);
		setBlockTop(x, y, z, top);
		filledBlocks++;
		if (y == 0)
		{
			groundBlocks++;
		}
	}

	public void fillChunk(Chunk c)
	{
		// Without any y=0 entry, placeDecoration's retry loop could never find a ground column.
		if (groundBlocks == 0)
		{
			return;
		}
		BiomeDefinition biomeDef = null;
		biomeRules.GetBiomeMap().TryGetValue((uint)biomeColorId, out biomeDef);
		if (biomeDef != null)
		{
			// num2 = -1 is the y offset given to every cluster, which puts each block one cell
			// above ground.
			int num = groundBlocks;
			int num2 = -1;
			for (int i = 0; i < biomeDef.m_DecoBlocks.Count; i++)
			{
				BiomeBlockDecoration biomeBlockDecoration = biomeDef.m_DecoBlocks[i];
				placeDecoration(c, biomeBlockDecoration, num2, ref num);
			}
		}
	}

	private void placeDecoration(Chunk _chunk, BiomeBlockDecoration _deco, int _yNoiseOffset, ref int budget)
	{
		double num = _deco.m_Prob;
		double dClusterProb = _deco.m_dClusterProb;
		// Target count, truncated: 200 ground blocks at m_Prob 0.05 give 10, while 0.004 gives 0,
		// so nothing is placed.
		int num2 = (int)((double)groundBlocks * num);
		int num3 = rand.Next(minX, maxX + 1);
		int num4 = rand.Next(minZ, maxZ + 1);
		// A first pick with no ground top skips the whole decoration, whereas later picks retry.
		byte b = getBlockTop(num3, 0, num4);
		if (b == byte.MaxValue)
		{
			return;
		}
		// budget is shared by every decoration in fillChunk, so earlier decorations can use up the
		// budget of later ones.
		while (budget >= 0 && num2 > 0)
		{
			bool flag = false;
			if (getBlockTop(num3, b + 1, num4) == byte.MaxValue)
			{
				// Searches outward up to radius 8 for a ground column; at radius i it scans x-i to
				// x+i-1, clipped to the chunk, so radius 0 scans nothing.
				for (int i = 0; !flag && i < 9; i++)
				{
					for (int j = Math.Max(0, num3 - i); !flag && j < Math.Min(Chunk.kSize, num3 + i); j++)
					{
						for (int k = Math.Max(0, num4 - i); !flag && k < Math.Min(Chunk.kSize, num4 + i); k++)
						{
							b = getBlockTop(j, 0, k);
							if (b != byte.MaxValue)
							{
								flag = true;
								num3 = j;
								num4 = k;
							}
						}
					}
				}
			}
			else
			{
				flag = true;
			}
			if (flag)
			{
				int num5 = placeDecorationCluster(_chunk, num3, b, _yNoiseOffset, num4, dClusterProb, _deco.m_BlockValue);
				budget -= num5;
				num2 -= num5;
			}
			else
			{
				Log.Error(A.US.ZZ(254559));
				break;
			}
			// Retries are sure to end because clusters only clear cells at y of 1 or more, so y=0
			// entries survive.
			do
			{
				num3 = rand.Next(minX, maxX + 1);
				num4 = rand.Next(minZ, maxZ + 1);
				b = getBlockTop(num3, 0, num4);
			}
			while (b == byte.MaxValue);
		}
	}

	private int placeDecorationCluster(Chunk _chunk, int _x, int _groundY, int _yNOffset, int _z, double _dClusterProb, BlockValue _decoBlockValue)
	{
		int num = 1;
		// A positive offset sinks the centre by 0 to offset-1 cells. With -1 the centre lands at
		// groundY+1, the k loop's test (groundY+1 < groundY) fails at once, and 1 is returned.
		int num2 = ((_yNOffset >= 0) ? rand.Next(0, _yNOffset) : _yNOffset);
		if (num2 >= _groundY)
		{
			return 0;
		}
		if (_dClusterProb > 0.0)
		{
			for (int i = -1; i <= 1; i++)
			{
				for (int j = -1; j <= 1; j++)
				{
					// Fills the 3x3 columns around the centre, plus one layer up and down when the
					// offset exceeds 1, keeping y strictly between 0 and groundY.
					for (int k = ((_yNOffset <= 1) ? 0 : (-1)); k <= ((_yNOffset <= 1) ? 0 : 1) && _groundY + k - num2 > 0 && _groundY + k - num2 < _groundY; k++)
					{
						if (_x + i < 0 || _x + i >= Chunk.kSize || _z + j < 0 || _z + j >= Chunk.kSize)
						{
							continue;
						}
						double num3 = rand.NextDouble();
						if (num3 < _dClusterProb)
						{
							_chunk.SetBlockRaw(_x + i, _groundY + k - num2, _z + j, _decoBlockValue);
							setBlockTop(_x + i, _groundY + k - num2, _z + j, byte.MaxValue);
							num++;
						}
					}
				}
			}
		}
		_chunk.SetBlockRaw(_x, _groundY - num2, _z, _decoBlockValue);
		setBlockTop(_x, _groundY - num2, _z, byte.MaxValue);
		return num;
	}

	private byte getBlockTop(int x, int y, int z)
	{
		// For x=1, z=2, y=3 the index is (16+2)*256+3 = 4611.
		return blockTops[((x << 4) + z << 8) + y];
	}

	private void setBlockTop(int x, int y, int z, byte top)
	{
		blockTops[((x << 4) + z << 8) + y] = top;
	}
}
