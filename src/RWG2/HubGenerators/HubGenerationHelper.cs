/*
 * Static helpers for hub paths. GenerateNormals sets each point's Normal to the unit direction
 * toward the next point. CreatePathFromTo appends a PathStreet between two ground positions unless
 * the list already has a path whose first two points match them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RWG2.PathGenerators;
using UnityEngine;

namespace RWG2.HubGenerators
{
    public static class HubGenerationHelper
    {
        public static PathAbstract GenerateNormals(PathAbstract _path)
        {
            for (int i = 0; i < _path.Points.Count; i++)
            {
                var point = _path.Points[i];

                // For example, the points (0,0), (3,4), (6,8) give (0.6, 0.8) for the first two.
                // The last point copies the normal already written for the previous point, so it
                // also gets (0.6, 0.8). A single-point path keeps its normal unchanged.
                if (i < _path.Points.Count - 1)
                {
                    var nextPoint = _path.Points[i + 1];
                    // Consecutive identical points give a zero vector, and Unity's Normalize
                    // leaves a near-zero vector as zero.
                    point.Normal = nextPoint.Point - _path.Points[i].Point;
                    point.Normal.Normalize();
                }
                else if (i > 0)
                {
                    point.Normal = _path.Points[i - 1].Normal;
                }

                _path.Points[i] = point;
            }

            return _path;
        }

        public static void CreatePathFromTo(Vector2 _townshipCenter, Vector3 _from, Vector3 _to, float _pathRadius, BlockValue _pathMaterial, PathType _pathType, ref List<PathAbstract> paths, HubCell hubCell, float _height)
        {
            // Drops the y of both points, keeping the x and z ground coordinates.
            CreatePathFromTo(_townshipCenter, new Vector2(_from.x, _from.z), new Vector2(_to.x, _to.z), _pathRadius, _pathMaterial, _pathType, ref paths, hubCell, _height);
        }

        public static void CreatePathFromTo(Vector2 _townshipCenter, Vector2 _from, Vector2 _to, float _pathRadius, BlockValue _pathMaterial, PathType _pathType, ref List<PathAbstract> paths, HubCell hubCell, float _height)
        {
            // Only the first two points are compared, using exact equality, so the same street
            // given in the opposite direction is not treated as a duplicate.
            List<PathAbstract> existingPaths = paths.Where((a) => { if (a.Points != null && a.Points.Count > 1 && a.Points[0].Point.Equals(_from) && a.Points[1].Point.Equals(_to)) return true; return false; }).ToList();
            if (existingPaths.Count > 0) return;

            PathStreet street = new PathStreet(_from, _to, hubCell,  _height, _pathMaterial, _pathRadius);
            street.Type = _pathType;
            paths.Add(street);
        }
    }
}
