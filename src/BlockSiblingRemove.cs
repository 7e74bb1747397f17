/*
 * Removes a matching neighbour when this block is removed, turning the neighbour holding
 * SiblingBlock into air. Without a Sibling_Direction property it searches the four horizontal
 * neighbours. With that property it rotates the configured offset by the block's rotation. It
 * clears that one cell only if it holds the sibling.
 */
using System;
using UnityEngine;

public class BlockSiblingRemove : Block
{
	/// <summary>
	/// Zero selects the neighbour search; Init replaces it only when the property is present.
	/// </summary>
	protected Vector3i siblingDirection = Vector3i.zero;

	public BlockSiblingRemove()
	{
	}

	public override void Init()
	{
		base.Init();
		if (this.Properties.Values.ContainsKey("Sibling_Direction"))
		{
			this.siblingDirection = new Vector3i(Utils.ParseVector3(this.Properties.Values["Sibling_Direction"]));
		}
	}

	public override void OnBlockRemoved(WorldBase _world, Chunk _chunk, Vector3i _blockPos, BlockValue _blockValue)
	{
		base.OnBlockRemoved(_world, _chunk, _blockPos, _blockValue);
		Vector3i vector3i = this.siblingDirection;
		// Neighbours are checked in the order +x, +z, -x, -z, and the first one matching
		// SiblingBlock wins. If none match, nothing is removed.
		if (vector3i.Equals(Vector3i.zero))
		{
			BlockValue block = _world.GetBlock(new Vector3i(_blockPos.x + 1, _blockPos.y, _blockPos.z));
			if (block.Equals(this.SiblingBlock))
			{
				vector3i = new Vector3i(1, 0, 0);
			}
			else
			{
				BlockValue block2 = _world.GetBlock(new Vector3i(_blockPos.x, _blockPos.y, _blockPos.z + 1));
				if (block2.Equals(this.SiblingBlock))
				{
					vector3i = new Vector3i(0, 0, 1);
				}
				else
				{
					BlockValue block3 = _world.GetBlock(new Vector3i(_blockPos.x - 1, _blockPos.y, _blockPos.z));
					if (block3.Equals(this.SiblingBlock))
					{
						vector3i = new Vector3i(-1, 0, 0);
					}
					else
					{
						BlockValue block4 = _world.GetBlock(new Vector3i(_blockPos.x, _blockPos.y, _blockPos.z - 1));
						if (block4.Equals(this.SiblingBlock))
						{
							vector3i = new Vector3i(0, 0, -1);
						}
					}
				}
			}
			if (!vector3i.Equals(Vector3i.zero))
			{
				((World)_world).SetBlock(0, _blockPos + vector3i, BlockValue.Air, false, true);
			}
			return;
		}
		// Rotation 0 turns the offset 180°, 1 turns it 270° and 3 turns it 90° about up; 2 leaves
		// it unchanged. Example: an offset of (1,0,0) at rotation 0 becomes about (-1,0,0).
		Vector3 vector = vector3i.ToVector3();
		switch (_blockValue.rotation)
		{
		case 0:
			vector = Quaternion.AngleAxis(180f, Vector3.up) * vector;
			break;
		case 1:
			vector = Quaternion.AngleAxis(270f, Vector3.up) * vector;
			break;
		case 3:
			vector = Quaternion.AngleAxis(90f, Vector3.up) * vector;
			break;
		}
		vector3i = default(Vector3i);
		// Rounding to integers drops the float error left by the quaternion turn.
		vector3i.RoundToInt(vector);
		// A zero offset, or a cell not holding SiblingBlock, leaves the world unchanged.
		if (!vector3i.Equals(Vector3i.zero) && _world.GetBlock(_blockPos + vector3i).Equals(this.SiblingBlock))
		{
			((World)_world).SetBlock(0, _blockPos + vector3i, BlockValue.Air, false, true);
		}
	}
}
