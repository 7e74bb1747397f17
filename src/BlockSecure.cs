/*
 * Adds an owner lock to a block, kept in a TileEntitySecureDoor at its cell. When the cell below
 * carries the Door tag, placement and activation text use that lower cell instead. Placement
 * records the local player's id as owner. Activation text is a use prompt or a locked message,
 * depending on whether that id is allowed by the lock. Adding the block creates the tile entity
 * and removing it takes it away.
 */
using System.Text;
using UnityEngine;

public class BlockSecure : Block
{
	public BlockSecure()
	{
	}

	public override void Init()
	{
		base.Init();
	}

	public override void PlaceBlock(WorldBase _world, BlockPlacement.Result _result, EntityAlive _ea)
	{
		base.PlaceBlock(_world, _result, _ea);
		// Reads the block directly under the placed one. If that block is door-tagged, the owner
		// is written to the lower cell's tile entity instead.
		BlockValue blockValue = _world.GetBlock(_result.clrIdx, _result.blockPos.x, _result.blockPos.y - 1, _result.blockPos.z);
		if (Block.list[blockValue.type].HasTag(BlockTags.Door))
		{
			_result.blockPos = new Vector3i(_result.blockPos.x, _result.blockPos.y - 1, _result.blockPos.z);
		}
		TileEntitySecure tileEntity = (TileEntitySecure)_world.GetTileEntity(_result.clrIdx, _result.blockPos);
		if (tileEntity == null)
		{
			return;
		}
		// The owner is the local player id from game prefs, not an id taken from _ea.
		tileEntity.SetOwner(GamePrefs.GetString(EnumGamePrefs.PlayerId));
	}

	/// <summary>
	/// The lock lives in a tile entity of the block's cell, made when the block is added (unless
	/// one is there) and taken out with it.
	/// </summary>
	public override void OnBlockAdded(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
	{
		base.OnBlockAdded(_world, _chunk, _blockPos, _blockValue);
		// Child cells of multi-cell blocks get no tile entity. An existing entity of any
		// TileEntitySecure type is kept as it is.
		if (_blockValue.ischild || _world.GetTileEntity(_chunk.ClrIdx, _blockPos) is TileEntitySecure)
		{
			return;
		}
		TileEntitySecureDoor tileEntitySecureDoor = new TileEntitySecureDoor(_chunk);
		tileEntitySecureDoor.localChunkPos = World.toBlock(_blockPos);
		_chunk.AddTileEntity(tileEntitySecureDoor);
	}

	public override void OnBlockRemoved(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
	{
		base.OnBlockRemoved(_world, _chunk, _blockPos, _blockValue);
		_chunk.RemoveTileEntityAt<TileEntitySecureDoor>((World)_world, _blockPos);
	}

	public override string GetActivationText(WorldBase _world, BlockValue _blockValue, int _clrIdx, Vector3i _blockPos, EntityAlive _entityFocusing)
	{
		BlockValue blockValue = _world.GetBlock(_blockPos.x, _blockPos.y - 1, _blockPos.z);
		// Each recursive call moves one cell down and tests again, so a stack of door-tagged
		// blocks is followed to the lowest one. _blockValue still holds the focused block's value.
		if (Block.list[blockValue.type].HasTag(BlockTags.Door))
		{
			_blockPos = new Vector3i(_blockPos.x, _blockPos.y - 1, _blockPos.z);
			return this.GetActivationText(_world, _blockValue, _clrIdx, _blockPos, _entityFocusing);
		}
		TileEntitySecureDoor tileEntity = (TileEntitySecureDoor)_world.GetTileEntity(_clrIdx, _blockPos);
		if (tileEntity == null)
		{
			return string.Empty;
		}
		// Window-tagged blocks return null here, not empty text. This only happens once a tile
		// entity has been found.
		if (Block.list[_blockValue.type].HasTag(BlockTags.Window))
		{
			return null;
		}
		if (tileEntity.IsUserAllowed(GamePrefs.GetString(EnumGamePrefs.PlayerId)))
		{
			return Localization.Get("keypadUsePrompt", string.Empty);
		}
		return Localization.Get("doorLockedMessage", string.Empty);
	}

	public override bool IsWaterBlocked(IBlockAccess _world, Vector3i _blockPos, BlockValue _blockValue, BlockFaceFlag _sides)
	{
		// Water is reported as blocked for every block value and every side.
		return true;
	}
}
