using System;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks
{
    /// <summary>
    /// An implementation of a <see cref="SurfaceChunk"/> that encapsulates a straight vertical cliff face.
    /// </summary>
    public class Cliff : SurfaceChunk
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Cliff"/> class.
        /// </summary>
        /// <param name="gen">The <see cref="WorldGenerator"/> used to generate the world.</param>
        /// <param name="width">The width of the <see cref="Cliff"/>.</param>
        /// <param name="height">The "height" of the <see cref="Cliff"/> since the y-axis is placed on the top of the
        /// world, the <paramref name="height"/> has to depict the the upward motion of the surface as the
        /// "height", as a larger y-value indicates nearby the ground.</param>
        /// <param name="uphill">A value indicating whether the cliff should ascend or descend.</param>
        public Cliff(SurfaceGenerator gen, int width, int height, bool uphill)
            : base(gen, width, uphill ? height : 0, uphill ? 0 : height)
        {
            IsUpHill = uphill;
            // Thickness is chosen at random here. A middle cliff overrides it afterwards.
            IsThickAtTop = RandomExt.NextBool(WorldGen.Random);
            FillDown = true;
        }

        /// <summary>
        /// Gets the name of this <see cref="Cliff"/> chunk.
        /// </summary>
        public override string Name
        {
            get { return "Cliff"; }
        }

        /// <summary>
        /// Gets a value indicating whether the slope is uphill or downhill.
        /// </summary>
		[PrintValue]
        public bool IsUpHill { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the chunk is thick at the top side.
        /// </summary>
		[PrintValue]
        public bool IsThickAtTop { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the chunk should be filled down after the jitter is done.
        /// </summary>
		[PrintValue]
        public bool FillDown { get; private set; }

        /// <summary>
        /// Gets or sets the jitter factor which defines how "thick" the chunk is.
        /// </summary>
		[PrintValue]
        public double JitterFactor { get; set; }

        /// <summary>
        /// Gets the height of this <see cref="Cliff"/> chunk.
        /// </summary>
        public int CliffHeight
        {
            get
            {
                return IsUpHill ? Height : Depth;
            }
        }

        /// <summary>
        /// Adds this <see cref="Cliff"/> to the given world in the specified location.
        /// </summary>
        /// <param name="world">A <see cref="TerrariaWorld"/> instance describes the world to generate.</param>
        /// <param name="leftLimitX">The starting x-coordinate to place the top-side of the cliff here.</param>
        /// <param name="startY">The starting y-coordinate to place the bottom-side of the cliff here.</param>
        public override void Generate(TerrariaWorld world, int leftLimitX, int startY)
        {
            // generate the wall
            VerticalWall wall = new VerticalWall(WorldGen, Width, CliffHeight, IsUpHill);
            if (IsThickAtTop)
            {
                // The dominant direction gets about 0.35 and the other about 0.15, each scaled by
                // 80 to 120 percent of JitterFactor. A large JitterFactor can push these past 1.
                wall.ChanceToMoveIn = 0.35 * RandomExt.NextDouble(WorldGen.Random, JitterFactor * 0.8, JitterFactor * 1.2);
                wall.ChanceToMoveOut = 0.15 * RandomExt.NextDouble(WorldGen.Random, JitterFactor * 0.8, JitterFactor * 1.2);
            }
            else
            {
                wall.ChanceToMoveOut = 0.35 * RandomExt.NextDouble(WorldGen.Random, JitterFactor * 0.8, JitterFactor * 1.2);
                wall.ChanceToMoveIn = 0.15 * RandomExt.NextDouble(WorldGen.Random, JitterFactor * 0.8, JitterFactor * 1.2);
            }

            // set wall values
            wall.OverrideExistingBlocks = OverrideExistingBlocks;
            wall.TileType = TileType;
            wall.WallType = WallType;
            wall.LeftSurfaceY = LeftSurfaceY;
            wall.Generate(world, leftLimitX, startY);

            // update values to cliff
            int newRightLimitY = wall.RightSurfaceY;

            // fill area between if needed
            if (!IsThickAtTop)
            {
                // make sure we have some chance of a fill between
                if (RandomExt.NextBool(WorldGen.Random, 1))
                {
                    int x = (int)(0.85 * Width);
                    // The inner cliff's height is 20 to 40 percent of CliffHeight, but never less
                    // than its width, which is 85 percent of this cliff's width.
                    int y = (int)Math.Max(
                        RandomExt.NextDouble(WorldGen.Random, 0.2, 0.4) * CliffHeight,
                        x);

                    var middle = new Cliff(
                        WorldGen,
                        x,
                        y,
                        IsUpHill);

                    // The inner cliff is forced thick at the top, so it cannot spawn another inner
                    // cliff. It does not fill down, because this cliff handles the fill.
                    middle.IsThickAtTop = true;
                    middle.FillDown = false;
                    middle.LeftSurfaceY = IsUpHill
                        ? newRightLimitY + y
                        : LeftSurfaceY;

                    middle.TileType = TileType;
                    middle.WallType = WallType;

                    int leftLimit = IsUpHill
                        ? (leftLimitX + Width - x)
                        : leftLimitX;

                    middle.Generate(world, leftLimit, startY);
                }
            }

            // set values
            RightSurfaceY = newRightLimitY;

            // fill below
            if (FillDown)
            {
                int height;
                if (IsUpHill)
                {
                    // The fill height is measured from startY to the lower of the two surfaces. An
                    // uphill cliff is lowest on its left, and a downhill cliff is lowest on its
                    // right.
                    height = LeftSurfaceY - startY;
                }
                else
                {
                    height = RightSurfaceY - startY;
                }

                if (OverrideExistingBlocks)
                {
                    world.Fill(leftLimitX, startY, Width, height, TileType);
                }
                else
                {
                    world.FillIfEmpty(leftLimitX, startY, Width, height, TileType);
                }
            }
        }
    }
}
