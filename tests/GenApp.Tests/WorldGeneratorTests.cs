using System;
using System.Linq;
using TerrariaWorldGen;
using TerrariaWorldGen.MapElements;
using Xunit;

namespace GenApp.Tests
{
    /// <summary>
    /// Jobs 6 and 7: loading a map definition and generating a world from it.
    /// </summary>
    public class WorldGeneratorTests
    {
        [Fact]
        public void LoadReadsTheShippedDefinition()
        {
            var gen = Definitions.Loaded(Definitions.Shipped(), 1);

            Assert.Equal(0.35, gen.ZeroLevelPercentage);
            Assert.Equal(0.02, gen.Surface.SurfaceLevelPercentage);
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
            var first = Definitions.Loaded(Definitions.Shipped(), 99).Generate("A", 800, 800);
            var second = Definitions.Loaded(Definitions.Shipped(), 99).Generate("A", 800, 800);

            for (int x = 0; x < 800; x++)
            {
                for (int y = 0; y < 800; y++)
                {
                    TerrariaWorld.Tile a = first.Tiles[x, y], b = second.Tiles[x, y];
                    Assert.True(a.Active == b.Active && a.Type == b.Type && a.FrameX == b.FrameX && a.WallType == b.WallType, "tile " + x + "," + y);
                }
            }
        }

        [Fact]
        public void GenerateSetsTheSpawnSignAndDeepDeposits()
        {
            var world = Definitions.Loaded(Definitions.Parse(Definitions.Small()), 5).Generate("A", 800, 800);

            // the sign's two rows end on the spawn row's floor, which stays solid under it
            Sign sign = world.Signs.Single();
            Assert.Equal(world.SpawnTileX, sign.PosX);
            Assert.Equal(world.SpawnTileY, sign.PosY);
            Assert.NotEmpty(sign.Text);
            Assert.Equal(TileType.Sign, world.Tiles[sign.PosX, sign.PosY + 1].Type);
            Assert.True(world.Tiles[sign.PosX, sign.PosY + 2].IsSolid());

            int gold = 0;
            for (int x = 0; x < world.TilesX; x++)
            {
                for (int y = world.ZeroLevel; y < world.TilesY; y++)
                {
                    if (world.Tiles[x, y].Active && world.Tiles[x, y].Type == TileType.Gold)
                        gold++;
                }
            }
            Assert.True(gold > 0);
        }
    }
}
