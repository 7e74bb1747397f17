/*
 * Grows a tunnel of twelve points, five blocks apart across, from its start point. The constructor
 * seeds its own random source from the start point's text hash plus the depth, then SetupDefaults
 * calls growPath, generatePointWidths and generateBranches in that order. A branch is a new
 * PathCave, which runs the same steps.
 */
using UnityEngine;

namespace RWG2.PathGenerators
{
    /// <summary>
    /// A winding cave tunnel: each point steps on from the last in a slowly turning direction,
    /// between y 8 and the terrain's base height. Tunnels less than two levels deep may branch.
    /// </summary>
    public class PathCave : CaveAbstract
    {
        private const int kStep = 5;

        private System.Random rand;

        public PathCave(Vector3 _startPoint, HubCell _parent, int _depth) : base(_startPoint, _parent)
        {
            this.rand = new System.Random(_startPoint.ToString().GetHashCode() + _depth);
            // Set before SetupDefaults, because growPath and generateBranches read them.
            subdivisions = 12;
            depth = _depth;
            SetupDefaults(BlockValue.Air, 2, 3);
        }

        protected override void growPath()
        {
            float angle = (float)(this.rand.NextDouble() * 2.0 * Mathf.PI);
            Vector3 point = startPoint;
            for (int i = 1; i < subdivisions; i++)
            {
                // The heading turns by less than half a radian each step.
                angle += (float)(this.rand.NextDouble() - 0.5);
                // Next's upper bound is exclusive, so y moves -2 to +2 with jiggle 2.
                point = new Vector3(point.x + Mathf.Cos(angle) * kStep, Mathf.Clamp(point.y + this.rand.Next(-jiggleMaxOffsetDistance, jiggleMaxOffsetDistance + 1), 8f, TerrainFromBiomeCellData.BaseHeight - 12), point.z + Mathf.Sin(angle) * kStep);
                Points.Add(new PathPoint3D { Parent = this, Point = point, RadiusSqr = RadiusSqr });
            }
        }

        protected override void generatePointWidths()
        {
            for (int i = 0; i < Points.Count; i++)
            {
                PathPoint3D point = Points[i];
                // With radius 3, 9 becomes 6.75 to 11.25.
                point.RadiusSqr = RadiusSqr * (float)(0.75 + this.rand.NextDouble() * 0.5);
                Points[i] = point;
            }
        }

        protected override void generateBranches()
        {
            // Only depths 0 and 1 branch, each 30% of the time, so nesting stops at depth 2.
            if (depth < 2 && this.rand.NextDouble() < 0.3)
            {
                children.Add(new PathCave(Points[this.rand.Next(Points.Count)].Point, parent, depth + 1));
            }
        }
    }
}
