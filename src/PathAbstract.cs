/*
 * Models a 2D path as a list of PathPoint structs running from a start to an end point, with
 * padded rectangles used for spatial queries. SetupDefaults stores the shape parameters and calls
 * Init. Init seeds the two endpoints, calls the virtual modifyPathShape, and then derives normals
 * and bounding boxes. Write and Read handle the same fields in the same order, and Read rebuilds
 * the boxes instead of storing them. Point and rectangle tests check the whole-path box first and
 * then the per-segment boxes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace RWG2.PathGenerators;

public class PathAbstract
{
    public int Version = 1;

    public float Radius;
    public float RadiusSqr
    {
        get
        {
            return Radius * Radius;
        }
    }

    /// <summary>
    /// Segment i runs from Points[i] to Points[i + 1], matching SubBoundingBoxes[i].
    /// </summary>
    public List<PathPoint> Points;
    public PathType Type;

    public Rect BoundingBox;
    /// <summary>
    /// One rectangle per segment, padded by Radius + trimDist like BoundingBox; it is rebuilt
    /// whenever Init or Read replaces the points.
    /// </summary>
    public Rect[] SubBoundingBoxes;

    protected int trimDist;
    protected BlockValue pathMaterial;
    public BlockValue PathMaterial
    {
        get { return pathMaterial; }
        set { pathMaterial = value; }
    }

    protected int jiggleMaxOffsetDistance;
    protected float trimDistSqr
    {
        get
        {
            return trimDist * trimDist;
        }
    }

    protected int subdivisions = 20;
    protected int smoothPointsOnCurve = 10;

    public HubCell parent;

    protected Vector2 startPoint;
    protected Vector2 endPoint;

    public PathAbstract(Vector2 _pointA, Vector2 _pointB, HubCell _parent)
    {
        startPoint = _pointA;
        endPoint = _pointB;
        parent = _parent;
    }

    public PathAbstract()
    {
    }

    /// <summary>
    /// The field order must match Read: radius, material, point count, points, path type as int,
    /// then trim distance. Bounding boxes are not written.
    /// </summary>
    public virtual void Write(System.IO.BinaryWriter _bw)
    {
        _bw.Write(Radius);

        // The material is written as its block name, and Read resolves it back by name.
        _bw.Write(Block.list[pathMaterial.type].GetBlockName());

        _bw.Write(Points.Count);

        for (int i = 0; i < Points.Count; i++)
        {
            Points[i].Write(_bw);
        }

        _bw.Write((int)Type);

        _bw.Write(trimDist);
    }

    public virtual void Read(System.IO.BinaryReader _br)
    {
        Radius = _br.ReadSingle();

        pathMaterial = Block.GetBlockValue(_br.ReadString());

        int count = _br.ReadInt32();
        Points = new List<PathPoint>();
        for (int i = 0; i < count; i++)
        {
            PathPoint point = new PathPoint();
            // PathPoint.Read does not restore Parent, so it is set before reading.
            point.Parent = this;
            point.Read(_br);
            Points.Add(point);
        }

        Type = (PathType)_br.ReadInt32();

        trimDist = _br.ReadInt32();

        // The boxes come from the loaded points; normals are read from the stream, and Init is not
        // run.
        generateBoundingBox();
        generateSubBoundingBoxes();
    }

    /// <summary>
    /// Radius and trimDist must be set before Init because the box builders read them. Calling this
    /// again discards the points and rebuilds from startPoint and endPoint, which are zero vectors
    /// after the parameterless constructor.
    /// </summary>
    public void SetupDefaults(int _trimDistance, BlockValue _pathMaterial,
                                    int _jiggleOffsetDistance, int _radius)
    {
        trimDist = _trimDistance;
        pathMaterial = _pathMaterial;
        jiggleMaxOffsetDistance = _jiggleOffsetDistance;
        this.Radius = _radius;
        Init();
    }

    /// <summary>
    /// The shape is built first, and normals are then derived from the final points, overwriting
    /// any set while shaping. The boxes come last because they are sized from those points.
    /// </summary>
    public virtual void Init()
    {
        Points = new List<PathPoint>();

        PathPoint a = new PathPoint();
        a.Parent = this;
        a.Point = startPoint;
        PathPoint b = new PathPoint();
        b.Parent = this;
        b.Point = endPoint;

        Points.Add(a);
        Points.Add(b);
        modifyPathShape();
        generateNormals();

        generateBoundingBox();
        generateSubBoundingBoxes();
    }

    /// <summary>
    /// Returns true only when the point is inside the overall box and at least one segment box.
    /// </summary>
    public bool IsInBoundingBox(Vector2 point)
    {
        bool ret = false;

        if (BoundingBox.Contains(point))
        {
            for (int i = 0; i < SubBoundingBoxes.Length; i++)
            {
                if (SubBoundingBoxes[i].Contains(point))
                {
                    ret = true;
                    break;
                }
            }
        }

        return ret;
    }

    public bool Overlaps(Rect _bounds)
    {
        bool ret = false;

        // A rectangle counts as overlapping if either Rect.Overlaps or the corner-and-centre test
        // succeeds, first for the whole box and then for each segment box.
        if (BoundingBox.Overlaps(_bounds) || checkInternalOverlap(BoundingBox, _bounds))
        {
            for (int i = 0; i < SubBoundingBoxes.Length; i++)
            {
                if (SubBoundingBoxes[i].Overlaps(_bounds) || checkInternalOverlap(SubBoundingBoxes[i], _bounds))
                {
                    ret = true;
                    break;
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Tests the four corners and centre of b against a, then those of a against b; any single
    /// containment returns true.
    /// </summary>
    private bool checkInternalOverlap(Rect a, Rect b)
    {
        bool ret = (a.Contains(b.min) || a.Contains(b.max) || a.Contains(new Vector2(b.xMin, b.yMax)) || a.Contains(new Vector2(b.xMax, b.yMin)) || a.Contains(b.center));
        ret = ret ? ret : (b.Contains(a.min) || b.Contains(a.max) || b.Contains(new Vector2(a.xMin, a.yMax)) || b.Contains(new Vector2(a.xMax, a.yMin)) || b.Contains(a.center));
        return ret;
    }

    protected virtual void modifyPathShape() { }

    public bool IsPointInPolygon(Vector2 _point)
    {
        return false;
    }

    public virtual bool CalculateTrimming(Vector2 _point, ref float trimAmount, ref float terrainHeight, ref float heightAdditive, bool calculateTrimming)
    {
        return false;
    }

    /// <summary>
    /// Returns the squared distance to the first segment that qualifies, or the 1e8 sentinel when
    /// no segment box holds the point. Through the ref arguments it also reports that segment's
    /// endpoints, its nearest point and the relative position along it.
    /// </summary>
    protected virtual float getPointDistance(Vector2 _point, ref Vector2 lastPointOnLine, ref float lastPOLNormDist, ref PathPoint pointA, ref PathPoint pointB)
    {
        float dist = 1e8f;
        Vector2 tmpPointOnLine = Vector2.zero;
        for (int i = 0; i < Points.Count - 1; i++)
        {
            if (!SubBoundingBoxes[i].Contains(_point))
            {
                continue;
            }


            PathPoint A = Points[i];

            if (i + 1 == Points.Count)
                break;

            PathPoint B = Points[i + 1];

            float tempDist = GetPointToLineDistance(_point, A.Point, B.Point, A.Normal, out tmpPointOnLine);

            // With no earlier hit, or with a projection outside the segment, it falls back to
            // endpoint A when the distance exceeds the radius, and then to B if that still exceeds
            // it.
            if (lastPointOnLine.Equals(Vector2.zero) || tempDist == 1e8f)
            {
                if (tempDist > RadiusSqr)
                {
                    tempDist = DistSqr(A.Point, _point);
                    tmpPointOnLine = A.Point;
                }

                if (tempDist > RadiusSqr)
                {
                    tempDist = DistSqr(B.Point, _point);
                    tmpPointOnLine = B.Point;
                }
            }

            if (tempDist < dist)
            {
                pointA = A;
                pointB = B;
                lastPointOnLine = tmpPointOnLine;
                // This is a ratio of squared lengths, clamped to 0..1. For A (0,0), B (10,0) and
                // nearest point (4,0) it is 16 / 100 = 0.16, so a midpoint gives 0.25.
                lastPOLNormDist = Mathf.Clamp(DistSqr(lastPointOnLine, A.Point) / DistSqr(B.Point, A.Point), 0.0f, 1.0f);
                dist = tempDist;
                // Stops at the first segment within the radius, so a closer later segment is never
                // examined.
                if (dist <= RadiusSqr)
                    break;
            }
        }

        return dist;
    }

    protected float DistSqr(Vector2 pointA, Vector2 pointB)
    {
        float ret = 0.0f;

        Vector2 v = pointA - pointB;

        ret = v.x * v.x + v.y * v.y;

        return ret;
    }

    /// <summary>
    /// Reads only Points[0] and Points[1] and returns subdivisionCount + 1 evenly spaced points;
    /// for example, (0,0) to (10,0) with 5 gives x = 0, 2, 4, 6, 8, 10. A count of 1 or less leaves
    /// just the two endpoints.
    /// </summary>
    protected virtual void subdividePath(int subdivisionCount)
    {

        PathPoint first = Points[0];
        Vector2 pointA = first.Point;
        Vector2 pointB = Points[1].Point;
        Vector2 diff = pointB - pointA;
        Vector2 subdivisionDist = new Vector2(diff.x / subdivisionCount, diff.y / subdivisionCount); //distance between each sub-point;

        //Calculate new subdivided points
        List<PathPoint> newPoints = new List<PathPoint>();
        PathPoint a = new PathPoint();
        a.Parent = this;
        a.Point = pointA;
        newPoints.Add(a);


        for (int i = 1; i < subdivisionCount; ++i)
        {
            Vector2 newPos = pointA + ((float)i * subdivisionDist);
            PathPoint newPoint = new PathPoint();
            newPoint.Parent = this;
            newPoint.Point = newPos;
            newPoints.Add(newPoint);
            a = newPoint;
        }

        PathPoint b = new PathPoint();
        b.Parent = this;
        b.Point = pointB;
        newPoints.Add(b);

        Points = newPoints;
    }

    /// <summary>
    /// Keeps both endpoints and replaces each interior point with the midpoint of it and its
    /// predecessor, pushed sideways; the point count stays the same.
    /// </summary>
    protected virtual void jigglePath(float offsetDist)
    {
        List<PathPoint> newPoints = new List<PathPoint>();
        for (int i = 0; i < Points.Count; i++)
        {
            if (i == 0 || i == Points.Count - 1)
            {
                PathPoint pp = Points[i];
                if (i == Points.Count - 1)
                {
                    PathPoint tmpPt = newPoints[newPoints.Count - 1];
                    // The last point's normal points from it back toward the point before it.
                    pp.Normal = (tmpPt.Point - Points[i].Point).normalized;
                }
                newPoints.Add(pp);
                continue;
            }

            //this is a sub-point in the line segment. Jiggle this separately to create new points
            PathPoint prevPoint = Points[i - 1];
            // Points[i - 1] is already the moved point because Points[i] is overwritten at the end
            // of each pass, so displacements build along the path.
            Vector2 newPoint = ((prevPoint.Point + Points[i].Point) / 2.0f);//Create new point between i - 1 and i points


            // Seeded from the midpoint's text form, so the chosen side depends only on position.
            System.Random localRand = new System.Random(newPoint.ToString().GetHashCode());

            //this is a sub-point in the line segment. Jiggle this separately to create new points
            float iDist = Vector2.Distance(newPoint, Points[i - 1].Point);
            float iPlusDist = Vector2.Distance(newPoint, Points[i].Point);

            PathPoint tmpPlus = Points[0];
            // Half the straight distance between the first and last points.
            float distMaxx = Vector2.Distance(tmpPlus.Point, ((Points[0].Point + (Points[Points.Count - 1].Point)) / 2.0f));
            // The midpoint is equally far from both neighbours, so the scale is 1 - halfSegment /
            // distMaxx. With endpoints 100 apart, distMaxx is 50; a 20-long segment gives 1 -
            // 10/50 = 0.8, so offsetDist 5 becomes 4.
            float tempOffsetDist = offsetDist;

            //Modify max offset distance based on distance from middle point
            if (iDist < iPlusDist)
            {
                tempOffsetDist *= 1.0f - (iDist / distMaxx);
            }
            else
            {
                tempOffsetDist *= 1.0f - (iPlusDist / distMaxx);
            }

            // Both candidates are built, and the seeded Next(0, 2) below picks the right-hand one
            // on 1 and the left-hand one on 0.
            Vector2 offsetA = newPoint + RandomWorldGenerator.XUtils.GetLineNormalRight(Points[i - 1].Point, Points[i].Point) * tempOffsetDist; //GetLineNormalRight
            Vector2 offsetB = newPoint + RandomWorldGenerator.XUtils.GetLineNormalLeft(Points[i - 1].Point, Points[i].Point) * tempOffsetDist; //GetLineNormalLeft

            //Pseudo-randomly offset new points
            if (localRand.Next(0, 2) > 0)
            {
                newPoint = offsetA;
            }
            else
            {
                newPoint = offsetB;
            }

            PathPoint tempPathPoint = new PathPoint();
            tempPathPoint.Parent = this;
            tempPathPoint.Point = newPoint;

            // Sets the previous point's normal to point from the new point back toward it; index 0
            // is skipped because newPoints then has one entry.
            if (newPoints.Count > 1)
            {
                PathPoint tmpPt = newPoints[i - 1];
                tmpPt.Normal = (tmpPt.Point - tempPathPoint.Point).normalized;
                newPoints[i - 1] = tmpPt;
            }
            //add new point to list
            newPoints.Add(tempPathPoint);

            //modify point by offset amount
            Points[i] = tempPathPoint;
        }

        Points.Clear();
        Points.AddRange(newPoints);
    }

    /// <summary>
    /// Sends positions through the Bezier helper, then puts the original first and last positions
    /// in place of the curve's ends. The new points carry default Normal, Height and RadiusSqr.
    /// </summary>
    protected virtual void smoothenPath(int pointsOnCurve)
    {
        List<Vector2> outPoints = new List<Vector2>();
        List<PathPoint> smoothenedPoints = new List<PathPoint>();
        Vector2[] inputPoints = Points.Select(p => p.Point).ToArray();
        RandomWorldGenerator.Instance.Bezier.BezierVector2D(inputPoints, pointsOnCurve, out outPoints);

        PathPoint a = new PathPoint();
        a.Parent = this;
        a.Point = inputPoints[0];
        smoothenedPoints.Add(a);

        for (int i = 1; i < outPoints.Count - 1; ++i)
        {
            PathPoint pt = new PathPoint();
            pt.Parent = this;
            pt.Point = outPoints[i];
            smoothenedPoints.Add(pt);
        }

        PathPoint b = new PathPoint();
        b.Parent = this;
        b.Point = inputPoints[inputPoints.Length - 1];
        smoothenedPoints.Add(b);
        Points = smoothenedPoints;
    }

    protected virtual void generatePointHeights()
    {
        BiomeGeneratorFromBiomeCellData biomeProvider = RandomWorldGenerator.Instance.biomeProvider;

        for (int i = 0; i < Points.Count; i++)
        {
            PathPoint point = Points[i];
            // Negative terrain heights are clamped to 0.
            point.Height = biomeProvider.GetFullHeightAt(point.Point.x, point.Point.y);
            if (point.Height < 0.0f)
                point.Height = 0.0f;
            // PathPoint is a struct, so the edited copy has to be written back.
            Points[i] = point;
        }
    }

    /// <summary>
    /// Each normal is the unit direction to the next point, not a perpendicular, and
    /// GetPointToLineDistance relies on this. The last point repeats its predecessor's normal, and
    /// coincident points give a zero normal.
    /// </summary>
    protected void generateNormals()
    {
        for (int i = 0; i < Points.Count; ++i)
        {
            PathPoint point = Points[i];
            if (i < Points.Count - 1)
            {
                PathPoint tmpPt = Points[i + 1];
                point.Normal = tmpPt.Point - Points[i].Point;
                point.Normal.Normalize();
            }
            else
            {
                point.Normal = Points[i - 1].Normal;
            }
            Points[i] = point;

        }
    }

    /// <summary>
    /// isFirst seeds the extremes from the first point so the zero initial values never widen the
    /// box.
    /// </summary>
    protected void generateBoundingBox()
    {
        float minX = 0.0f, minY = 0.0f, maxX = 0.0f, maxY = 0.0f;

        bool isFirst = true;
        for (int i = 0; i < Points.Count; ++i)
        {
            var pos = Points[i].Point;

            if (isFirst)
            {
                minX = pos.x;
                minY = pos.y;
                maxX = pos.x;
                maxY = pos.y;
                isFirst = false;
            }
            else
            {
                if (pos.x < minX)
                {
                    minX = pos.x;
                }

                if (pos.y < minY)
                {
                    minY = pos.y;
                }

                if (pos.x > maxX)
                {
                    maxX = pos.x;
                }

                if (pos.y > maxY)
                {
                    maxY = pos.y;
                }
            }
        }

        // Padded by Radius + trimDist on every side. For x from 10 to 50 with Radius 4 and
        // trimDist 2, this gives xMin 4 and width 40 + 12 = 52.
        BoundingBox = new Rect(minX - (Radius + trimDist), minY - (Radius + trimDist), (maxX - minX) + (Radius + trimDist) * 2.0f, (maxY - minY) + (Radius + trimDist) * 2.0f);
    }

    protected virtual void generateSubBoundingBoxes()
    {
        float minX = 0.0f, minY = 0.0f, maxX = 0.0f, maxY = 0.0f;

        bool isFirst = true;
        // Holds Count - 1 entries, and index i bounds Points[i] and Points[i + 1].
        SubBoundingBoxes = new Rect[Points.Count - 1];
        for (int i = 0; i < Points.Count - 1; ++i)
        {
            PathPoint PP = Points[i];
            Vector2 pos = PP.Point;
            Vector2 pos2 = Points[i + 1].Point;

            minX = Mathf.Min(pos.x, pos2.x);
            minY = Mathf.Min(pos.y, pos2.y);
            maxX = Mathf.Max(pos.x, pos2.x);
            maxY = Mathf.Max(pos.y, pos2.y);

            SubBoundingBoxes[i] = new Rect(minX - (Radius + trimDist), minY - (Radius + trimDist), (maxX - minX) + (Radius + trimDist) * 2.0f, (maxY - minY) + (Radius + trimDist) * 2.0f);
        }
    }

    private float square(float a)
    {
        return a * a;
    }

    private float sqr(Vector2 a, Vector2 b)
    {
        return square(a.x - b.x) + square(a.y - b.y);
    }

    /// <summary>
    /// The normal must be the unit direction from A to B so that rotA does not exceed rotB. The
    /// result is the squared distance to the projection, or 1e8 with pointOnLine zero beyond either
    /// end. For A (0,0), B (10,0) and normal (1,0), point (4,3) gives (4,0) and 9, while point
    /// (12,3) gives 1e8.
    /// </summary>
    protected float GetPointToLineDistance(Vector2 point, Vector2 pointA, Vector2 pointB, Vector2 normal, out Vector2 pointOnLine)
    {
        float rotA = Vector2.Dot(normal, pointA);
        float rotB = Vector2.Dot(normal, pointB);
        float rotPoint = Vector2.Dot(normal, point);


        pointOnLine = pointA + normal * (rotPoint - rotA);

        if(rotPoint < rotA || rotPoint > rotB)
        {
            pointOnLine = Vector2.zero;
            return 1e8f;
        }

        return DistSqr(pointOnLine, point);
    }

    /// <summary>
    /// The outline starts with a cap two radii behind the first point along its normal, followed by
    /// a left-helper offset for each point from first to last. It then adds a cap two radii past
    /// the last point and a right-helper offset for each point back to the first, so 3 points give
    /// 8 vertices.
    /// </summary>
    protected List<Vector2> CreatePolygon(int radius)
    {
        if (Points == null || Points.Count == 0)
        {
            return new List<Vector2>();
        }

        List<Vector2> polygon = new List<Vector2>();

        PathPoint A = Points[0];
        Vector2 LineStart = A.Point - (A.Normal * (float)(radius + radius));
        polygon.Add(LineStart);

        for (int i = 0; i < Points.Count; ++i)
        {
            PathPoint a = Points[i];
            Vector2 offset = a.Point + RandomWorldGenerator.XUtils.GetLineNormalLeft(Points[i].Normal) * (float)(radius);
            polygon.Add(offset);
        }

        PathPoint B = Points[Points.Count - 1];
        Vector2 LineEnd = B.Point + (B.Normal * (float)(radius + radius));
        polygon.Add(LineEnd);
        for (int i = Points.Count - 1; i > -1; --i)
        {
            PathPoint a = Points[i];
            Vector2 offset = a.Point + RandomWorldGenerator.XUtils.GetLineNormalRight(Points[i].Normal) * (float)(radius);
            polygon.Add(offset);
        }

        return polygon;
    }

    /// <summary>
    /// Rotates pointB about pointA by the given degrees, converted to radians, using the standard
    /// 2D rotation; A (0,0), B (1,0) and 90 give about (0,1).
    /// </summary>
    protected Vector2 rotateLineSegment(Vector2 pointA, Vector2 pointB, float degrees)
    {
        float radians = degrees * 0.017453292f;
        float cosTheta = Mathf.Cos(radians);
        float sinTheta = Mathf.Sin(radians);

        Vector2 ret = new Vector2(cosTheta * (pointB.x - pointA.x) - sinTheta * (pointB.y - pointA.y) + pointA.x,
                                           sinTheta * (pointB.x - pointA.x) + cosTheta * (pointB.y - pointA.y) + pointA.y);

        return ret;
    }

    protected float DistanceSqr(Vector3 pointA, Vector3 pointB)
    {
        Vector3 tmp = pointA - pointB;
        return (tmp.x * tmp.x + tmp.y * tmp.y + tmp.z * tmp.z);
    }

}

/// <summary>
/// A value type, so each list read returns a copy and any edits must be written back; Parent is not
/// serialized.
/// </summary>
public struct PathPoint
{
    public PathAbstract Parent;
    public Vector2 Point;
    public Vector2 Normal;
    public float Height;

    public float RadiusSqr;

    /// <summary>
    /// Writes six floats in the order Point, Normal, Height, RadiusSqr, and Read consumes them in
    /// that same order.
    /// </summary>
    public void Write(System.IO.BinaryWriter _bw)
    {
        _bw.Write(Point.x);
        _bw.Write(Point.y);
        _bw.Write(Normal.x);
        _bw.Write(Normal.y);
        _bw.Write(Height);
        _bw.Write(RadiusSqr);
    }
    public void Read(System.IO.BinaryReader _br)
    {
        Point = new Vector2(_br.ReadSingle(), _br.ReadSingle());
        Normal = new Vector2(_br.ReadSingle(), _br.ReadSingle());
        Height = _br.ReadSingle();
        RadiusSqr = _br.ReadSingle();
    }
}
