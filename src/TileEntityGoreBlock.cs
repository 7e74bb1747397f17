/*
 * A loot container tile entity records the game tick at which it was created and saves and loads
 * that tick with its base data; once more than 60000 ticks have passed, an update starts a
 * coroutine that turns its block into air at end of frame.
 */
using System.Collections;
using System.IO;
using UnityEngine;


public class TileEntityGoreBlock : TileEntityLootContainer
{
	ulong placedAt;

	public TileEntityGoreBlock(Chunk _chunk) : base(_chunk)
	{
		placedAt = GameTimer.Instance.ticks;
	}
	public override TileEntityType GetTileEntityType()
	{
		return TileEntityType.GoreBlock;
	}

	public override void UpdateTick(World world)
	{
		base.UpdateTick(world);

		if (GameTimer.Instance.ticks - placedAt > 60000)
		{
			ThreadManager.StartCoroutine(removeBlockCoroutine(world));
		}
	}

	private IEnumerator removeBlockCoroutine(World _world)
	{
		yield return new WaitForEndOfFrame();
		_world.SetBlockRPC(ToWorldPos(), BlockValue.Air);
	}

	public override void read(BinaryReader _br, StreamModeRead _eStreamMode)
	{
		base.read(_br, _eStreamMode);
		// The reading order must match write: base data first, then this 8-byte tick.
		placedAt = _br.ReadUInt64();
	}

	public override void write(BinaryWriter stream, StreamModeWrite _eStreamMode)
	{
		base.write(stream, _eStreamMode);
		stream.Write(placedAt);
	}


}
