/*
 * Holds one cell's hub record: the hub's name and bounds, the paths, lots and caves inside it, and
 * small serializable structs for path points, cave points, lots and integer vectors. SetPaths and
 * SetLots drain an enumerator into fixed arrays, and GetPathsAt and GetLotsAt filter those arrays
 * by a world column. The setters must run before the queries, because Array.FindAll throws on a
 * null array.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace RWG2
{
    [Serializable]
    public struct HubCellData
    {
        public struct PathData
        {
            public struct PathPointData
            {
                public int X;
                public int Z;

                public Vector2 Normal;
                public byte Height;
                public byte Radius;

                public Vector2 Point
                {
                    get
                    {
                        // X and Z map to the vector's x and y, so 2D math on this value works on
                        // the ground plane.
                        return new Vector2((float)this.X, (float)this.Z);
                    }
                }
            }

            public string PathType;
            public int Radius;
            public int PathMaterialId;
            public PathPointData[] Points;
            public int TrimDistance;

            /// <summary>
            /// The square of the radius, for example 9 for Radius 3.
            /// </summary>
            public int RadiusSqr
            {
                get
                {
                    return this.Radius * this.Radius;
                }
            }

            public int TrimDistanceSqr
            {
                get
                {
                    return this.TrimDistance * this.TrimDistance;
                }
            }
        }

        public struct CaveData
        {
            public struct PathPointData
            {
                public int X;
                public int Y;
                public int Z;

                public Vector2 Normal;
                public byte Radius;
            }

            public string PathType;
            public int Radius;
            public int PathMaterialId;
            public PathPointData[] Points;
        }

        [Serializable]
        public struct HubData
        {
            public string Name;
            public Rect Bounds;
        }

        [Serializable]
        public struct LotData
        {
            public byte RotationToRoad;
            public string PrefabName;
            public Vector3i PrefabSpawnPos;
            public Rect Area;
        }

        public HubData Hub;

        public RWG2.PathGenerators.PathAbstract[] Paths;

        public HubCell.Lot[] Lots;

        public RWG2.PathGenerators.CaveAbstract[] Caves;

        [Serializable]
        public struct Vector2b
        {
            public int x;
            public int z;
        }

        [Serializable]
        public struct Vector3b
        {
            public int x;
            public int y;
            public int z;
        }

        public void SetPaths(IEnumerator<RWG2.PathGenerators.PathAbstract> paths)
        {
            List<RWG2.PathGenerators.PathAbstract> list = new List<RWG2.PathGenerators.PathAbstract>();
            // The enumerator is read from its current position and is not reset. One that has
            // already advanced loses the items before that point, and an exhausted one leaves
            // Paths as an empty array.
            while (paths.MoveNext())
            {
                list.Add(paths.Current);
            }
            this.Paths = list.ToArray();
        }

        public void SetLots(IEnumerator<HubCell.Lot> lots)
        {
            List<HubCell.Lot> list = new List<HubCell.Lot>();
            // Same draining pattern as SetPaths. An exhausted enumerator leaves Lots empty rather
            // than null.
            while (lots.MoveNext())
            {
                list.Add(lots.Current);
            }
            this.Lots = list.ToArray();
        }

        // The paths whose bounds hold the column.
        public RWG2.PathGenerators.PathAbstract[] GetPathsAt(int x, int z)
        {
            return Array.FindAll(this.Paths, (p) => p.IsInBoundingBox(new Vector2(x, z)));
        }

        public HubCell.Lot[] GetLotsAt(int x, int z)
        {
            // Rect.Contains includes the min edges and excludes the max edges, so a lot spanning x
            // 0 to 10 matches x = 0 but not x = 10.
            return Array.FindAll(this.Lots, (l) => l.Area.Contains(new Vector2(x, z)));
        }
    }
}
