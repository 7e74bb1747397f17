using UnityEngine;

namespace Legacy
{
	/// <summary>
	/// An entity's navigator: the path it follows, which it walks point by point through the entity's
	/// move helper each tick.
	/// </summary>
	public class PathNavigate
	{
		private EntityAlive entity;

		private PathEntity path;

		private float speed;

		private bool breakDoors;

		public PathNavigate(EntityAlive _entity)
		{
			this.entity = _entity;
		}

		public void setBreakDoors(bool _bBreakDoors)
		{
			this.breakDoors = _bBreakDoors;
		}

		public bool IsBreakDoors()
		{
			return this.breakDoors;
		}

		/// <summary>Paths are planned over blocks alone, without water, so whether the entity may drown changes none.</summary>
		public void setCanDrown(bool _canDrown)
		{
		}

		/// <summary>Paths are planned over blocks alone, without water, so being in water changes none.</summary>
		public void setInWater(bool _inWater)
		{
		}

		public PathEntity getPath()
		{
			return this.path;
		}

		public void setPath(PathEntity _path, float _speed)
		{
			this.path = _path;
			this.speed = _speed;
		}

		public void clearPathEntity()
		{
			this.path = null;
		}

		/// <summary>True without a path or once it is walked to its end (paths are planned at once).</summary>
		public bool noPathAndNotPlanningOne()
		{
			return this.path == null || this.path.isFinished();
		}

		/// <summary>A path to the entity's block, planned now; null when none leads near it.</summary>
		public PathEntity GetPathToEntity(EntityAlive _target, bool _alert)
		{
			return PathFinderThread.Instance.CalcPath(this.entity, _target.GetPosition());
		}

		/// <summary>Steps to the next point once the entity stands on the current one, and steers to it.</summary>
		public void onUpdateNavigation()
		{
			if (this.noPathAndNotPlanningOne())
			{
				return;
			}
			PathPoint point = this.path.getPathPointFromIndex(this.path.getCurrentPathIndex());
			Vector3 target = point.AdjustedPositionForEntity(this.entity);
			Vector3 offset = target - this.entity.position;
			if (offset.x * offset.x + offset.z * offset.z < 0.09f && Mathf.Abs(offset.y) < 1.1f)
			{
				this.path.incrementPathIndex();
				if (this.path.isFinished())
				{
					return;
				}
				point = this.path.getPathPointFromIndex(this.path.getCurrentPathIndex());
			}
			this.entity.getMoveHelper().setMoveTo(point, this.speed);
		}
	}
}
