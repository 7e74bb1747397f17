using System.Collections.Generic;
using UnityEngine;

namespace Legacy
{
	/// <summary>
	/// Plans the paths entities walk over the world's blocks: an A* search over the cells an entity
	/// can stand in (two free cells above a floor that carries it), stepping up one block or down up
	/// to three; closed doors count as free for a navigator that breaks doors. When the target cannot
	/// be reached the path leads to the reached cell nearest to it. A target of Vector3.zero means no
	/// position was found, and the entity gets no path. A task of the entity may veto the path.
	/// </summary>
	public class PathFinderThread
	{
		public static PathFinderThread Instance = new PathFinderThread();

		private const int kMaxNodes = 4000;

		private static readonly int[] dx = { 1, -1, 0, 0, 1, 1, -1, -1 };

		private static readonly int[] dz = { 0, 0, 1, -1, 1, -1, 1, -1 };

		public void FindPath(EntityAlive _entity, Vector3 _target, float _speed, object _owner)
		{
			PathEntity path = _target == Vector3.zero ? null : this.CalcPath(_entity, _target);
			if (path != null && _entity.IsPathUsageBlocked(path))
			{
				path = null;
			}
			_entity.getNavigator().setPath(path, _speed);
		}

		public PathEntity CalcPath(EntityAlive _entity, Vector3 _target)
		{
			World world = _entity.world;
			bool doors = _entity.getNavigator().IsBreakDoors();
			Vector3i start = World.worldToBlockPos(_entity.position);
			Vector3i goal = World.worldToBlockPos(_target);
			Dictionary<Vector3i, Vector3i> cameFrom = new Dictionary<Vector3i, Vector3i>();
			Dictionary<Vector3i, float> cost = new Dictionary<Vector3i, float>();
			SortedSet<KeyValuePair<float, int>> open = new SortedSet<KeyValuePair<float, int>>(Comparer<KeyValuePair<float, int>>.Create((_a, _b) => _a.Key != _b.Key ? _a.Key.CompareTo(_b.Key) : _a.Value.CompareTo(_b.Value)));
			List<Vector3i> cells = new List<Vector3i>();
			cost[start] = 0f;
			cells.Add(start);
			open.Add(new KeyValuePair<float, int>(distance(start, goal), 0));
			Vector3i best = start;
			float bestDist = distance(start, goal);
			while (open.Count > 0 && cost.Count < kMaxNodes)
			{
				Vector3i cell = cells[open.Min.Value];
				open.Remove(open.Min);
				float d = distance(cell, goal);
				if (d < bestDist)
				{
					best = cell;
					bestDist = d;
				}
				if (d < 1.5f)
				{
					break;
				}
				for (int i = 0; i < dx.Length; i++)
				{
					Vector3i next;
					if (!this.step(world, cell, dx[i], dz[i], doors, out next) || (i >= 4 && !(this.step(world, cell, dx[i], 0, doors, out _) && this.step(world, cell, 0, dz[i], doors, out _))))
					{
						continue;
					}
					float c = cost[cell] + (i >= 4 ? 1.414f : 1f) + (next.y != cell.y ? 0.5f : 0f);
					float old;
					if (!cost.TryGetValue(next, out old) || c < old)
					{
						cost[next] = c;
						cameFrom[next] = cell;
						cells.Add(next);
						open.Add(new KeyValuePair<float, int>(c + distance(next, goal), cells.Count - 1));
					}
				}
			}
			if (best == start)
			{
				return null;
			}
			List<PathPoint> points = new List<PathPoint>();
			for (Vector3i cell = best; cell != start; cell = cameFrom[cell])
			{
				PathPoint point = new PathPoint(cell.x, cell.y, cell.z);
				point.blockShiftModifier = new Vector3(0f, cell.y - cameFrom[cell].y, 0f);
				points.Insert(0, point);
			}
			return new PathEntity(points);
		}

		private static float distance(Vector3i _a, Vector3i _b)
		{
			return Mathf.Sqrt((_a.x - _b.x) * (_a.x - _b.x) + (_a.y - _b.y) * (_a.y - _b.y) + (_a.z - _b.z) * (_a.z - _b.z));
		}

		/// <summary>The cell an entity in _from reaches by going _dx, _dz: level, one up, or up to three down.</summary>
		private bool step(World _world, Vector3i _from, int _dx, int _dz, bool _doors, out Vector3i _to)
		{
			for (int dy = 1; dy >= -3; dy--)
			{
				_to = new Vector3i(_from.x + _dx, _from.y + dy, _from.z + _dz);
				if (dy == 1 && !free(_world, new Vector3i(_from.x, _from.y + 2, _from.z), _doors))
				{
					continue;
				}
				if (free(_world, _to, _doors) && free(_world, new Vector3i(_to.x, _to.y + 1, _to.z), _doors) && !free(_world, new Vector3i(_to.x, _to.y - 1, _to.z), false))
				{
					return true;
				}
				if (dy <= 0 && !free(_world, _to, _doors))
				{
					break;
				}
			}
			_to = _from;
			return false;
		}

		private static bool free(World _world, Vector3i _pos, bool _doors)
		{
			if (_world.GetChunkFromWorldPos(_pos) == null)
			{
				return false;
			}
			BlockValue bv = _world.GetBlock(_pos);
			Block block = Block.list[bv.type];
			return !block.IsMovementBlocked(_world, _pos, bv, BlockFace.None) || (_doors && block is BlockDoor);
		}
	}
}
