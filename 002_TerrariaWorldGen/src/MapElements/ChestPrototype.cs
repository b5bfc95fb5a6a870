/*
 * Places a chest as a 2×2 block of tiles in the world and records it in the world's chest list.
 * PlaceAt first lets FindPlace settle on a spot, possibly moving the given coordinates. Place then
 * writes the four tiles, with (x, y) taken as the lower-left corner, and registers a Chest at the
 * upper-left tile.
 */
using System;

namespace TerrariaWorldGen.MapElements
{
    public class ChestPrototype : MapElementPrototype<Chest>
    {
        /// <summary>
        /// Private, so the only instance is the one Instance hands out.
        /// </summary>
        private ChestPrototype()
            : base(2, 2, true)
        {
            
        }

        private static ChestPrototype s_instance;
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static MapElementPrototype<Chest> Instance
        { get { return s_instance ?? (s_instance = new ChestPrototype()); } }

        public override Chest PlaceAt(int x, int y, TerrariaWorld world, IRandomProvider random)
        {
            // FindPlace can move x and y by reference; when it finds no spot, nothing is placed
            // and null is returned.
            if (!FindPlace(world, ref x, ref y))
            { return null; }

            return Place(x, y, world);
        }

        public override string Name
        { get { return "Chest"; } }

        /// <summary>
        /// y is the lower row, so the block covers rows y - 1 and y and columns x and x + 1.
        /// </summary>
        private static Chest Place(int x, int y, TerrariaWorld world)
        {
            var upperLeft = world.Tiles[x, y - 1];
            upperLeft.Type = TileType.Chest;
            upperLeft.FrameX = 0;
            upperLeft.FrameY = 0;
            var upperRight = upperLeft.RightNeighbor;
            upperRight.Type = TileType.Chest;
            // Each corner gets its own pair of 0 or 18 frame offsets, so the four tiles stay
            // distinguishable, for example upper-right (18, 0) and lower-left (0, 18).
            upperRight.FrameX = 18;
            upperRight.FrameY = 0;
            var lowerLeft = upperLeft.LowerNeighbor;
            lowerLeft.Type = TileType.Chest;
            lowerLeft.FrameX = 0;
            lowerLeft.FrameY = 18;
            var lowerRight = upperLeft.LowerRightNeighbor;
            lowerRight.Type = TileType.Chest;
            lowerRight.FrameX = 18;
            lowerRight.FrameY = 18;

            // The chest is keyed by its upper-left tile, one row above the y that was passed in.
            var c = new Chest(x, y - 1);
            world.Chests.Add(c);
            return c;
        }
    }
}
