using System.Collections.Generic;
using UnityEngine;

namespace RWG2.PathGenerators
{
    /// <summary>
    /// A cave of a cell: from its start point it grows its points, gives each a radius and may
    /// branch into child caves. The terrain is carved to air within each point's radius.
    /// </summary>
    public abstract class CaveAbstract
    {
        public List<PathPoint3D> Points = new List<PathPoint3D>();
        public List<CaveAbstract> children = new List<CaveAbstract>();
        public HubCell parent;

        /// <summary>The columns the cave's points reach, with their radii.</summary>
        public Rect BoundingBox;

        protected Vector3 startPoint;
        protected int subdivisions;
        protected int depth;
        protected int jiggleMaxOffsetDistance;
        public BlockValue pathMaterial;

        private float radius;

        public CaveAbstract(Vector3 _startPoint, HubCell _parent)
        {
            this.startPoint = _startPoint;
            this.parent = _parent;
        }

        public float RadiusSqr
        {
            get { return this.radius * this.radius; }
        }

        public void SetupDefaults(BlockValue _pathMaterial, int _jiggleOffsetDistance, int _radius)
        {
            this.pathMaterial = _pathMaterial;
            this.jiggleMaxOffsetDistance = _jiggleOffsetDistance;
            this.radius = _radius;
            Points.Clear();
            Points.Add(new PathPoint3D { Parent = this, Point = this.startPoint, RadiusSqr = RadiusSqr });
            growPath();
            generatePointWidths();
            generateBranches();
            float minX = float.MaxValue, minZ = float.MaxValue, maxX = float.MinValue, maxZ = float.MinValue;
            foreach (PathPoint3D point in Points)
            {
                float r = Mathf.Sqrt(point.RadiusSqr);
                minX = Mathf.Min(minX, point.Point.x - r);
                minZ = Mathf.Min(minZ, point.Point.z - r);
                maxX = Mathf.Max(maxX, point.Point.x + r);
                maxZ = Mathf.Max(maxZ, point.Point.z + r);
            }
            this.BoundingBox = new Rect(minX, minZ, maxX - minX, maxZ - minZ);
        }

        /// <summary>The highest y any of its points reaches.</summary>
        public float Top
        {
            get
            {
                float top = 0f;
                foreach (PathPoint3D point in Points)
                {
                    top = Mathf.Max(top, point.Point.y + Mathf.Sqrt(point.RadiusSqr));
                }
                return top;
            }
        }

        protected abstract void growPath();

        protected abstract void generatePointWidths();

        protected abstract void generateBranches();
    }
}
