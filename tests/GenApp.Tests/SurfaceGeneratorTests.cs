/*
 * Exercises the surface generator through WorldGenerator: a chunk type registered by name, the
 * Include and Exclude lists by which a zone accepts chunk aliases, the NotAfter and
 * AvoidClustering rules seen in the chunks of one generation, and SplitWidth. Fixed seeds make
 * each generated run repeat.
 */
using System;
using System.Linq;
using TerrariaWorldGen;
using TerrariaWorldGen.SurfaceZones;
using TerrariaWorldGen.WorldChunks;
using Xunit;

namespace GenApp.Tests
{
    /// <summary>
    /// Custom chunk types, and the rules by which the surface generator picks chunks and
    /// zones.
    /// </summary>
    public class SurfaceGeneratorTests
    {
        /// <summary>
        /// The smallest custom chunk type: a name, and a factory making a BasicSurface of the
        /// requested size with the info's tile type.
        /// </summary>
        private class PlainInfo : SurfaceChunkInfo
        {
            public override string Name => "Plain";

            public override SurfaceChunk MakeChunk(SurfaceGenerator gen, int width, int height, int depth)
            {
                return new BasicSurface(gen, width, height, depth) { TileType = TileType };
            }
        }

        [Fact]
        public void AddGeneratorRegistersAChunkTypeUntilClearGenerators()
        {
            // Renaming the chunk's type to Plain means the definition loads only while that name
            // is registered.
            var definition = Definitions.Parse(Definitions.Small(Definitions.Chunks.Replace("jitter", "Plain")));
            var gen = new WorldGenerator();
            gen.Surface.AddGenerator("Plain", () => new PlainInfo());

            gen.Load(definition);
            gen.Generate("A", 800, 800);
            // LastChunks holds the chunk infos that the last Generate placed.
            Assert.Contains(gen.Surface.LastChunks, c => c is PlainInfo);

            gen.Surface.ClearGenerators();
            // After ClearGenerators the same definition throws on Load, and the message gives the
            // type name in lower case.
            var e = Assert.Throws<Exception>(() => gen.Load(definition));
            Assert.Contains("unknown type attribute: plain", e.Message);
        }

        [Fact]
        public void AcceptsChunkPrefersTheWhitelistAndPassesBlankAliases()
        {
            Func<string, SurfaceZoneInfo> zone = attributes =>
            {
                var info = GrassLandZoneInfo.GetNewInstance();
                info.Load(Definitions.Parse("<Zone " + attributes + " />"));
                return info;
            };
            Func<string, SurfaceChunkInfo> chunk = alias =>
            {
                var info = JitterSurfaceInfo.GetNewInstance();
                info.Alias = alias;
                return info;
            };

            // With both lists, flat is accepted even though it also stands in Exclude. An alias
            // outside Include is refused, and so is the empty one.
            var both = zone("Include='flat, hill' Exclude='flat'");
            Assert.True(both.AcceptsChunk(chunk("flat")));
            Assert.False(both.AcceptsChunk(chunk("cliff")));
            Assert.False(both.AcceptsChunk(chunk("")));

            // With only Exclude, every other alias passes, a blank one too.
            var black = zone("Exclude='cliff'");
            Assert.False(black.AcceptsChunk(chunk("cliff")));
            Assert.True(black.AcceptsChunk(chunk("hill")));
            Assert.True(black.AcceptsChunk(chunk(" ")));
        }

        [Fact]
        public void GenerationFollowsNotAfterAndAvoidsClusters()
        {
            // either chunk alone would repeat itself often; together the rules make them alternate
            var chunks = Definitions.Chunks.Replace("/>", "AvoidClustering='true' />") +
                         "<Chunk type='slope' alias='slope' MinWidth='1' MaxWidth='30' MinHeight='5' MaxHeight='20' MinDepth='5' MaxDepth='20' NotAfter='Slope' />";
            // The slope chunk may not follow itself and the flat one avoids clustering. Seed 3
            // fixes the draw.
            var gen = Definitions.Loaded(Definitions.Parse(Definitions.Small(chunks)), 3);
            gen.Generate("A", 800, 800);

            var aliases = gen.Surface.LastChunks.Select(c => c.Alias).ToList();
            Assert.Contains("slope", aliases);
            // No two neighbouring chunks share an alias.
            for (int i = 1; i < aliases.Count; i++)
                Assert.NotEqual(aliases[i - 1], aliases[i]);

            // the zone placed last is all but ruled out for the next pick
            Assert.Equal(0.01, gen.Surface.LastZones.Last().ZoneInfo.GetWeightMultiplier(gen.Surface), 6);

            // a chunk not placed yet keeps its full weight while fewer than ten chunks stand
            var wide = Definitions.Loaded(Definitions.Parse(Definitions.Small(Definitions.Chunks.Replace("MinWidth='1' MaxWidth='40'", "MinWidth='1' MaxWidth='400'"))), 3);
            // Chunks up to 400 wide fill the 800-tile surface in fewer than ten pieces, as the
            // range check below asserts.
            wide.Generate("A", 800, 800);
            // A fresh info that was never placed, with no alias and only AvoidClustering set.
            var unplaced = JitterSurfaceInfo.GetNewInstance();
            unplaced.Load(Definitions.Parse("<Chunk AvoidClustering='true' />"));
            Assert.InRange(wide.Surface.LastChunks.Count(), 1, 9);
            Assert.Equal(1.0, unplaced.GetWeightMultiplier(wide.Surface));
        }

        [Fact]
        public void SplitWidthKeepsTheSum()
        {
            var gen = new WorldGenerator();
            gen.SetSeed(8);
            // For widths from 1 to 999, each of twenty draws must split into two parts that add
            // back to the width, so both parts lie between 0 and the width. Width 1 can only give
            // 0 and 1, in either order.
            foreach (var width in new[] { 1, 2, 21, 100, 999 })
            {
                for (int i = 0; i < 20; i++)
                {
                    int w1, w2;
                    gen.Surface.SplitWidth(width, out w1, out w2);
                    Assert.Equal(width, w1 + w2);
                    Assert.InRange(w1, 0, width);
                }
            }
        }
    }
}
