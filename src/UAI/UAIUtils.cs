/*
 * Helpers for AI scoring. They compute squared distances without a square root, cast to
 * EntityAlive so that a failure yields null instead of throwing, and provide comparers that order
 * waypoints or entities by squared distance from a given entity, nearest first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UAI
{
	public static class UAIUtils
	{
		public static float DistanceSqr(Vector3 pointA, Vector3 pointB)
		{
			Vector3 vector = pointA - pointB;
			return vector.x * vector.x + vector.y * vector.y + vector.z * vector.z;
		}

		public static float DistanceSqr(Vector2 pointA, Vector2 pointB)
		{
			Vector2 vector = pointA - pointB;
			return vector.x * vector.x + vector.y * vector.y;
		}

		public static EntityAlive ConvertToEntityAlive(object obj)
		{
			EntityAlive result = null;
			try
			{
				// Any failed cast, such as a boxed Vector3 target, leaves the result null; a null
				// obj also gives null.
				result = (EntityAlive)obj;
			}
			catch
			{
			}
			return result;
		}

		public class NearestWaypointSorter : IComparer<Vector3>
		{
			private Entity self;

			public NearestWaypointSorter(Entity _self)
			{
				this.self = _self;
			}

			public int Compare(Vector3 _obj1, Vector3 _obj2)
			{
				// Returns -1, 0 or 1 as the first distance is smaller than, equal to or larger
				// than the second; for example, 4 against 9 gives -1.
				float distanceSq = this.self.GetDistanceSq(_obj1);
				float distanceSq2 = this.self.GetDistanceSq(_obj2);
				if (distanceSq < distanceSq2)
				{
					return -1;
				}
				if (distanceSq <= distanceSq2)
				{
					return 0;
				}
				return 1;
			}
		}

		public class NearestEntitySorter : IComparer<Entity>
		{
			private Entity self;

			public NearestEntitySorter(Entity _self)
			{
				this.self = _self;
			}

			public int Compare(Entity _obj1, Entity _obj2)
			{
				float distanceSq = this.self.GetDistanceSq(_obj1);
				float distanceSq2 = this.self.GetDistanceSq(_obj2);
				if (distanceSq < distanceSq2)
				{
					return -1;
				}
				if (distanceSq <= distanceSq2)
				{
					return 0;
				}
				return 1;
			}
		}
	}
}
