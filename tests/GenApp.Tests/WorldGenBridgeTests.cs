/*
 * Drives WorldGenBridge.Generate from a definition file to a world file in a temporary directory,
 * then either reloads the result with TerrariaWorld.Load to check its name and size, or checks
 * that a wrong root element is refused before any file is written. xUnit builds a fresh instance
 * per test, so each test gets its own directory, removed again in Dispose.
 */
using System;
using System.IO;
using cope;
using TerrariaWorldGen;
using Xunit;

namespace GenApp.Tests
{
    /// <summary>
    /// The window's generation path, from the map definition file to NAME.wld.
    /// </summary>
    public class WorldGenBridgeTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each instance's directory name is
        /// unique.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "genapp-" + Guid.NewGuid().ToString("N"));

        public WorldGenBridgeTests()
        {
            Directory.CreateDirectory(m_dir);
            Program.LogSystem = new LogSystem();
        }

        public void Dispose()
        {
            // Recursive delete, so any .wld written inside goes too.
            Directory.Delete(m_dir, true);
        }

        [Fact]
        public void GenerateWritesTheWorldFileOfTheShippedDefinition()
        {
            // The directory goes in with a trailing slash, and the world is then expected at that
            // directory plus the name and ".wld".
            WorldGenBridge.Generate(Definitions.ShippedPath, "Alpha", m_dir + "/", 800, 800, 1234);

            var world = TerrariaWorld.Load(Path.Combine(m_dir, "Alpha.wld"));
            Assert.Equal("Alpha", world.Name);
            Assert.Equal(800, world.TilesX);
            Assert.Equal(800, world.TilesY);
        }

        [Fact]
        public void GenerateRefusesAWrongRootNode()
        {
            string path = Path.Combine(m_dir, "wrong.xml");
            File.WriteAllText(path, "<Map />");

            var e = Assert.Throws<Exception>(() => WorldGenBridge.Generate(path, "Alpha", m_dir + "/", 800, 800, 1));
            Assert.Contains("'CopeTerrariaGen'", e.Message);
            // The refusal must come before writing, so no partial world is left behind.
            Assert.False(File.Exists(Path.Combine(m_dir, "Alpha.wld")));
        }
    }
}
