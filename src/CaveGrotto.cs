/*
 * Builds a cave grotto as a short chain of 3D points. growPath steps outward from the first point
 * by seeded random whole-unit offsets, and generatePointWidths gives each point a random squared
 * radius. generateBranches tracks a highest sampled point across calls and may spawn a PathCave
 * there. Each method seeds its own System.Random from positions, so the same input gives the same
 * shape.
 */
using System;
using System.Collections.Generic;
using RWG2.PathGenerators;
using UnityEngine;

public class CaveGrotto : CaveAbstract
{
    private System.Random rand;
    /// <summary>
    /// Starts at the origin, so a sampled point replaces it only once its y is above 0.
    /// </summary>
    private Vector3 highestPoint = Vector3.zero;

    public CaveGrotto(Vector3 _startPoint, HubCell _parent, int _depth) : base(_startPoint, _parent)
    {
        rand = new System.Random(startPoint.ToString().GetHashCode());
        subdivisions = 4;
        depth = _depth;
        SetupDefaults(BlockValue.Air, 6, 6);
    }

    protected override void generateBranches()
    {
        // The generator is reseeded from the start point on every call, so each call repeats the
        // same index choice and the same 2% branch roll.
        rand = new System.Random(startPoint.ToString().GetHashCode());
        int index = rand.Next(0, Points.Count - 1);

        if (highestPoint.y < Points[index].Point.y)
        {
            highestPoint = Points[index].Point;
        }

        if (rand.NextDouble() < 0.02)
        {
            children.Add(new PathCave(highestPoint, parent, depth + 1));
        }
    }

    protected override void generatePointWidths()
    {
        System.Random rand = new System.Random(Points[0].Point.ToString().GetHashCode());
        for (int i = 0; i < Points.Count; i++)
        {
            PathPoint3D newPoint = Points[i];
            // The factor lies in [0.5, 2.5) times RadiusSqr; for example, a draw of 0.5 gives (0.5
            // + 0.25) * 2 = 1.5 times RadiusSqr.
            float dist = ((float)rand.NextDouble() + 0.25f) * 2.0f * RadiusSqr;
            newPoint.RadiusSqr = dist;
            Points[i] = newPoint;
        }
    }

    protected override void growPath()
    {
        List<PathPoint3D> subdividedPoints = new List<PathPoint3D>();
        int sum = 255;

        subdividedPoints.Add(Points[0]);

        System.Random rand = new System.Random(Points[0].Point.ToString().GetHashCode() + pathMaterial.type.GetHashCode());

        // Keeps Points[0] and adds subdivisions - 1 points, each stepping from the previous one,
        // so the constructor's 4 yields 4 points; the earlier later points are discarded.
        for (int i = 1; i < subdivisions; ++i)
        {
            //Calculate random offset distance
            float randX = (float)(rand.NextDouble() * 2.0) - 1.0f;
            float randY = (float)(rand.NextDouble() * 2.0) - 1.0f;
            float randZ = (float)(rand.NextDouble() * 2.0) - 1.0f;
            randX *= jiggleMaxOffsetDistance;
            randY *= jiggleMaxOffsetDistance;
            randZ *= jiggleMaxOffsetDistance;

            //Offset points
            Vector3 oldPoint = subdividedPoints[i - 1].Point;
            Vector3 newPoint = new Vector3((int)oldPoint.x + (int)randX,
                                            (int)oldPoint.y + (int)randY,
                                            (int)oldPoint.z + (int)randZ);
            //Force overlap control
            if (Mathf.Abs(newPoint.y - startPoint.y) > jiggleMaxOffsetDistance * 2)
            {
                newPoint.y = oldPoint.y - randY;
            }
            if (Mathf.Abs(newPoint.x - startPoint.x) > jiggleMaxOffsetDistance * 2)
            {
                newPoint.x = oldPoint.x - randX;
            }
            if (Mathf.Abs(newPoint.z - startPoint.z) > jiggleMaxOffsetDistance * 2)
            {
                newPoint.z = oldPoint.z - randZ;
            }
            //Check lowest point
            if (oldPoint.y < sum)
            {
                sum = (int)oldPoint.y;
            }

            PathPoint3D pp = new PathPoint3D();
            pp.Parent = this;
            pp.Point = newPoint;
            subdividedPoints.Add(pp);
        }

        Points.Clear();
        Points.AddRange(subdividedPoints);
    }
}
