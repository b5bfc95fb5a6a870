using System;
using cope;

namespace TerrariaWorldGen.WorldChunks
{
    /// <summary>
    /// An implementation of a <see cref="SurfaceChunk"/> that takes the form of a sine wave.
    /// </summary>
    public class SineSlope : SurfaceChunk
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SineSlope"/> class.
        /// </summary>
        /// <param name="gen">The <see cref="WorldGenerator"/> used to generate the world.</param>
        /// <param name="width">The width of the <see cref="SineSlope"/>.</param>
        /// <param name="height">The "height" of the <see cref="SineSlope"/> since the y-axis is placed on the top of
        /// the world, the <paramref name="height"/> has to depict the the upward motion of the surface as the
        /// "height", as a larger y-value indicates nearby the ground.</param>
        /// <param name="isUphill">A value indicating whether the height should limit from the left or the right.</param>
        public SineSlope(SurfaceGenerator gen, int width, int height, bool isUphill)
            : base(gen, width, isUphill ? height : 0, isUphill ? 0 : height)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the slope is uphill (gets thinner) or downhill (gets thicker) towards
        /// right.
        /// </summary>
		[PrintValue]
        public bool IsUphill
        {
            // The constructor stores height only when isUphill is true and stores depth otherwise,
            // so a positive Height is what identifies an uphill slope.
            get { return Height > 0; }
        }

        /// <summary>
        /// Gets the name of this <see cref="SineSlope"/> chunk.
        /// </summary>
        public override string Name
        {
            get { return "Sine slope"; }
        }

        /// <summary>
        /// Adds this <see cref="SineSlope"/> chunk to the world specified on the specified x- and y- coordinates.
        /// </summary>
        /// <param name="world">The <see cref="TerrariaWorld"/> to modify.</param>
        /// <param name="leftLimitX">The x-coordinate that defines the start of this chunk.</param>
        /// <param name="startY">The y-coordinate that describes where the bottom of this chunk is placed.</param>
        public override void Generate(TerrariaWorld world, int leftLimitX, int startY)
        {
            // With mult = PI / Width, i running from 0 to Width sweeps the cosine through half a
            // period, which is one smooth rise or fall.
            double mult = Math.PI / Width;
            int y = LeftSurfaceY;
            for (int i = 0; i < Width; ++i)
            {
                if (IsUphill)
                {
                    // The result is an offset from 0 to Height: about 0 at i = 0, since cos(PI) is
                    // -1, and it approaches Height at the right edge. With Height 10 and i = Width
                    // / 2 it gives 5.
                    y = (int)Math.Round(Math.Cos((Width - i) * mult) * Height / 2) + (Height / 2);
                }
                else
                {
                    // The result is an offset from 0 down to -Depth: 0 at i = 0, and it approaches
                    // -Depth at the right edge.
                    y = (int)Math.Round(Math.Cos(mult * i) * Depth / 2)
                                 - (Depth / 2);
                }
                y = LeftSurfaceY - y;
                // This clamps rounding drift so the surface never goes above LeftSurfaceY - Height
                // or below LeftSurfaceY + Depth.
                y = y.Limit(LeftSurfaceY - Height, LeftSurfaceY + Depth);

                int x = i + leftLimitX;
                int fillHeight = startY - y;

                if (OverrideExistingBlocks)
                {
                    world.Fill(x, y, 1, fillHeight, TileType);
                }
                else
                {
                    world.FillIfEmpty(x, y, 1, fillHeight, TileType);
                }
            }

            if (IsUphill)
            {
                // Width 0 skips the loop, but the right surface is still moved by the full height
                // or depth.
                RightSurfaceY = LeftSurfaceY - Height;
            }
            else
            {
                RightSurfaceY = LeftSurfaceY + Depth;
            }
        }
    }
}
