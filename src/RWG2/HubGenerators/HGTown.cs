/*
 * Lays out a town on the grid of hub path nodes: Init runs the base setup and then LayOut. LayOut
 * visits each grid point inside the bounding box, spaced by the path-node distance. From every hub
 * node it adds a street east (+x) and north (+z) to any hub node there. Where all four corners of
 * a grid square are hub nodes, it adds a residential city block to blocks and that block's lots to
 * lots.
 */
using RWG2.MathUtils;
using RWG2.PathGenerators;
using UnityEngine;

namespace RWG2.HubGenerators
{
    /// <summary>
    /// A town: streets join the neighbouring path nodes inside its bounding box, and each square
    /// between four streets is a city block split into lots.
    /// </summary>
    public class HGTown : HGAbstract
    {
        private const int kMaxLotSquareMeters = 64;

        public HGTown(HubCell _hubCell, Vector2 _position, int _seed, RNG _random) : base(_hubCell, _position, _seed, _random)
        {
            this.township = HubCell.TownshipType.Town;
        }

        /// <summary>An empty town for reading a saved one into.</summary>
        public HGTown()
        {
        }

        public override string GetHubName()
        {
            // With Town as the township and hub cell 3, 5, this gives "Town 3/5".
            return this.township + " " + this.hubCell.CellX + "/" + this.hubCell.CellZ;
        }

        public override void Init()
        {
            base.Init();
            LayOut();
        }

        /// <summary>Lays the streets and lots from the bounding box, height and path nodes.</summary>
        public void LayOut()
        {
            int distance = this.hubCell.HubPathNodeData.HubPathNodeDistance;
            int radius = this.hubCell.HubRule.PathRadius;
            // Streets are laid at the town's height measured from the terrain's base height.
            float streetHeight = this.Height - TerrainFromBiomeCellData.BaseHeight;
            this.pathWidth = radius * 2;
            this.pathMaterial = this.hubCell.HubRule.PathMaterial;
            // CeilToInt rounds the box edge up to the first multiple of distance. With xMin 130
            // and distance 64, 130 / 64 ≈ 2.03 rounds up to 3, so x starts at 192.
            for (int x = Mathf.CeilToInt(this.BoundingBox.xMin / distance) * distance; x < this.BoundingBox.xMax; x += distance)
            {
                for (int z = Mathf.CeilToInt(this.BoundingBox.yMin / distance) * distance; z < this.BoundingBox.yMax; z += distance)
                {
                    if (!isHubNode(x, z))
                    {
                        continue;
                    }
                    Vector2 node = new Vector2(x, z);
                    if (isHubNode(x + distance, z))
                    {
                        HubGenerationHelper.CreatePathFromTo(this.position, node, node + new Vector2(distance, 0f), radius, this.pathMaterial, PathType.Street, ref this.paths, this.hubCell, streetHeight);
                    }
                    if (isHubNode(x, z + distance))
                    {
                        HubGenerationHelper.CreatePathFromTo(this.position, node, node + new Vector2(0f, distance), radius, this.pathMaterial, PathType.Street, ref this.paths, this.hubCell, streetHeight);
                        // Each square is handled once, from its lower-left node, so no block is
                        // added twice.
                        if (isHubNode(x + distance, z) && isHubNode(x + distance, z + distance))
                        {
                            // Each street reaches radius out from its centre line, so blocks keep
                            // one more unit clear. With radius 3 and distance 64, the inset is 4
                            // and the block is 56 by 56.
                            float inset = radius + 1;
                            HubCell.Lot block = new HubCell.Lot { Area = new Rect(x + inset, z + inset, distance - 2 * inset, distance - 2 * inset), Type = HubCell.LotType.Residential };
                            this.blocks.Add(block);
                            this.lots.AddRange(Split(block, kMaxLotSquareMeters, 1, HubCell.LotType.Residential));
                        }
                    }
                }
            }
        }

        private bool isHubNode(int _x, int _z)
        {
            return this.hubCell.GetHubPathNodeByWorldPos(_x, _z).SocketTypeMain == HubCell.SocketType.Hub;
        }
    }
}
