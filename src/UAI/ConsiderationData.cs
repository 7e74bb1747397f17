/*
 * Holds the entity and waypoint candidates that a package scores its actions against; both lists
 * start empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UAI
{
	public class ConsiderationData
	{
		public List<Entity> EntityTargets;

		public List<Vector3> WaypointTargets;

		public ConsiderationData()
		{
			this.EntityTargets = new List<Entity>();
			this.WaypointTargets = new List<Vector3>();
		}
	}
}
