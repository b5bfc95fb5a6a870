using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks
{
    /// <summary>
    /// An abstract implementation of a <see cref="ChunkInfo{TChunk,TGenerator}"/> that defines a chunk of the world.
    /// </summary>
    public abstract class SurfaceChunkInfo : ChunkInfo<SurfaceChunk, SurfaceGenerator>
    {
        private readonly HashSet<string> m_notAfterAlias = new HashSet<string>();

        /// <summary>
        /// Gets a value indicating whether the chunk should not be clustered in chunks of the same type.
        /// </summary>
		[PrintValue]
        public bool AvoidClustering { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether this chunk's placement should be regularly spaced.
        /// </summary>
		[PrintValue]
        public bool RegularPlacement { get; protected set; }

        /// <summary>
        /// Gets the alias for this chunk info object which can be used in the NotAfter property of other chunk
        /// info objects.
        /// </summary>
		[PrintValue]
        public string Alias { get; set; }

        /// <summary>
        /// Gets a value indicating whether this surface chunk is not optional in the world generation or not.
        /// </summary>
        public bool IsNonOptional { get; protected set; }

        /// <summary>
        /// Gets the width of the chunk that should be generated.
        /// </summary>
        /// <param name="gen">The world generator that is being used to generate the world.</param>
        public override int GetWidth(SurfaceGenerator gen)
        {
            // The bounds are 0 and the generator's MaxChunkWidth, narrowed further by this info's
            // own MinWidth and MaxWidth.
            return GetWidth(gen, 0, gen.MaxChunkWidth);
        }

        /// <summary>
        /// Gets the width of the chunk that should be generated.
        /// </summary>
        /// <param name="gen">The world generator that is being used to generate the world.</param>
        /// <param name="min">The lower limit that defines the minimum for the width.</param>
        /// <param name="max">The upper limit that defines the maximum for the width.</param>
        protected int GetWidth(SurfaceGenerator gen, int min, int max)
        {
            // If the configured range lies completely outside [min, max], the value returns the
            // nearer caller limit instead of sampling. For example, max 10 with MinWidth 45
            // returns 10.
            if (max < MinWidth)
            {
                return max;
            }
            if (min > MaxWidth)
            {
                return min;
            }
            // The sample is drawn from the overlap of the two ranges, and the result is truncated
            // to an int.
            return (int)gen.GetRandomValue(
                Math.Max(min, MinWidth), 
                Math.Min(max, MaxWidth), 
                WidthDistribution);
        }

        /// <summary>
        /// Gets the height of the chunk that should be generated.
        /// </summary>
        /// <param name="gen">The world generator that is being used to generate the world.</param>
        public override int GetHeight(SurfaceGenerator gen)
        {
            return GetHeight(gen, 0, gen.MaxChunkHeight);
        }

        /// <summary>
        /// Gets the height of the chunk that should be generated.
        /// </summary>
        /// <param name="gen">The world generator that is being used to generate the world.</param>
        /// <param name="min">The lower limit that defines the minimum for the height.</param>
        /// <param name="max">The upper limit that defines the maximum for the height.</param>
        protected int GetHeight(SurfaceGenerator gen, int min, int max)
        {
            // This follows the same rule as width. A range that lies outside [min, max] returns
            // the nearer limit.
            if (max < MinHeight)
            {
                return max;
            }
            if (min > MaxHeight)
            {
                return min;
            }
            return (int)gen.GetRandomValue(
                Math.Max(min, MinHeight), 
                Math.Min(max, MaxHeight), 
                HeightDistribution);
        }

        /// <summary>
        /// Gets the depth of the chunk that should be generated.
        /// </summary>
        /// <param name="gen">The world generator that is being used to generate the world.</param>
        public override int GetDepth(SurfaceGenerator gen)
        {
            return GetDepth(gen, 0, gen.MaxChunkDepth);
        }

        /// <summary>
        /// Gets the depth of the chunk that should be generated.
        /// </summary>
        /// <param name="gen">The world generator that is being used to generate the world.</param>
        /// <param name="min">The lower limit that defines the minimum for the depth.</param>
        /// <param name="max">The upper limit that defines the maximum for the depth.</param>
        protected int GetDepth(SurfaceGenerator gen, int min, int max)
        {
            // This follows the same rule as width. A range that lies outside [min, max] returns
            // the nearer limit.
            if (max < MinDepth)
            {
                return max;
            }
            if (min > MaxDepth)
            {
                return min;
            }
            return (int)gen.GetRandomValue(
                Math.Max(min, MinDepth), 
                Math.Min(max, MaxDepth), 
                DepthDistribution);
        }

        /// <summary>
        /// Gets a value indicating whether this chunk info can be placed after the last placed chunk or not.
        /// </summary>
        /// <param name="gen">The <see cref="WorldGenerator"/> that is being used to generate the world.</param>
        public override bool CanBePlaced(SurfaceGenerator gen)
        {
            // No chunk has been placed yet, so nothing can violate a NotAfter rule.
            int count = gen.LastChunks.Count();
            if (count == 0)
            {
                return true;
            }

            if (m_notAfterAlias.Count > 0)
            {
                var last = gen.LastChunks.Last();
                // Only the most recently placed chunk is checked. The aliases were lower-cased at
                // load, so Alias must be lower case for a match to occur.
                if (m_notAfterAlias.Contains(last.Alias))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the multiplier that is used to modify the canonical selection weight using the position of the
        /// chunk as defined by the lastChunkPositions parameter. Not all implementations choose to use this property.
        /// </summary>
        /// <param name="gen">The <see cref="WorldGenerator"/> that is being used to generate the world.</param>
        public override double GetWeightMultiplier(SurfaceGenerator gen)
        {
            // idxOfThis is -1 when this info does not appear among the last chunks.
            int idxOfThis = gen.LastChunks.LastIndex(t => t == this);
            int count = gen.LastChunks.Count();

            if (count == 0)
            {
                return 1.0;
            }

            // The general rule of thumb here is that we allow a regular spacing of at most
            // 20 chunks between regular chunks.
            if (RegularPlacement && idxOfThis == -1)
            {
                // How "close" are we to being too far from the last individual?
                if (count <= 20)
                {
                    return 1.0;
                }

                // The boost grows by 0.1 for every chunk past 20 since this one last appeared.
                // With 25 chunks it is 1.5, and there is no cap.
                return 1.0 + ((count - 20) * 0.1);
            }

            else if (AvoidClustering && idxOfThis >= 0 && idxOfThis >= count - 10)
            {
                int dist = count - idxOfThis;
                // dist is the number of chunks since this one's last appearance, from 1 to 10. The
                // weight drops to 0 right after it appears (dist 1) and recovers to 0.9 at dist
                // 10.
                return 1.0 - ((11 - dist) * 0.1);
            }

            return 1.0;
        }

        /// <summary>
        /// Calculates the actual size a chunk defined by this chunk info should have. This will be used in the
        /// process of calculating composite chunks and provides the ability to randomly vary these chunks of chunk.
        /// </summary>
        /// <param name="gen">The <see cref="WorldGenerator"/> that is being used to generate the world.</param>
        /// <param name="height">The height of the chunk to make.</param>
        /// <param name="depth">The depth of the chunk to make.</param>
        /// <param name="width">The width of the chunk to make.</param>
        public virtual void GetDimensions(SurfaceGenerator gen, out int width, out int height, out int depth)
        {
            // Each dimension is drawn independently within the generator's default limits.
            width = GetWidth(gen);
            height = GetHeight(gen);
            depth = GetDepth(gen);
        }

        /// <summary>
        /// Converts the attributes of the specified <see cref="XmlNode"/> into this chunk info instance.
        /// </summary>
        /// <param name="n">The node containing attributes that describe this instance.</param>
        public override void Load(XmlNode n)
        {
            // The base values load first so that settings specific to this chunk are layered on
            // top of them.
            base.Load(n);

            AvoidClustering = n.ReadBool("AvoidClustering", false);
            RegularPlacement = n.ReadBool("RegularPlacement", false);

            string notAfter = n.ReadString("NotAfter", string.Empty);
            if (!string.IsNullOrWhiteSpace(notAfter))
            {
                // NotAfter is a comma-separated list of aliases. Each entry is lower-cased and
                // trimmed, and duplicates collapse in the set.
                notAfter = notAfter.ToLowerInvariant();
                var aliases = notAfter.Split(StringSplitOptions.RemoveEmptyEntries, ',');
                foreach (var alias in aliases)
                {
                    m_notAfterAlias.Add(alias.Trim());
                }
            }
        }
    }
}
