using System;
using System.Xml;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks
{
    /// <summary>
    /// An implementation of a <see cref="SurfaceChunkInfo"/> class that defines a cliff.
    /// </summary>
    public class CliffInfo : SurfaceChunkInfo
    {
        private CliffInfo()
        {
            MinWidth = 15;
            MaxWidth = 25;
            MinHeight = 15;
            MaxHeight = 100;
            MinDepth = 15;
            MaxDepth = 100;
            JitterFactor = 1;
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
            var chunk = new MultiSurfaceChunk(gen);

            // The direction is random unless one dimension is 0. A height of 0 forces a descent,
            // and a depth of 0 forces an ascent.
            bool uphill = RandomExt.NextBool(gen.Random);

            if (height == 0)
            {
                uphill = false;
            }
            else if (depth == 0)
            {
                uphill = true;
            }

            int dimension = uphill ? height : depth;
            // The offset is 5 to 10 percent of the cliff height, and it is split off to flat
            // surfaces on each side. With dimension 40 the offset is 2 to 4.
            int offset = (int)(RandomExt.NextDouble(gen.Random, 0.05, 0.1) * dimension);
            // The lead-in is about a quarter of the width, plus or minus 10 percent.
            int otherWidth = (int)(width * 0.25 * RandomExt.NextDouble(gen.Random, 0.9, 1.1));
            var slope = new BasicSurface(
                gen,
                otherWidth,
                offset,
                offset)
            {
                ChanceToGoDown = 0.1,
                ChanceToGoUp = 0.1
            };

            // The cliff takes about half of what remains, and slope2 gets the rest. The three
            // widths therefore sum to the full width, as long as their sum does not exceed it.
            int cliffWidth = (int)((width - otherWidth) * 0.5 * RandomExt.NextDouble(gen.Random, 0.9, 1.1));
            var cliff = new Cliff(
                gen,
                cliffWidth,
                dimension - offset,
                uphill)
            {
                JitterFactor = JitterFactor
            };

            // The offset goes to whichever side completes the climb or descent. Together with the
            // cliff's dimension - offset, the parts total the full dimension.
            var slope2 = new BasicSurface(
                gen,
                width - cliffWidth - otherWidth,
                uphill ? 0 : offset,
                uphill ? offset : 0)
            {
                ChanceToGoDown = 0.1,
                ChanceToGoUp = 0.1
            };

            // All three parts inherit this info's tile and wall types.
            slope.TileType = cliff.TileType = slope2.TileType = TileType;
            slope.WallType = cliff.WallType = slope2.WallType = WallType;

            chunk.Add(slope, cliff, slope2);

            return chunk;
        }

        /// <summary>
        /// Gets the name of this <see cref="CliffInfo"/> chunk.
        /// </summary>
        public override string Name
        {
            get { return "Cliff"; }
        }

        /// <summary>
        /// Gets or sets the jitter factor which controls how "thick" the chunk is.
        /// </summary>
		[PrintValue]
        public double JitterFactor { get; set; }

        /// <summary>
        /// Converts the specified <see cref="XmlNode"/> into this <see cref="CliffInfo"/> instance.
        /// </summary>
        /// <param name="node">The node containing attributes that describe this instance.</param>
        public override void Load(XmlNode node)
        {
            base.Load(node);
            JitterFactor = node.ReadDouble("JitterFactor", 1.0);
        }

        /// <summary>
        /// Creates a new clean instance of the <see cref="CliffInfo"/> class.
        /// </summary>
        public static CliffInfo GetNewInstance()
        {
            return new CliffInfo();
        }
    }
}
