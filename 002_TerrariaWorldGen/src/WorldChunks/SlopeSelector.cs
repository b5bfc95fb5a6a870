/*
 * Picks one slope shape at random, with equal chance, among the kinds whose Use flags are set, and
 * builds it as a SurfaceChunk of the requested tile type. Load reads the flags from XML, and each
 * defaults to true.
 */
using cope.Helper;
using System;
using System.Xml;

namespace TerrariaWorldGen.WorldChunks
{
    public class SlopeSelector
    {
        #region Properties

        public bool UseJitterSlope
        {
            get;
            set;
        }

        public bool UseSineSlope
        {
            get;
            set;
        }

        public bool UseGaussSlope
        {
            get;
            set;
        }

        public bool UseRampSlope
        {
            get;
            set;
        }

        public bool UseEllipticSlope
        {
            get;
            set;
        }

        #endregion

        #region Methods

        private int GetNumSlopeTypes()
        {
            int result = 0;
            if (UseJitterSlope)
                result++;
            if (UseSineSlope)
                result++;
            if (UseGaussSlope)
                result++;
            if (UseRampSlope)
                result++;
            if (UseEllipticSlope)
                result++;
            return result;
        }

        public SurfaceChunk MakeSlope(SurfaceGenerator gen, int width, int height, bool upHill, TileType tile)
        {
            SurfaceChunk result;
            int cur = 0;
            // r indexes the enabled kinds only. With no flag set, Next(0) returns 0, no branch
            // matches, and an EllipseSlope is built.
            int r = gen.Random.Next(GetNumSlopeTypes());

            // Because && short-circuits, cur advances only past enabled kinds, so with only jitter
            // and ramp enabled, r = 1 selects the ramp. The ramp test compares without
            // incrementing, and elliptic takes the remaining index through else.
            if (UseJitterSlope && r == cur++)
            {
                // The jitter step is 1 to 4, signed by direction, because the upper bound 5 is
                // exclusive.
                result = new Slope(gen, width, height, (upHill ? 1 : -1) * gen.Random.Next(1, 5));
            }
            else if (UseSineSlope && r == cur++)
            {
                result = new SineSlope(gen, width, height, upHill);
            }
            else if (UseGaussSlope && r == cur++)
            {
                result = new GaussSlope(gen, width, height, upHill);
            }
            else if (UseRampSlope && r == cur)
            {
                result = new Ramp(gen, width, height, upHill);
            }
            else
            {
                result = new EllipseSlope(gen, width, height, upHill);
            }

            result.TileType = tile;
            return result;
        }

        public void Load(XmlNode node)
        {
            UseJitterSlope = node.ReadBool("UseJitterSlope", true);
            UseSineSlope = node.ReadBool("UseSineSlope", true);
            UseGaussSlope = node.ReadBool("UseGaussSlope", true);
            UseRampSlope = node.ReadBool("UseRampSlope", true);
            UseEllipticSlope = node.ReadBool("UseEllipticSlope", true);
        }

        #endregion
    }
}
