using UnityEngine;

namespace RWG2.PathGenerators
{
    /// <summary>
    /// A straight street of a hub between two path nodes, at the given height (above the terrain's
    /// base height); the terrain within its radius takes that height and blends back beyond it.
    /// </summary>
    public class PathStreet : PathAbstract
    {
        private const int kTrimDistance = 3;

        private float height;

        public PathStreet(Vector2 _from, Vector2 _to, HubCell _parent, float _height, BlockValue _pathMaterial, float _radius)
            : base(_from, _to, _parent)
        {
            this.height = _height;
            this.Type = PathType.Street;
            SetupDefaults(kTrimDistance, _pathMaterial, 0, Mathf.RoundToInt(_radius));
        }

        protected override void modifyPathShape()
        {
            for (int i = 0; i < Points.Count; i++)
            {
                PathPoint point = Points[i];
                point.Height = this.height;
                Points[i] = point;
            }
        }

        /// <summary>
        /// Sets terrainHeight to the path's height where the point lies within the radius and, with
        /// calculateTrimming, blends it in the trim band beyond; trimAmount is the blend (1 on the
        /// path). False where the path leaves the point's height alone.
        /// </summary>
        public override bool CalculateTrimming(Vector2 _point, ref float trimAmount, ref float terrainHeight, ref float heightAdditive, bool calculateTrimming)
        {
            if (!IsInBoundingBox(_point))
            {
                return false;
            }
            Vector2 pointOnLine = Vector2.zero;
            float normDist = 0f;
            PathPoint a = Points[0];
            PathPoint b = Points[1];
            float dist = Mathf.Sqrt(getPointDistance(_point, ref pointOnLine, ref normDist, ref a, ref b));
            if (dist > Radius + (calculateTrimming ? trimDist : 0))
            {
                return false;
            }
            trimAmount = dist <= Radius ? 1f : 1f - (dist - Radius) / trimDist;
            terrainHeight = Mathf.Lerp(terrainHeight, Mathf.Lerp(a.Height, b.Height, normDist), trimAmount);
            return true;
        }
    }
}
