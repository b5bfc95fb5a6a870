/*
 * Places signs, chests, pots, doors and trees into small worlds laid out with Fill, and checks
 * where each lands and which tiles it writes. Rows grow downward, so an element given the row just
 * above a floor occupies that row and the one above it. PlaceElement answers differently per
 * prototype: the placed Sign or Chest or null, true or false for pots and doors, and a column or
 * -1 for trees.
 */
using TerrariaWorldGen;
using TerrariaWorldGen.MapElements;
using Xunit;

namespace GenApp.Tests
{
    /// <summary>
    /// Placing map elements into a world.
    /// </summary>
    public class MapElementTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test draws from its own generator.
        /// </summary>
        private readonly WorldGenerator m_random = new WorldGenerator();

        /// <summary>
        /// A 20 by 12 world whose row 10 is a dirt floor.
        /// </summary>
        private static TerrariaWorld Floor()
        {
            var world = new TerrariaWorld("Floor", 20, 12);
            world.Fill(0, 10, 20, 1, TileType.Dirt);
            return world;
        }

        [Fact]
        public void PlaceElementPutsElementsOnAFloorAndLeavesIt()
        {
            var world = Floor();

            // Each element is two tiles wide, so columns 1, 5 and 9 keep the three apart.
            Sign sign = world.PlaceElement(SignPrototype.Instance, 1, 9, m_random);
            Chest chest = world.PlaceElement(ChestPrototype.Instance, 5, 9, m_random);
            bool pot = world.PlaceElement(Pot.Instance, 9, 9, m_random);

            Assert.Equal(new[] { 1, 8 }, new[] { sign.PosX, sign.PosY });
            Assert.Same(sign, world.Signs[0]);
            Assert.Equal(new[] { 5, 8 }, new[] { chest.PosX, chest.PosY });
            Assert.True(pot);
            // For every element, both columns hold its type in rows 8 and 9, while the floor at
            // row 10 stays dirt.
            foreach (var place in new[] { new { X = 1, Type = TileType.Sign }, new { X = 5, Type = TileType.Chest }, new { X = 9, Type = TileType.Pot } })
            {
                foreach (var x in new[] { place.X, place.X + 1 })
                {
                    Assert.Equal(place.Type, world.Tiles[x, 8].Type);
                    Assert.Equal(place.Type, world.Tiles[x, 9].Type);
                    Assert.Equal(TileType.Dirt, world.Tiles[x, 10].Type);
                }
            }
            // the upper row shows the top of the sprite, and all four tiles show one variant
            Assert.Equal(new short[] { 0, 18 }, new[] { world.Tiles[9, 8].FrameY, world.Tiles[9, 9].FrameY });
            // Frames step by 18 per tile: with a left FrameX of 36, the right column holds 54.
            short left = world.Tiles[9, 8].FrameX;
            Assert.Equal(new[] { left, (short)(left + 18), (short)(left + 18) },
                new[] { world.Tiles[9, 9].FrameX, world.Tiles[10, 8].FrameX, world.Tiles[10, 9].FrameX });
        }

        [Fact]
        public void PlaceElementFindsANeighbourCellOrRefuses()
        {
            var world = Floor();
            // one row too high: the cell below it fits
            Assert.Equal(9, world.PlaceElement(ChestPrototype.Instance, 3, 8, m_random).PosY + 1);

            // No cell around row 5 has the floor just below it, so nothing is placed.
            Assert.Null(world.PlaceElement(SignPrototype.Instance, 12, 5, m_random));
            // A stone row at 7 sits right over the pot's two rows, and the placement is refused
            // although rows 8 and 9 stay free.
            world.Fill(12, 7, 6, 1, TileType.Stone);
            Assert.False(world.PlaceElement(Pot.Instance, 14, 9, m_random));
        }

        [Fact]
        public void DoorFitsAGapOfThreeAndTreeNeedsGrass()
        {
            var world = Floor();
            // Stone at row 6 and dirt at row 10 leave a gap of three rows, 7 to 9.
            world.Fill(0, 6, 20, 1, TileType.Stone);

            // the door's middle may sit one row below the given one
            Assert.True(world.PlaceElement(DoorPrototype.Instance, 2, 7, m_random));
            Assert.Equal(new[] { TileType.Door1, TileType.Door1, TileType.Door1 }, new[] { world.Tiles[2, 7].Type, world.Tiles[2, 8].Type, world.Tiles[2, 9].Type });
            Assert.Equal(new short[] { 0, 18, 36 }, new[] { world.Tiles[2, 7].FrameY, world.Tiles[2, 8].FrameY, world.Tiles[2, 9].FrameY });
            // Row 4 lies above the stone row and outside that gap, so the door is refused.
            Assert.False(world.PlaceElement(DoorPrototype.Instance, 4, 4, m_random));

            var open = new TerrariaWorld("Open", 40, 60);
            open.Fill(0, 50, 40, 1, TileType.Dirt);
            // On dirt the tree is refused with -1. Refilling the same row with grass lets it grow.
            Assert.Equal(-1, open.PlaceElement(Tree.Instance, 10, 49, m_random));
            open.Fill(0, 50, 40, 1, TileType.Grass);
            int x = open.PlaceElement(Tree.Instance, 10, 49, m_random);
            Assert.InRange(x, 9, 11);
            Assert.Equal(TileType.Tree, open.Tiles[x + 1, 49].Type);
            Assert.Equal(TileType.Tree, open.Tiles[x + 1, 40].Type);
        }
    }
}
