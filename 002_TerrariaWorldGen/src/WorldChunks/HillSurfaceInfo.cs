using System;
using System.Xml;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks
{
    /// <summary>
    /// An implementation of a <see cref="SurfaceChunkInfo"/> class that defines a chunk of world that has a hill.
    /// </summary>
    public class HillSurfaceInfo : SurfaceChunkInfo
    {
        private readonly SlopeSelector m_slopeSelector;

        /// <summary>
        /// Initializes a new instance of the <see cref="HillSurfaceInfo"/> class.
        /// </summary>
        protected HillSurfaceInfo()
        {
            // These defaults stand only until Load runs, because the base Load overwrites every
            // bound with 0 when the attribute is missing.
            MinWidth = 45;
            MaxWidth = 100;
            MinHeight = 5;
            MaxHeight = 25;

            m_slopeSelector = new SlopeSelector();
        }

        /// <summary>
        /// Gets the overall maximum height variance of both of the inputs of the hill.
        /// </summary>
        public double MaxHeightVariance { get; protected set; }

        /// <summary>
        /// Gets the overall minimum height variance of both of the inputs of the hill.
        /// </summary>
        public double MinHeightVariance { get; protected set; }

        /// <summary>
        /// Gets the name of this chunk implementation.
        /// </summary>
        public override string Name
        {
            get { return "Hill"; }
        }

        /// <summary>
        /// Converts the specified <see cref="XmlNode"/> into this <see cref="HillSurfaceInfo"/> instance.
        /// </summary>
        /// <param name="n">The node containing attributes that describe this instance.</param>
        public override void Load(XmlNode n)
        {
            base.Load(n);
            m_slopeSelector.Load(n);

            // The variances are fractions of the height. The maximum is kept within [0, 1], and
            // the minimum is kept within [0, max].
            MaxHeightVariance = n.ReadDouble("MaxHeightVariance", 0.1).Limit(0.0, 1.0);
            MinHeightVariance = n.ReadDouble("MinHeightVariance", 0.0).Limit(0.0, MaxHeightVariance);
        }

        /// <summary>
        /// Creates a new <see cref="SurfaceChunk"/> instance that corresponds to the <see cref="SurfaceChunkInfo"/>
        /// instance used to create this instance.
        /// </summary>
        /// <param name="gen">The gen which will be using the resulting <see cref="SurfaceChunk"/> to generate the 
        /// world.</param>
        /// <param name="width">The preferred width of the <see cref="SurfaceChunk"/> instance.</param>
        /// <param name="height">The preferred height of the <see cref="SurfaceChunk"/> instance.</param>
        /// <param name="depth">The preferred depth of the <see cref="SurfaceChunk"/> instance.</param>
        public override SurfaceChunk MakeChunk(SurfaceGenerator gen, int width, int height, int depth)
        {
            int currentWidth;
            int otherWidth;
            // The width is split between the rising and falling halves, with 0.15 passed through
            // to SplitWidth.
            gen.SplitWidth(width, out currentWidth, out otherWidth, 0.15);

            // The height is reduced by a random fraction. With height 20 and a variance of 0.1, it
            // becomes 18. Each side is drawn separately, so the two flanks can differ.
            int variedHeight = (int)(height - (height * RandomExt.NextDouble(gen.Random, MinHeightVariance, MaxHeightVariance)));
            var uphillSlope = m_slopeSelector.MakeSlope(
                gen,
                currentWidth,
                variedHeight,
                true,
                TileType);

            variedHeight = (int)(height - (height * RandomExt.NextDouble(gen.Random, MinHeightVariance, MaxHeightVariance)));
            var downhillSlope = m_slopeSelector.MakeSlope(
                gen,
                otherWidth,
                variedHeight,
                false,
                TileType);

            var chunk = new MultiSurfaceChunk(gen);
            // The order matters: the uphill slope comes first, then the downhill one, which forms
            // a peak.
            chunk.Add(uphillSlope, downhillSlope);

            return chunk;
        }

        /// <summary>
        /// Creates a new clean instance of the <see cref="HillSurfaceInfo"/> class.
        /// </summary>
        public static HillSurfaceInfo GetNewInstance()
        {
            return new HillSurfaceInfo();
        }
    }
}
