/*
 * Builds a sign of several cells, using bit 0 of meta to mark filler cells above a base cell. The
 * base (bit clear) adds or removes its shape and writes or clears m_Height filler copies above
 * itself. Removing a filler on a non-remote world searches down for the base and removes it by
 * RPC.
 */
using UnityEngine;

public class BlockSign : Block
{
	public BlockSign()
	{
	}

	public override void Init()
	{
		base.Init();
		if (this.Properties.Values.ContainsKey("Height"))
		{
			// Height is the number of filler cells above the base; it defaults to 1.
			this.m_Height = int.Parse(this.Properties.Values["Height"]);
		}
		else
		{
			this.m_Height = 1;
		}
		this.IsTerrainDecoration = true;
		this.CanDecorateOnSlopes = false;
	}

	public override void OnBlockAdded(WorldBase world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
	{
		if ((_blockValue.meta & 1) == 0)
		{
			this.shape.OnBlockAdded(world, _chunk, _blockPos, _blockValue);
			_blockValue.meta |= 1;
			// Example: a base at y=10 with height 2 writes fillers at y=11 and y=12, each with
			// meta bit 0 set.
			for (int i = _blockPos.y + 1; i < _blockPos.y + this.m_Height + 1; i++)
			{
				// SetBlockRaw takes chunk-local x and z, so the world coordinates are converted
				// first.
				_chunk.SetBlockRaw(World.toBlockXZ(_blockPos.x), i, World.toBlockXZ(_blockPos.z), _blockValue);
			}
		}
	}

	public override void OnBlockRemoved(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
	{
		if (_chunk == null)
		{
			_chunk = (Chunk)_world.GetChunkFromWorldPos(_blockPos);
		}
		if (_chunk == null)
		{
			return;
		}
		if ((_blockValue.meta & 1) == 0)
		{
			this.shape.OnBlockRemoved(_world, _chunk, _blockPos, _blockValue);
			for (int i = _blockPos.y + 1; i < _blockPos.y + this.m_Height + 1; i++)
			{
				_chunk.SetBlockRaw(World.toBlockXZ(_blockPos.x), i, World.toBlockXZ(_blockPos.z), BlockValue.Air);
			}
			return;
		}
		// Remote worlds stop here, so only the other side removes the base.
		if (_world.IsRemote())
		{
			return;
		}
		// Walks down at most m_Height cells and stops at the first cell of another type. The first
		// cell with bit 0 clear is the base.
		for (int j = _blockPos.y - 1; j >= _blockPos.y - this.m_Height && _blockPos.y >= 1; j--)
		{
			BlockValue block = _world.GetBlock(_blockPos.x, j, _blockPos.z);
			if (block.type != _blockValue.type)
			{
				break;
			}
			if ((block.meta & 1) == 0)
			{
				_world.SetBlockRPC(new Vector3i(_blockPos.x, j, _blockPos.z), BlockValue.Air);
				return;
			}
		}
	}

	public override void RenderDecorations(Vector3i _worldPos, BlockValue _blockValue, Vector3 _drawPos, Vector3[] _vertices, LightingAround _lightingAround, long _fulltexture, VoxelMesh[] _meshes)
	{
		// Only the base cell draws the decoration; filler cells draw nothing.
		if ((_blockValue.meta & 1) == 0)
		{
			this.shape.renderDecorations(_worldPos, _blockValue, _drawPos, _vertices, _lightingAround, _fulltexture, _meshes, false);
		}
	}

	private int m_Height;
}
