/*
 * Replaces the zone's standard tile with GroundTile in a lens-shaped layer under the surface, thin
 * at both edges and deepest in the middle. For each column it compares the real surface with a
 * straight line between the two edge surfaces. From the height under that line it derives a
 * maximum depth and adds a random offset that carries over from column to column. The layer is cut
 * off at the zone's lower edge.
 */
using System;
using System.Linq;
using cope.Helper;

namespace TerrariaWorldGen.SurfaceZones
{
    class SpecialGroundZone : SurfaceZone
    {
        public SpecialGroundZone(SurfaceZoneInfo zoneInfo, SurfaceGenerator generator, int x, int y, int w, int h)
            : base(zoneInfo, generator, x, y, w, h)
        { 
             // Default used unless the creating info overrides DepthFactor after construction.
             DepthFactor = 0.6;
        }

        public TileType GroundTile
        {
            get;
            set;
        }

        public double DepthFactor
        { get; set; }
        
        public override void GenerateSurface(TerrariaWorld world)
        {
            // Columns run from LeftX up to RightX - 1; the RightX column itself is not changed.
            int w = RightX - LeftX;
            var leftTileY = world.FindFirstSolidY(LeftX, 0);
            var rightTileY = world.FindFirstSolidY(RightX, 0);
            var diff = leftTileY - rightTileY;

            // Slope of the straight line between the edge surfaces. With leftTileY 100, rightTileY
            // 90 and w 50, diff is 10 and slope 0.2, so at x = 25 the line is at row 95.
            double slope = (double)diff / w;
            double d = Math.PI / w;
            int depthOffset = -1;
            for (int x = 0; x < w; x++)
            {
                var currAbsoluteY = world.FindFirstSolidY(LeftX + x, 0);

                var currY = (int)Math.Round(leftTileY - x * slope);
                // Positive where the real surface rises above the line, which deepens the layer
                // there so its bottom keeps following the line.
                var surfaceGap = currY - currAbsoluteY;

                // Example: with LowerY 200 and currY 95, zoneHeight is 63, and DepthFactor 0.6
                // gives a maxDepth of 37.8.
                var zoneHeight = (int)((LowerY - currY) * 0.6);
                var maxDepth = DepthFactor * zoneHeight;

                // -1 marks the first column, where the offset starts at half of maxDepth.
                if (depthOffset == -1)
                {
                    depthOffset = (int)(0.5 * maxDepth);
                }

                // The offset is scaled by a factor drawn between 0.7 and 1.3 on every column,
                // giving a random walk. When it falls under 10% of maxDepth it is doubled so it
                // doesn't die out.
                depthOffset = (int)(WorldGen.Random.NextNormal(0.7, 1.3) * depthOffset);
                if (depthOffset < 0.1 * maxDepth)
                { depthOffset *= 2; }

                // sin(pi·x/w) is 0 at the left edge and 1 in the middle, which gives the layer its
                // lens shape.
                var sin = Math.Sin(d * x);
                var depth = (int)(maxDepth * sin + depthOffset * sin * 2);
                depth += surfaceGap;

                var bottomTileY = LowerY - currAbsoluteY;
                // Caps the layer at LowerY. A zero or negative depth changes nothing in this
                // column.
                depth = Math.Min(depth, bottomTileY);
                for (int d2 = 0; d2 < depth; d2++)
                {
                    var tile = world.Tiles[LeftX + x, currAbsoluteY + d2];
                    // Only active tiles of the zone's standard type are converted, so other
                    // materials in the layer stay as they are.
                    if (tile.Active && tile.Type == ZoneInfo.StandardTile)
                    { tile.Type = GroundTile; }
                }
            }
        }
    }
}
