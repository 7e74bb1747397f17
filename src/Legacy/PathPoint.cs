using UnityEngine;

namespace Legacy
{
	/// <summary>
	/// A block cell of a path: where the entity's feet go. blockShiftModifier is the rise from the
	/// cell before it; a climb point is one the entity climbs to.
	/// </summary>
	public class PathPoint
	{
		public int xCoord;

		public int yCoord;

		public int zCoord;

		public Vector3 blockShiftModifier;

		public bool isClimb;

		/// <summary>When set, the entity turns to yaw instead of facing the point.</summary>
		public bool shouldYaw;

		public float yaw;

		public PathPoint(int _x, int _y, int _z)
		{
			this.xCoord = _x;
			this.yCoord = _y;
			this.zCoord = _z;
		}

		/// <summary>The middle of the cell's floor.</summary>
		public Vector3 AdjustedPositionForEntity(EntityAlive _entity)
		{
			return new Vector3(this.xCoord + 0.5f, this.yCoord, this.zCoord + 0.5f);
		}

		public float GetDistanceSq(int _x, int _y, int _z)
		{
			float dx = _x - this.xCoord;
			float dy = _y - this.yCoord;
			float dz = _z - this.zCoord;
			return dx * dx + dy * dy + dz * dz;
		}
	}
}
