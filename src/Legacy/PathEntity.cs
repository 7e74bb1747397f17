/*
 * Holds a planned path as its points and a cursor: incrementPathIndex moves the cursor on, and the
 * path is finished once the cursor reaches the point count.
 */
using System.Collections.Generic;

namespace Legacy
{
	/// <summary>The points of a planned path and how far along it the entity is.</summary>
	public class PathEntity
	{
		private List<PathPoint> points;

		private int currentPathIndex;

		public PathEntity(List<PathPoint> _points)
		{
			this.points = _points;
		}

		public bool isFinished()
		{
			return this.currentPathIndex >= this.points.Count;
		}

		public PathPoint getFinalPathPoint()
		{
			// An empty path has no final point, so null is returned.
			return this.points.Count > 0 ? this.points[this.points.Count - 1] : null;
		}

		public int getCurrentPathIndex()
		{
			return this.currentPathIndex;
		}

		public void incrementPathIndex()
		{
			this.currentPathIndex++;
		}

		public int getCurrentPathLength()
		{
			return this.points.Count;
		}

		public PathPoint getPathPointFromIndex(int _index)
		{
			return this.points[_index];
		}
	}
}
