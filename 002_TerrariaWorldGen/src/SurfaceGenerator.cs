/*
 * Builds the world's surface in three passes. It splits the width into randomly chosen zones,
 * fills that width left to right with random terrain chunks sized to the space left, then adds
 * dirt walls behind exposed tiles. Zone and chunk kinds are picked by cumulative-weight draws from
 * lists that Load fills from XML, through factories keyed by lower-case type names. CurrentX,
 * LastSurfaceY and SurfaceLevel are shared progress state from which the Max* limits are derived,
 * and each pass resets them before its loop. Load must supply zones before GenerateSurface, and
 * PostGenerateSurface works on the zones that GenerateSurface laid out.
 */
#define LOG_ON

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TerrariaWorldGen.WorldChunks;
using TerrariaWorldGen.SurfaceZones;
using cope.Helper;

namespace TerrariaWorldGen
{
    public class SurfaceGenerator : IRandomProvider
    {
        #region Fields

        /// <summary>
        /// Factories keyed by lower-cased type name; Load looks up each XML child's type attribute
        /// here.
        /// </summary>
        private readonly Dictionary<string, Func<SurfaceChunkInfo>> m_chunkGenerators;
        private readonly Dictionary<string, Func<SurfaceZoneInfo>> m_zoneGenerators;

        /// <summary>
        /// Chunk infos in the order GenerateTerrain used them, exposed as LastChunks and cleared at
        /// the start of each terrain pass.
        /// </summary>
        private readonly Queue<SurfaceChunkInfo> m_lastChunks;

        private readonly List<SurfaceChunkInfo> m_chunkInfos;
        /// <summary>
        /// Zone kinds from the last Load; index 0 also serves as the fallback zone in
        /// GenerateZones.
        /// </summary>
        private readonly List<SurfaceZoneInfo> m_zoneInfo;
        /// <summary>
        /// Zones actually laid out, in left-to-right order, which GenerateTerrain relies on to find
        /// the zone under CurrentX.
        /// </summary>
        private readonly List<SurfaceZone> m_zones;
        #endregion

        #region Ctor

        internal SurfaceGenerator(WorldGenerator gen)
        {
            m_chunkInfos = new List<SurfaceChunkInfo>();
            m_zoneInfo = new List<SurfaceZoneInfo>();
            m_zones = new List<SurfaceZone>();

            m_chunkGenerators = new Dictionary<string, Func<SurfaceChunkInfo>>();
            m_zoneGenerators = new Dictionary<string, Func<SurfaceZoneInfo>>();

            m_lastChunks = new Queue<SurfaceChunkInfo>();
            WorldGen = gen;

            // Fraction of world height by which SurfaceLevel sits above world ZeroLevel; Load
            // overwrites it from MinLevel.
            SurfaceLevelPercentage = 0.02;

            // No zone kinds are added here, so m_zoneInfo stays empty until Load runs.
            AddStandardChunks();
            AddStandardGenerators();
            AddStandardZones();
        }
        #endregion

        #region Properties

        public WorldGenerator WorldGen
        {
            get;
            protected set;
        }

        internal int ZeroLevel
        {
            get { return WorldGen.ZeroLevel; }
        }

        internal int SkyLevel
        {
            get { return WorldGen.SkyLevel; }
        }
        internal int SurfaceLevel
        {
            get;
            set;
        }

        internal int LastSurfaceY
        {
            get;
            set;
        }

        internal int CurrentX
        {
            get;
            set;
        }

        internal int MaxChunkDepth
        {
            get
            {
                // Room between the current surface height and SurfaceLevel. For example, with
                // world ZeroLevel 400 and WorldHeight 1200, SurfaceLevel is 376, terrain starts at
                // 256, and the depth is 120.
                return SurfaceLevel - LastSurfaceY;
            }
        }

        internal int MaxChunkHeight
        {
            get
            {
                // Room between the current surface height and SkyLevel; it shrinks as LastSurfaceY
                // moves toward SkyLevel.
                return LastSurfaceY - SkyLevel;
            }
        }

        internal int MaxChunkWidth
        {
            get
            {
                // Width left to the right of CurrentX; both the zone pass and the terrain pass
                // advance CurrentX, so this limits zone widths and chunk widths alike.
                return WorldGen.WorldWidth - CurrentX;
            }
        }

        private int MaxZoneDepth
        {
            // For example a ZeroLevel of 400 gives zones a depth of 680.
            get { return (int)(1.7 * ZeroLevel); }
        }

        public double SurfaceLevelPercentage
        {
            get;
            set;
        }

        public IEnumerable<SurfaceChunkInfo> LastChunks
        {
            get { return m_lastChunks; }
        }

        public IEnumerable<SurfaceZone> LastZones
        {
            get { return m_zones; }
        }

        public Random Random
        {
            get
            {
                return WorldGen.Random;
            }
        }
        #endregion

        #region Methods

        #region Generate

        /// <summary>
        /// Keeps the chunks that fit the remaining width, height and depth and that the current
        /// zone accepts. A non-optional chunk skips those checks, but every candidate still has to
        /// pass CanBePlaced. Each kept chunk adds its weight multiplier times Weight to a running
        /// sum recorded in limits, and a uniform draw below that sum picks the first limit above
        /// it. With effective weights 2, 1 and 1 the limits are 2, 3 and 4, so a threshold of 2.5
        /// picks the second chunk.
        /// </summary>
        private SurfaceChunkInfo GetRandomSurfaceElement(SurfaceZone currentZone)
        {
            double weightSum = 0;
            var limits = new List<double>(m_chunkInfos.Count);
            var validChunks = new List<SurfaceChunkInfo>(m_chunkInfos.Count);

            foreach (var curChunk in m_chunkInfos)
            {
                if (curChunk.IsNonOptional ||
                    (curChunk.MinWidth <= MaxChunkWidth &&
                     curChunk.MinHeight <= MaxChunkHeight &&
                     curChunk.MinDepth <= MaxChunkDepth &&
                     currentZone.ZoneInfo.AcceptsChunk(curChunk)))
                {
                    if (curChunk.CanBePlaced(this))
                    {
                        validChunks.Add(curChunk);
                        weightSum += curChunk.GetWeightMultiplier(this) * curChunk.Weight;
                        limits.Add(weightSum);
                    }
                }
            }

            // No candidate carries positive weight; GenerateTerrain turns this null into an
            // exception.
            if (weightSum == 0)
                return null;

            double threshold = Random.NextDouble() * weightSum;
            int index = 0;
            foreach (var limit in limits)
            {
                if (limit > threshold)
                    return validChunks[index];
                index++;
            }
            return null;
        }

        private SurfaceZoneInfo GetRandomZone()
        {
            double weightSum = 0.0;
            var validZones = new List<SurfaceZoneInfo>(m_zoneInfo.Count);
            var limits = new List<double>(m_zoneInfo.Count);

            foreach (var curZone in m_zoneInfo)
            {
                // A negative MaxNum means no limit; otherwise a kind is offered only while fewer
                // than MaxNum zones of it were made in this pass.
                if (curZone.MaxNum < 0 || curZone.Count < curZone.MaxNum)
                {
                    // The kind's smallest width, as a share of world width, must still fit to the
                    // right of CurrentX.
                    if (curZone.MinWidthPercent * WorldGen.WorldWidth <= MaxChunkWidth)
                    {
                        weightSum += curZone.GetWeightMultiplier(this) * curZone.Weight;
                        limits.Add(weightSum);
                        validZones.Add(curZone);
                    }
                }
            }

            if (validZones.Count == 0 || weightSum == 0.0)
            {
                return null;
            }

            double threshold = Random.NextDouble() * weightSum;
            int index = 0;
            foreach (var limit in limits)
            {
                if (limit > threshold)
                    return validZones[index];
                index++;
            }
            return null;
        }

        internal void GenerateSurface(TerrariaWorld world)
        {
            WorldGen.Log("Starting surface generation");

            WorldGen.Status("Generating surface zones");
            GenerateZones(world);

            // For example, world ZeroLevel 400, WorldHeight 1200 and the default 0.02 give 400 -
            // 24 = 376.
            SurfaceLevel = (int)(world.ZeroLevel - (SurfaceLevelPercentage * WorldGen.WorldHeight));
            WorldGen.Log("Surface level set to " + SurfaceLevel);

            WorldGen.Status("Generating surface terrain");
            // The terrain pass reads both the laid-out zones and SurfaceLevel, so it must come
            // after both.
            GenerateTerrain(world);

            WorldGen.Status("Generating background");
            GenerateBackground(world);

            WorldGen.Log("Finished surface generation");
        }

        private void GenerateZones(TerrariaWorld world)
        {
            foreach (var zoneInfo in m_zoneInfo)
            {
                // Counts restart so that MaxNum limits apply per generation run.
                zoneInfo.Count = 0;
            }
            m_zones.Clear();

            CurrentX = 0;

            while (CurrentX < world.TilesX)
            {
                var zoneInfo = GetRandomZone();
                double width;
                // When no zone kind fits, the first kind gets the full world width, which the clip
                // below cuts to the remaining columns so the loop ends; m_zoneInfo must not be
                // empty, or indexing [0] throws.
                if (zoneInfo == null)
                {
                    width = 1.0;
                    zoneInfo = m_zoneInfo[0];
                }
                else
                {
                    width = Random.NextDouble(zoneInfo.MinWidthPercent, zoneInfo.MaxWidthPercent);
                }
                zoneInfo.Count++;
                // For example, a share of 0.25 on 4200 tiles gives 1050, cut to 600 when only 600
                // columns remain.
                int realWidth = (int)Math.Min(Math.Round(width * world.TilesX), MaxChunkWidth);
                m_zones.Add(zoneInfo.Make(this, CurrentX, 0, realWidth, MaxZoneDepth));
                CurrentX += realWidth;
            }
        }

        private void GenerateTerrain(TerrariaWorld world)
        {
            m_lastChunks.Clear();
            // Terrain starts 10% of world height above SurfaceLevel, for example 376 - 120 = 256
            // for a height of 1200.
            LastSurfaceY = (int)(SurfaceLevel - 0.1 * WorldGen.WorldHeight);

            int ind = 0;
            SurfaceZone zone = null;

            CurrentX = 0;
            while (CurrentX < world.TilesX)
            {
                SurfaceZone lastZone = zone;
                // Because m_zones is ordered by LeftX, this keeps the last zone that starts at or
                // left of CurrentX.
                foreach (var curZone in m_zones)
                {
                    if (CurrentX < curZone.LeftX)
                        break;
                    zone = curZone;
                }
                if (zone != lastZone)
                {
                    WorldGen.Log("Current zone: " + "\n" + zone.ToString(2));
                }
                SurfaceChunkInfo chunk = GetRandomSurfaceElement(zone);
                if (chunk == null)
                {
                    Exception ex = new Exception("Surface creation failed as there are no fitting chunks left.");
                    if (zone != null)
                        ex.Data["CurrentZone"] = '\n' + zone.ToString(4);
                    else
                        ex.Data["CurrentZone"] = "null";
                    ex.Data["MaxWidth"] = MaxChunkWidth;
                    ex.Data["MaxHeight"] = MaxChunkHeight;
                    ex.Data["MaxDepth"] = MaxChunkDepth;
                    WorldGen.Log(ex.GetInfoString());
                    throw ex;
                }

                int width, height, depth;
                chunk.GetDimensions(this, out width, out height, out depth);
                // The info object is reused across iterations, so its tile type is set to the
                // current zone's standard tile before each MakeChunk.
                chunk.TileType = zone.ZoneInfo.StandardTile;

                width = Math.Min(width, MaxChunkWidth);
                height = Math.Min(height, MaxChunkHeight);
                depth = Math.Min(depth, MaxChunkDepth);

                var realChunk = chunk.MakeChunk(this, width, height, depth);
                // Starting from the previous chunk's right-edge height, then adopting this chunk's
                // RightSurfaceY, keeps neighbouring chunks joined.
                realChunk.LeftSurfaceY = LastSurfaceY;
                WorldGen.Log("Generating surface chunk: " +
                             "\n\t\tindex: " + ind +
                             "\n\t\tx = " + CurrentX +
                             "\n\t\ty = " + LastSurfaceY +
                             "\n\t\twidth = " + width +
                             "\n\t\theight = " + height +
                             "\n\t\tdepth = " + depth +
                             "\n\t\tchunk gen info:" + '\n' + chunk.ToString(3) +
                             "\n\t\tchunk info:" + '\n' + realChunk.ToString(3));
                realChunk.Generate(world, CurrentX, SurfaceLevel);
                LastSurfaceY = realChunk.RightSurfaceY;

                // Advancing by the clipped width also shrinks MaxChunkWidth for the next pick.
                CurrentX += width;
                ind++;

                m_lastChunks.Enqueue(chunk);
            }

            // Rows from SurfaceLevel down to world ZeroLevel inclusive become dirt with dirt
            // walls, for example 400 - 376 + 1 = 25 rows.
            int bottom = world.ZeroLevel - SurfaceLevel + 1;
            world.Fill(0, SurfaceLevel, WorldGen.WorldWidth, bottom, TileType.Dirt, WallType.Dirt);
        }

        internal void PostGenerateSurface(TerrariaWorld world)
        {
            foreach (var zone in m_zones)
            {
                zone.GenerateSurface(world);
            }
        }
        private void GenerateBackground(TerrariaWorld world)
        {
            WorldGen.Log("Putting dirt behind the dirt");

            for (int x = 0; x < WorldGen.WorldWidth; x++)
            {
                // Rows from SurfaceLevel down already got dirt walls from the fill at the end of
                // GenerateTerrain, so only the rows above it are scanned.
                for (int y = SkyLevel; y < SurfaceLevel; y++)
                {
                    var tile = world.Tiles[x, y];
                    // Reserved and inactive tiles get no wall here; the others get one when
                    // ApplyToCellAndNeighbors returns true for the inactive-tile test.
                    if (!tile.Reserved && tile.Active)
                    {
                        if (world.Tiles.ApplyToCellAndNeighbors(x, y, t => !t.Active))
                            tile.WallType = WallType.Dirt;
                    }
                }
            }
        }
        #endregion

        #region Splitting

        /// <summary>
        /// Splits width into two parts whose sum is always width. It halves width, gives an odd
        /// leftover to a random side, then moves a random amount up to maxErrorPercentage of width
        /// from one part to the other. For width 101 the halves are 50 and 50, one becomes 51, and
        /// an err of 7 could then give 44 and 57.
        /// </summary>
        public void SplitWidth(int width, out int w1, out int w2, double maxErrorPercentage = 0.15)
        {
            w1 = w2 = width / 2;
            if ((width & 1) == 1)
            {
                if (Random.NextBool())
                    w1++;
                else
                    w2++;
            }
            // The truncation gives err a range from 0 up to the product, for example 0 to 15 for
            // width 101 and 0.15.
            int err = (int)(Random.NextDouble() * maxErrorPercentage * width);
            if (err > 0)
            {
                if (Random.NextBool())
                {
                    w1 -= err;
                    w2 += err;
                }
                else
                {
                    w1 += err;
                    w2 -= err;
                }
            }
        }
        #endregion

        #region Load / Save / Generators

        public void Load(XmlNode node)
        {
            SurfaceLevelPercentage = node.ReadDouble("MinLevel");

            m_chunkInfos.Clear();
            // Clearing and then re-adding keeps the edge-avoidance chunk as the first candidate
            // after every Load.
            AddStandardChunks();

            var cInfos = node.SelectSingleNode("Chunks");
            if (cInfos == null)
                throw new Exception("Failed to load Surface: No Chunks node found.");
            var chunkAlias = new HashSet<string>();
            foreach (XmlNode cInfo in cInfos.ChildNodes)
            {
                if (cInfo.Attributes == null || cInfo.Attributes["type"] == null)
                    throw new Exception("Failed to parse Surface Chunk: Found ChunkInfo without type attribute!");
                // Type names match case-insensitively because both registration and lookup
                // lower-case them.
                string type = cInfo.Attributes["type"].Value.ToLowerInvariant();
                Func<SurfaceChunkInfo> chunkFactory;
                if (!m_chunkGenerators.TryGetValue(type, out chunkFactory))
                    throw new Exception("Failed to parse Surface Chunk: Found ChunkInfo with unknown type attribute: " + type);

                var chunkInfo = chunkFactory();
                chunkInfo.Load(cInfo);

                var chunkAliasStr = string.Empty;

                if (cInfo.Attributes["alias"] != null)
                {
                    chunkAliasStr = cInfo.Attributes["alias"].Value.ToLowerInvariant();
                    // Only non-blank aliases must be unique; a missing alias becomes an empty
                    // string, and blank ones may repeat.
                    if (!string.IsNullOrWhiteSpace(chunkAliasStr) && chunkAlias.Contains(chunkAliasStr))
                        throw new Exception("Failed to parse Surface Chunk: Found duplicate alias: " + chunkAliasStr);
                    chunkAlias.Add(chunkAliasStr);
                }
                chunkInfo.Alias = chunkAliasStr;
                m_chunkInfos.Add(chunkInfo);
            }
            if (m_chunkInfos.Count == 0)
                throw new Exception("Failed to load Surface: No Chunks found.");

            var zoneInfos = node.SelectSingleNode("Zones");
            if (zoneInfos == null)
                throw new Exception("Failed to load Surface: No Zones node found.");
            m_zoneInfo.Clear();
            // The first child becomes the fallback zone that GenerateZones uses when no kind fits.
            foreach (XmlNode zInfo in zoneInfos.ChildNodes)
            {
                if (zInfo.Attributes == null || zInfo.Attributes["type"] == null)
                    throw new Exception("Failed to parse Surface Zone: Found ZoneInfo without type attribute!");
                string type = zInfo.Attributes["type"].Value.ToLowerInvariant();
                Func<SurfaceZoneInfo> zoneFactory;
                if (!m_zoneGenerators.TryGetValue(type, out zoneFactory))
                    throw new Exception("Failed to parse Surface Zone: Found ZoneInfo with unknown type attribute: " + type);

                // Zones loaded here replace those of an earlier Load.
                var zoneInfo = zoneFactory();
                zoneInfo.Load(zInfo);
                m_zoneInfo.Add(zoneInfo);
            }
            if (m_zoneInfo.Count == 0)
                throw new Exception("Failed to load Surface: No Zones found.");
        }

        /// <summary>
        /// Registers or replaces a chunk factory under the lower-cased name; name must not be null,
        /// since ToLowerInvariant is called on it.
        /// </summary>
        public void AddGenerator(string name, Func<SurfaceChunkInfo> factory)
        {
            if (factory == null)
                throw new ArgumentNullException("factory");
            m_chunkGenerators[name.ToLowerInvariant()] = factory;
        }

        private void AddStandardGenerators()
        {
            // Keys are lower case to match the lower-cased type attribute read in Load.
            m_chunkGenerators["cliff"] = CliffInfo.GetNewInstance;
            m_chunkGenerators["steepcliff"] = SteepCliffInfo.GetNewInstance;
            m_chunkGenerators["hill"] = HillSurfaceInfo.GetNewInstance;
            m_chunkGenerators["hole"] = HoleSurfaceInfo.GetNewInstance;
            m_chunkGenerators["jitter"] = JitterSurfaceInfo.GetNewInstance;
            m_chunkGenerators["mountain"] = MountainSurfaceInfo.GetNewInstance;
            m_chunkGenerators["slope"] = RandomSlopeInfo.GetNewInstance;
            m_chunkGenerators["steephole"] = SteepHoleSurfaceInfo.GetNewInstance;
        }

        private void AddStandardChunks()
        {
            m_chunkInfos.Add(EdgeAvoidanceSlopeInfo.Instance);
        }

        private void AddStandardZones()
        {
            m_zoneGenerators["grassland"] = GrassLandZoneInfo.GetNewInstance;
            m_zoneGenerators["desert"] = DesertZoneInfo.GetNewInstance;
            m_zoneGenerators["jungle"] = JungleZoneInfo.GetNewInstance;
        }

        /// <summary>
        /// Removes only chunk factories; zone factories and already loaded chunk infos stay.
        /// </summary>
        public void ClearGenerators()
        {
            m_chunkGenerators.Clear();
        }
        #endregion
        #endregion
    }
}
