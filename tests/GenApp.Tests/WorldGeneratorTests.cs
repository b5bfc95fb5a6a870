/*
 * Covers map definitions and the worlds built from them, working through the Definitions helper,
 * which parses XML and loads it with a seed. The tests check values read from the shipped
 * definition, error messages for broken definitions, and that one seed yields identical tiles.
 * They also check the spawn sign and gold below the zero level in a generated world, that a
 * TileRunner at default bounds changes tiles, and that SurfaceWalker finishes when circling a
 * floating island.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TerrariaWorldGen;
using TerrariaWorldGen.MapElements;
using Xunit;

namespace GenApp.Tests
{
    /// <summary>
    /// Loading a map definition and generating a world from it.
    /// </summary>
    public class WorldGeneratorTests
    {
        [Fact]
        public void LoadReadsTheShippedDefinition()
        {
            var gen = Definitions.Loaded(Definitions.Shipped(), 1);

            Assert.Equal(0.35, gen.ZeroLevelPercentage);
            Assert.Equal(0.02, gen.Surface.SurfaceLevelPercentage);
            // The shipped definition lists eleven resource deposits; gold is the one checked in
            // detail.
            Assert.Equal(11, gen.Resources.Count);
            var gold = gen.Resources.Single(r => r.TileType == TileType.Gold);
            Assert.Equal(0.55, gold.MinDepthInPercent);
            Assert.Equal(0.95, gold.MaxDepthInPercent);
        }

        [Theory]
        [InlineData(Definitions.Chunks, "", "Couldn't find the ResourceDeposits node!")]
        [InlineData(Definitions.Chunks + "<Chunk type='Volcano' />", "<ResourceDeposits />", "unknown type attribute: volcano")]
        [InlineData(Definitions.Chunks + "<Chunk type='slope' alias='Flat' />", "<ResourceDeposits />", "duplicate alias: flat")]
        public void LoadRefusesABrokenDefinition(string chunks, string deposits, string message)
        {
            var e = Assert.Throws<Exception>(() => Definitions.Loaded(Definitions.Parse(Definitions.Small(chunks, deposits)), 1));
            Assert.Contains(message, e.Message);
        }

        [Fact]
        public void TheSameSeedGivesTheSameTiles()
        {
            // Two separate loads with seed 99 and the same name and size; all 800 × 800 = 640,000
            // tiles must agree on Active, Type, FrameX and WallType.
            var first = Definitions.Loaded(Definitions.Shipped(), 99).Generate("A", 800, 800);
            var second = Definitions.Loaded(Definitions.Shipped(), 99).Generate("A", 800, 800);

            for (int x = 0; x < 800; x++)
            {
                for (int y = 0; y < 800; y++)
                {
                    TerrariaWorld.Tile a = first.Tiles[x, y], b = second.Tiles[x, y];
                    // The message names the first tile that differs.
                    Assert.True(a.Active == b.Active && a.Type == b.Type && a.FrameX == b.FrameX && a.WallType == b.WallType, "tile " + x + "," + y);
                }
            }
        }

        [Fact]
        public void GenerateSetsTheSpawnSignAndDeepDeposits()
        {
            var gen = Definitions.Loaded(Definitions.Parse(Definitions.Small()), 5);
            var world = gen.Generate("A", 800, 800);

            // the sign's two rows end on the spawn row's floor, which stays solid under it
            Sign sign = world.Signs.Single();
            Assert.Equal(world.SpawnTileX, sign.PosX);
            Assert.Equal(world.SpawnTileY, sign.PosY);
            Assert.NotEmpty(sign.Text);
            // PosY + 1 is the sign's second row, directly on the floor checked next.
            Assert.Equal(TileType.Sign, world.Tiles[sign.PosX, sign.PosY + 1].Type);
            Assert.True(world.Tiles[sign.PosX, sign.PosY + 2].IsSolid());

            int gold = 0;
            for (int x = 0; x < world.TilesX; x++)
            {
                // Starting at ZeroLevel counts only gold at or below that row.
                for (int y = world.ZeroLevel; y < world.TilesY; y++)
                {
                    if (world.Tiles[x, y].Active && world.Tiles[x, y].Type == TileType.Gold)
                        gold++;
                }
            }
            Assert.True(gold > 0);

            // a runner left at its default bounds may work anywhere in the world
            int changed = 0;
            // TileAction just counts the tiles the runner passes it; with OverrideTiles set, any
            // tile near (400, 600) counts.
            new TileRunner(gen) { OverrideTiles = true, TileAction = t => changed++ }.Generate(world, 400, 600, 8, 10);
            Assert.True(changed > 0);
        }

        [Fact]
        public void SurfaceWalkerEndsRoundAFloatingIsland()
        {
            var world = new TerrariaWorld("Island", 30, 20);
            // A small dirt block holding tile (7, 6), separated by empty rows from a full-width
            // dirt floor over rows 15 to 19.
            world.Fill(2, 5, 6, 2, TileType.Dirt);
            world.Fill(0, 15, 30, 5, TileType.Dirt);
            var touched = new List<TerrariaWorld.Tile>();
            // TileAction records every tile it is handed and returns true to keep the walk going.
            var walker = new SurfaceWalker { MinX = 2, MaxX = 28, MaxY = 20, TileAction = (t, side) => { touched.Add(t); return true; } };

            // Wait returns false if Perform is still running after ten seconds, so a walker that
            // never closes its loop fails the test instead of hanging the run.
            Assert.True(Task.Run(() => walker.Perform(world)).Wait(10000));
            // Tile (7, 6) lies on the island's edge, so the walk must have gone round the island.
            Assert.Contains(world.Tiles[7, 6], touched);
        }
    }
}
