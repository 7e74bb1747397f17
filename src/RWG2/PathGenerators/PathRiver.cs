using UnityEngine;

namespace RWG2.PathGenerators
{
    /// <summary>
    /// A river across a cell: a jiggled, smoothed line whose points follow the terrain's height.
    /// Its bed lies kDepth below the water surface; the decorator fills it with the path material.
    /// </summary>
    public class PathRiver : PathStreet
    {
        private const float kDepth = 3f;

        public PathRiver(Vector2 _from, Vector2 _to, HubCell _parent, BlockValue _water)
            : base(_from, _to, _parent, 0f, _water, 3f)
        {
            this.Type = PathType.River;
        }

        protected override void modifyPathShape()
        {
            subdividePath(8);
            jigglePath(12f);
            smoothenPath(smoothPointsOnCurve);
            generatePointHeights();
        }

        public override bool CalculateTrimming(Vector2 _point, ref float trimAmount, ref float terrainHeight, ref float heightAdditive, bool calculateTrimming)
        {
            if (!base.CalculateTrimming(_point, ref trimAmount, ref terrainHeight, ref heightAdditive, calculateTrimming))
            {
                return false;
            }
            heightAdditive = Mathf.Min(heightAdditive, -kDepth * trimAmount);
            return true;
        }
    }
}
