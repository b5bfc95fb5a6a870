/*
 * Writes worlds to a temporary file and reads them back. The tests check that header values,
 * tiles, walls, liquid, chests and signs survive the round trip, that a cut file is refused, and
 * which tile types the TileHelper tables count as solid or frame-important. xUnit builds one
 * instance per test and disposes it afterwards, so each test gets its own file, deleted in
 * Dispose.
 */
using System;
using System.IO;
using TerrariaWorldGen;
using TerrariaWorldGen.MapElements;
using Xunit;

namespace GenApp.Tests
{
    /// <summary>
    /// The binary world file, and the tile tables that decide what it stores.
    /// </summary>
    public class TerrariaWorldTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName already creates the file, and Save writes over it.
        /// </summary>
        private readonly string m_path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(m_path);
        }

        [Fact]
        public void LoadGivesBackWhatSaveWrote()
        {
            // The header values 3, 4, 5 and 7 differ from one another, so any two of them read
            // back in swapped order fail the comparison.
            var world = new TerrariaWorld("Round", 12, 10) { SpawnTileX = 3, SpawnTileY = 4, ZeroLevel = 5, RockLayer = 7 };
            world.Tiles[1, 2].Type = TileType.Dirt;
            world.Tiles[1, 2].FrameX = 36;
            world.Tiles[2, 2].Type = TileType.Sign;
            world.Tiles[2, 2].FrameX = 18;
            world.Tiles[2, 2].FrameY = 36;
            world.Tiles[3, 3].WallType = WallType.Dirt;
            world.Tiles[4, 3].HasLiquid = true;
            world.Tiles[4, 3].IsLava = true;
            var chest = new Chest(5, 6);
            chest.Items.Add(new Item("Torch", 20));
            world.Chests.Add(chest);
            world.Signs.Add(new Sign(2, 2, "Hello"));

            world.Save(m_path);
            var loaded = TerrariaWorld.Load(m_path);

            Assert.Equal(new object[] { "Round", world.ID, 12, 10, 3, 4, 5, 7 },
                new object[] { loaded.Name, loaded.ID, loaded.TilesX, loaded.TilesY, loaded.SpawnTileX, loaded.SpawnTileY, loaded.ZeroLevel, loaded.RockLayer });
            // A tile never set comes back inactive.
            Assert.False(loaded.Tiles[0, 0].Active);
            // frames are stored for frame-important types only
            Assert.Equal(new object[] { TileType.Dirt, (short)-1 }, new object[] { loaded.Tiles[1, 2].Type, loaded.Tiles[1, 2].FrameX });
            // The sign is frame-important, so it keeps FrameX 18 and FrameY 36.
            Assert.Equal(new object[] { TileType.Sign, (short)18, (short)36 }, new object[] { loaded.Tiles[2, 2].Type, loaded.Tiles[2, 2].FrameX, loaded.Tiles[2, 2].FrameY });
            Assert.Equal(WallType.Dirt, loaded.Tiles[3, 3].WallType);
            Assert.True(loaded.Tiles[4, 3].HasLiquid && loaded.Tiles[4, 3].IsLava);
            // The stack size of 20 comes back as a byte.
            Assert.Equal(new object[] { 5, 6, "Torch", (byte)20 },
                new object[] { loaded.Chests[0].PosX, loaded.Chests[0].PosY, loaded.Chests[0].Items[0].Name, loaded.Chests[0].Items[0].StackSize });
            Assert.Equal("Hello", loaded.Signs[0].Text);
        }

        [Fact]
        public void LoadRefusesATruncatedFile()
        {
            new TerrariaWorld("Cut", 50, 40).Save(m_path);
            // OpenWrite keeps the saved contents, and SetLength cuts the file to its first 200
            // bytes.
            using (var stream = File.OpenWrite(m_path))
                stream.SetLength(200);

            // Load must report the short file as an InvalidDataException, not as another exception
            // type.
            Assert.Throws<InvalidDataException>(() => TerrariaWorld.Load(m_path));
        }

        [Fact]
        public void TheTablesKeepElementFramesAndGroundSolid()
        {
            foreach (var type in new[] { TileType.Sign, TileType.Chest, TileType.Pot, TileType.Door1, TileType.Tree, TileType.Plant, TileType.UndergroundJunglePlant, TileType.CorruptionPlant })
                Assert.True(TileHelper.IsFrameImportant(type), type.ToString());
            foreach (var type in new[] { TileType.Dirt, TileType.Stone, TileType.Grass, TileType.Sand, TileType.Mud, TileType.UndergroundJungleGrass, TileType.Copper })
                Assert.True(TileHelper.IsSolid(type) && !TileHelper.IsFrameImportant(type), type.ToString());
            // Sign is frame-important but not solid.
            Assert.False(TileHelper.IsSolid(TileType.Sign));

            // Because the tile gets a real type before Unknown, the assertion checks that Unknown
            // clears Active, not just that an untouched tile is inactive.
            var tile = new TerrariaWorld("T", 1, 1).Tiles[0, 0];
            tile.Type = TileType.Stone;
            tile.Type = TileType.Unknown;
            Assert.False(tile.Active);
        }
    }
}
