/*
 * Builds a hub on the terrain. The constructor samples the ground height at the hub position. Init
 * then picks a random size in city blocks from the hub rule and centres the bounding box on the
 * position. It sets Height to the midpoint of the heights sampled at the box centre and its four
 * corners, then stamps that height and the hub socket types into the cell's path-node grid. The
 * Split helpers recursively cut lot rectangles into smaller lots. SetModifiedTerrainHeight
 * flattens terrain inside the box, and Write and Read store the township, box and height in
 * matching order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RWG2.PathGenerators;
using RWG2.MathUtils;
using RWG2.Rules;
using UnityEngine;

namespace RWG2.HubGenerators
{
    // Generates a hub using the given HubRule
    public class HGAbstract
    {
        /// <summary>
        /// World ground rectangle, with the rect's x as world x and its y as world z.
        /// </summary>
        public Rect BoundingBox;
        public int Height;

        protected List<HubCell.Lot> lots = new List<HubCell.Lot>();
        protected List<HubCell.Lot> blocks = new List<HubCell.Lot>();
        protected List<RWG2.PathGenerators.PathAbstract> paths = new List<RWG2.PathGenerators.PathAbstract>();
        protected List<Vector3> hubExitPoints = new List<Vector3>();

        // Count of how many city blocks the township is. 20x10,17x17, etc.
        protected Vector2 hubSizeInCityBlocks;

        protected HubCell hubCell;
        protected Vector2 position;
        protected Vector2 blockSize;

        protected int pathWidth;
        protected BlockValue pathMaterial;

        protected int seed;

        protected Dictionary<string, int> usedPrefabs = new Dictionary<string, int>();
        public HubCell.TownshipType township;


        protected RNG random;
        protected PrefabSpawnRule prefabSpawnRule;


        public HGAbstract(HubCell _hubCell, Vector2 _position, int _seed, RNG _random)
        {
            this.hubCell = _hubCell;
            this.position = _position;
            this.random = _random;
            this.seed = _seed;

            // The position is floored to whole columns. The result is raised to at least
            // BaseHeight + 2, but Init later replaces this value.
            this.Height = (int)getFullHeightAt(Mathf.FloorToInt(_position.x), Mathf.FloorToInt(_position.y));
            if (this.Height < TerrainFromBiomeCellData.BaseHeight + 2)
            {
                this.Height = TerrainFromBiomeCellData.BaseHeight + 2;
            }
        }

        /// <summary>
        /// Leaves hubCell and random unset. Init and UpdatePathNodes dereference them, while Read
        /// does not.
        /// </summary>
        public HGAbstract()
        {
        }

        public virtual string GetHubName()
        {
            return string.Empty;
        }

        protected float getFullHeightAt(int _x, int _z)
        {
            // Returns an absolute height by adding BaseHeight. SetModifiedTerrainHeight and
            // UpdatePathNodes subtract it again.
            return RandomWorldGenerator.Instance.biomeProvider.GetPreTrimHeightAt(_x, _z) + TerrainFromBiomeCellData.BaseHeight;
        }

        public virtual void Init()
        {
            // With unit blocks, the hub size in blocks equals its size in world units.
            this.blockSize = Vector2.one;
            // The rule's float bounds are floored before being passed to NextInt, once for the
            // width and once for the depth.
            this.hubSizeInCityBlocks = new Vector2((float)this.random.NextInt(Mathf.FloorToInt(this.hubCell.HubRule.WidthMinMax.x), Mathf.FloorToInt(this.hubCell.HubRule.WidthMinMax.y)), (float)this.random.NextInt(Mathf.FloorToInt(this.hubCell.HubRule.HeightMinMax.x), Mathf.FloorToInt(this.hubCell.HubRule.HeightMinMax.y)));


            this.pathWidth = this.hubCell.HubRule.PathRadius * 2;
            this.pathMaterial = this.hubCell.HubRule.PathMaterial;
            Vector2 v = new Vector2(this.hubSizeInCityBlocks.x * this.blockSize.x, this.hubSizeInCityBlocks.y * this.blockSize.y);
            // Centres the box on position. For example, position (100, 200) with a size of 20 by
            // 10 gives Rect(90, 195, 20, 10).
            this.BoundingBox = new Rect(this.position.x - v.x * 0.5f, this.position.y - v.y * 0.5f, v.x, v.y);

            // Sentinel starting values. The first sample replaces both of them.
            float min = 255f;
            float max = -255f;

            min = Mathf.Min(getFullHeightAt(Mathf.FloorToInt(this.BoundingBox.center.x), Mathf.FloorToInt(this.BoundingBox.center.y)), min);
            max = Mathf.Max(getFullHeightAt(Mathf.FloorToInt(this.BoundingBox.center.x), Mathf.FloorToInt(this.BoundingBox.center.y)), max);

            min = Mathf.Min(getFullHeightAt(Mathf.FloorToInt(this.BoundingBox.max.x), Mathf.FloorToInt(this.BoundingBox.max.y)), min);
            max = Mathf.Max(getFullHeightAt(Mathf.FloorToInt(this.BoundingBox.max.x), Mathf.FloorToInt(this.BoundingBox.max.y)), max);

            min = Mathf.Min(getFullHeightAt(Mathf.FloorToInt(this.BoundingBox.max.x), Mathf.FloorToInt(this.BoundingBox.min.y)), min);
            max = Mathf.Max(getFullHeightAt(Mathf.FloorToInt(this.BoundingBox.max.x), Mathf.FloorToInt(this.BoundingBox.min.y)), max);

            min = Mathf.Min(getFullHeightAt(Mathf.FloorToInt(this.BoundingBox.min.x), Mathf.FloorToInt(this.BoundingBox.min.y)), min);
            max = Mathf.Max(getFullHeightAt(Mathf.FloorToInt(this.BoundingBox.min.x), Mathf.FloorToInt(this.BoundingBox.min.y)), max);

            min = Mathf.Min(getFullHeightAt(Mathf.FloorToInt(this.BoundingBox.min.x), Mathf.FloorToInt(this.BoundingBox.max.y)), min);
            max = Mathf.Max(getFullHeightAt(Mathf.FloorToInt(this.BoundingBox.min.x), Mathf.FloorToInt(this.BoundingBox.max.y)), max);

            // Midpoint of the extremes, truncated by the int cast. For example, samples ranging
            // from 40 to 51 give 45. This replaces the height set in the constructor.
            this.Height = (int)((min + max) / 2);

            // Must follow the lines above, because UpdatePathNodes reads the new BoundingBox and
            // Height.
            this.UpdatePathNodes();
        }

        public virtual List<HubCell.Lot> GetLots()
        {
            return this.lots;
        }

        public virtual List<RWG2.PathGenerators.PathAbstract> GetPaths()
        {
            return this.paths;
        }

        public virtual void UpdatePathNodes()
        {
            // Walks node positions from 128 units before the box to 128 units past it on each
            // axis, stepping by the node spacing.
            for (int x = (int)this.BoundingBox.min.x - 128; x < this.BoundingBox.max.x + 128f; x += this.hubCell.HubPathNodeData.HubPathNodeDistance)
            {
                for (int z = (int)this.BoundingBox.min.y - 128; z < this.BoundingBox.max.y + 128; z += this.hubCell.HubPathNodeData.HubPathNodeDistance)
                {
                    HubCell.HubPathNode hpn = this.hubCell.GetHubPathNodeByWorldPos(x, z);
                    // Nodes inside the box become Hub sockets. Their stored height is relative to
                    // BaseHeight, minus one.
                    if (this.BoundingBox.Contains(new Vector2(x, z)))
                    {
                        hpn.SocketTypeMain = HubCell.SocketType.Hub;
                        hpn.Height = (short)(this.Height - TerrainFromBiomeCellData.BaseHeight - 1);
                    }
                    else
                    {
                        // Nodes outside the box but within two node spacings of it become HubEdge.
                        // Farther nodes keep their socket type, but their height is still
                        // overwritten across the whole 128-unit margin.
                        int dist = hubCell.HubPathNodeData.HubPathNodeDistance * 2;
                        if (x > this.BoundingBox.min.x - dist && x < this.BoundingBox.max.x + dist && z > this.BoundingBox.min.y - dist && z < this.BoundingBox.max.y + dist)
                        {
                            hpn.SocketTypeMain = HubCell.SocketType.HubEdge;
                        }
                        hpn.Height = (short)(this.Height - TerrainFromBiomeCellData.BaseHeight - 1);
                    }
                    // Writes the modified node back at its own grid indices, so the changes reach
                    // the grid held by hubCell.
                    this.hubCell.SetHubPathNodeByGridPos(hpn, hpn.IndexX, hpn.IndexY);
                }
            }
        }

        public virtual List<Vector3> GetHubExitPoints()
        {
            return this.hubExitPoints;
        }

        public virtual void AddHubExitPoint(Vector3 exitPoint)
        {
            // Skips points already in the list, so each exit point appears once, in the order of
            // first addition.
            if (!hubExitPoints.Contains(exitPoint))
            {
                hubExitPoints.Add(exitPoint);
            }
        }

        /// <summary>
        /// Cuts the lot across its longer side, and a square lot is cut by height. The random
        /// fraction is clamped to 0.25–0.75 for width and 0.35–0.65 for height, and the cut length
        /// is truncated to an int. For example, width 40 with a draw of 0.1 clamps to 0.25, giving
        /// a cut of 10. With padding 4, the first lot ends at xMin + 26, and the second starts 4
        /// units later with a width of 10. A padding of 0 or 1 is not subtracted from the first
        /// lot, but the gap still equals the padding.
        /// </summary>
        protected List<HubCell.Lot> SplitOnce(HubCell.Lot _lot, System.Random _rand, int _padding, HubCell.LotType _lotType)
        {
            List<HubCell.Lot> splittedAreas = new List<HubCell.Lot>();
            if (_lot.Area.width > _lot.Area.height)
            {
                int cutOff = (int)(_lot.Area.width * Mathf.Clamp((float)_rand.NextDouble(), 0.25f, 0.75f));
                Rect leftRect = new Rect(_lot.Area);
                Rect rightRect = new Rect(_lot.Area);
                leftRect.xMax -= (cutOff + (_padding <= 1 ? 0 : _padding));
                rightRect.xMin = leftRect.xMax + _padding;

                HubCell.Lot lotLeft = new HubCell.Lot();
                lotLeft.Area = leftRect;
                lotLeft.Type = _lotType;
                HubCell.Lot lotRight = new HubCell.Lot();
                lotRight.Area = rightRect;
                lotRight.Type = _lotType;

                splittedAreas.Add(lotLeft);
                splittedAreas.Add(lotRight);
            }
            else
            {
                int cutOff = (int)(_lot.Area.height * Mathf.Clamp((float)_rand.NextDouble(), 0.35f, 0.65f));
                Rect bottomRect = new Rect(_lot.Area);
                Rect topRect = new Rect(_lot.Area);
                bottomRect.yMax -= (cutOff + (_padding <= 1 ? 0 : _padding));
                topRect.yMin = bottomRect.yMax + _padding;

                HubCell.Lot lotBottom = new HubCell.Lot();
                lotBottom.Area = bottomRect;
                lotBottom.Type = _lotType;
                HubCell.Lot lotTop = new HubCell.Lot();
                lotTop.Area = topRect;
                lotTop.Type = _lotType;

                splittedAreas.Add(lotBottom);
                splittedAreas.Add(lotTop);
            }

            if (splittedAreas.Count > 0)
            {
                return splittedAreas;
            }

            return null;
        }

        /// <summary>
        /// Depth-limited recursion. SplitOnce always yields two lots, so a maxSplits of n returns
        /// exactly 2^n lots, for example 8 for n = 3. A maxSplits of 0 or less returns the lot
        /// unchanged.
        /// </summary>
        public List<HubCell.Lot> Split(HubCell.Lot _lot, int _maxSplits, int _padding, HubCell.LotType _lotType, int _currentSplits)
        {
            List<HubCell.Lot> ret = new List<HubCell.Lot>();
            // Seeding from the hub seed plus the lot centre's hash makes a given lot split the
            // same way each time for the same seed.
            System.Random rand = new System.Random(this.seed + _lot.Center.GetHashCode());

            if (_currentSplits < _maxSplits)
            {
                var splittedAreas = this.SplitOnce(_lot, rand, _padding, _lotType);
                // The count is the depth along this branch, not a running total, so both halves
                // are allowed the same remaining depth.
                _currentSplits++;
                if (splittedAreas != null)
                {
                    for (int i = 0; i < splittedAreas.Count; i++)
                    {
                        ret.AddRange(this.Split(splittedAreas[i], _maxSplits, _padding, _lotType, _currentSplits));
                    }
                }
                else
                {
                    ret.Add(_lot);
                }
            }
            else
            {
                ret.Add(_lot);
            }
            return ret;
        }

        /// <summary>
        /// Uses a padding of 1 and starts at depth 0.
        /// </summary>
        public List<HubCell.Lot> Split(HubCell.Lot _lot, int _maxSplits, HubCell.LotType _lotType)
        {
            return this.Split(_lot, _maxSplits, 1, _lotType, 0);
        }

        /// <summary>
        /// Area-limited recursion: it splits until each lot's width times height is at most
        /// _maxSquareMeters. A four-argument call with an int second argument selects this
        /// overload, not the depth-limited one.
        /// </summary>
        public List<HubCell.Lot> Split(HubCell.Lot _lot, int _maxSquareMeters, int _padding, HubCell.LotType _lotType)
        {
            List<HubCell.Lot> ret = new List<HubCell.Lot>();
            System.Random rand = new System.Random(this.seed + _lot.Center.GetHashCode());
            // For example, a lot of 30 by 20 (area 600) against a limit of 500 is split, and each
            // half is tested again.
            if (((_lot.Area.width) * (_lot.Area.height)) > _maxSquareMeters)
            {
                var splittedAreas = this.SplitOnce(_lot, rand, _padding, _lotType);
                if (splittedAreas != null)
                {
                    for (int i = 0; i < splittedAreas.Count; i++)
                    {
                        ret.AddRange(this.Split(splittedAreas[i], _maxSquareMeters, _padding, _lotType));
                    }
                }
                else
                {
                    ret.Add(_lot);
                }
            }
            else
            {
                ret.Add(_lot);
            }
            return ret;
        }

        /// <summary>
        /// Only columns inside the box change. terrainHeight becomes the hub height relative to
        /// BaseHeight, floored at 0, so a Height of BaseHeight + 10 gives 10. Columns outside the
        /// box keep the value passed in.
        /// </summary>
        public virtual void SetModifiedTerrainHeight(ref float terrainHeight, int x, int z)
        {
            if (this.BoundingBox.Contains(new Vector2(x, z)))
            {
                terrainHeight = this.Height - TerrainFromBiomeCellData.BaseHeight;

                if (terrainHeight < 0)
                {
                    terrainHeight = 0;
                }
            }
        }

        /// <summary>
        /// Writes the township name, the box min x and y and its size as floats, then Height. Read
        /// consumes the same fields in the same order.
        /// </summary>
        public virtual void Write(BinaryWriter _bw)
        {
            _bw.Write(township.ToString());
            _bw.Write(BoundingBox.min.x);
            _bw.Write(BoundingBox.min.y);
            _bw.Write(BoundingBox.size.x);
            _bw.Write(BoundingBox.size.y);
            _bw.Write(Height);
        }

        public virtual void Read(BinaryReader _br, int _version)
        {
            // Enum.Parse throws if the stored name no longer matches a TownshipType member.
            township = (HubCell.TownshipType)Enum.Parse(typeof(HubCell.TownshipType), _br.ReadString());
            // C# evaluates arguments left to right, so the four reads take min x, min y, width and
            // height in the order Write stored them.
            BoundingBox = new Rect(new Vector2(_br.ReadSingle(), _br.ReadSingle()), new Vector2(_br.ReadSingle(), _br.ReadSingle()));
            Height = _br.ReadInt32();
        }
    }
}
