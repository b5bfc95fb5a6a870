/*
 * Places a three-tile-high wooden door through one lazily created shared instance. PlaceAt tries
 * the given cell as the door's middle, then one cell lower in y, then one cell higher. It sets the
 * three tiles' type and frames only once a position passes the check.
 */
using System;
using cope.Helper;

namespace TerrariaWorldGen.MapElements
{
    public class DoorPrototype : MapElementPrototype<bool>
    {
        #region Instance

        private static DoorPrototype s_instance;

        public static DoorPrototype Instance
        {
            get
            {
                return s_instance ??
                       (s_instance = new DoorPrototype());
            }
        }
        #endregion

        #region Ctor

        private DoorPrototype()
            : base(1, 3, false)
        {
        }
        #endregion

        #region Properties

        public override string Name
        {
            get { return "Wooden door"; }
        }
        #endregion

        #region Methods

        private static bool CanBePlacedAt(int x, int y, TerrariaWorld world)
        {
            // The door needs solid tiles at y - 2 and y + 2 with three inactive tiles between
            // them; for example a centre at y = 40 needs 38 and 42 solid and 39 to 41 inactive.
            bool below = world.Tiles[x, y + 2].IsSolid();
            bool middle = !world.Tiles[x, y].Active && !world.Tiles[x, y - 1].Active && !world.Tiles[x, y + 1].Active;
            bool above = world.Tiles[x, y - 2].IsSolid();

            return below && above && middle;
        }

        public override bool PlaceAt(int x, int y, TerrariaWorld world, IRandomProvider random)
        {
            int px = x;
            int py = y;
            if (!CanBePlacedAt(px, py, world))
            {
                py++;
                if (!CanBePlacedAt(px, py, world))
                {
                    // py is y + 1 at this point, so subtracting 2 tests y - 1.
                    py -= 2;
                    if (!CanBePlacedAt(px, py, world))
                        return false;
                }
            }
            var tile = world.Tiles[px, py];

            tile.Type = TileType.Door1;

            // FrameY steps by 18 per tile, 0 for the upper piece, 18 for the middle and 36 for the
            // lower, and all three use FrameX 18.
            tile.FrameX = 18;
            tile.FrameY = 18;

            var tileTop = tile.UpperNeighbor;
            tileTop.Type = TileType.Door1;
            tileTop.FrameY = 0;
            tileTop.FrameX = 18;

            var tileBot = tile.LowerNeighbor;
            tileBot.Type = TileType.Door1;
            tileBot.FrameY = 36;
            tileBot.FrameX = 18;

            return true;
        }
        #endregion
    }
}
