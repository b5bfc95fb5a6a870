using System;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks
{
    /// <summary>
    /// An implementation of a <see cref="SurfaceChunk"/> class that provides a generation of a "vertical wall".
    /// </summary>
    public class VerticalWall : SurfaceChunk
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalWall"/> class.
        /// </summary>
        /// <param name="width">The width of the <see cref="VerticalWall"/>.</param>
        /// <param name="gen">The <see cref="WorldGenerator"/> used to generate the world.</param>
        /// <param name="height">The "height" of the <see cref="VerticalWall"/> since the y-axis is placed on the top of
        /// the world, the <paramref name="height"/> has to depict the the upward motion of the surface as the
        /// "height", as a larger y-value indicates nearby the ground.</param>
        /// <param name="isUpHill">A value indicating whether the height should limit from the left or the right.</param>
        public VerticalWall(SurfaceGenerator gen, int width, int height, bool isUpHill)
            : base(gen, width, isUpHill ? height : 0, isUpHill ? 0 : height)
        {
            InitValues();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalWall"/> class.
        /// </summary>
        /// <param name="gen">The <see cref="WorldGenerator"/> used to generate the world.</param>
        public VerticalWall(SurfaceGenerator gen) : base(gen)
        {
            InitValues();
        }

        /// <summary>
        /// Every move defaults to exactly 1 tile with a 10 percent chance in each direction. Both
        /// constructors call this.
        /// </summary>
        private void InitValues()
        {
            // default values
            MinimumIn = 1;
            MinimumOut = 1;
            MaximumIn = 1;
            MaximumOut = 1;
            ChanceToMoveIn = 0.1;
            ChanceToMoveOut = 0.1;
            SingleBlockAvoidance = true;
        }

        /// <summary>
        /// Gets the name of this chunk.
        /// </summary>
        public override string Name
        {
            get { return "Vertical wall"; }
        }

        /// <summary>
        /// Gets a value indicating whether the slope is uphill (the snails will shart from left and get thicker) or downhill
        /// (the snails will start from the right and get thinner).
        /// </summary>
		[PrintValue]
        public bool IsUpHill
        {
            get { return Height > 0; }
        }

        /// <summary>
        /// Gets or sets the chance that the next tiles will move toward the start of this chunk.
        /// </summary>
		[PrintValue]
        public double ChanceToMoveIn { get; set; }

        /// <summary>
        /// Gets or sets the chance that the next tiles will move toward the end of this chunk.
        /// </summary>
		[PrintValue]
        public double ChanceToMoveOut { get; set; }

        /// <summary>
        /// Gets the minimum tiles to move towards the beginning of this chunk.
        /// </summary>
		[PrintValue]
        public int MinimumIn { get; set; }

        /// <summary>
        /// Gets the minimum tiles to move towards the end of this chunk.
        /// </summary>
		[PrintValue]
        public int MinimumOut { get; set; }

        /// <summary>
        /// Gets or sets the maximum tiles to move towards the beginning of this chunk.
        /// </summary>
		[PrintValue]
        public int MaximumIn { get; set; }

        /// <summary>
        /// Gets or sets the maximum tiles to move towards the end of this chunk.
        /// </summary>
		[PrintValue]
        public int MaximumOut { get; set; }

        /// <summary>
        /// Gets a value indicating whether the <see cref="VerticalWall"/> should be thick in the top-side of the 
        /// generated world or not.
        /// </summary>
		[PrintValue]
        public bool IsThickAtTop { get; set; }

        /// <summary>
        /// Gets or sets the minumum snails count before jitter. If this value is less than or equal 0, it
        /// indicates that the jitter occurs everytime.
        /// </summary>
		[PrintValue]
        public int MinimumBlocksBeforeJitter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the big gaps of snail movements should be avoided or not.
        /// This includes sequences such as "IN-<-2->-IN-" or "OUT->-2-<-OUT", where the movements of two
        /// blocks will not occur sequentially. This is usually not a desired behaviour as the two snails
        /// moving sequentially will intersect eachover at some point in the next generation, the only exception
        /// to this is when a boundary of the generation is reached.
        /// </summary>
		[PrintValue]
        public bool SingleBlockAvoidance { get; set; }

        /// <summary>
        /// Generates this <see cref="VerticalWall"/> in the <see cref="TerrariaWorld"/> instance specified on the
        /// specified x- and y-coordinates.
        /// </summary>
        /// <param name="world">The <see cref="TerrariaWorld"/> to modify.</param>
        /// <param name="leftLimitX">The x-coordinate that defines the start of the beginning of this
        /// <see cref="VerticalWall"/>.</param>
        /// <param name="startY">The y-coordinate that describes where the bottom (not the y=0, but the near-bottom of
        /// the world) of this <see cref="VerticalWall"/> subsists.</param>
        public override void Generate(TerrariaWorld world, int leftLimitX, int startY)
        {
            // set initials
            int x; // I's x-coordinates
            int otherX; // O's x-coordinates

            // x is the fixed edge and otherX is the moving edge. Uphill walls anchor on the right,
            // and downhill walls anchor on the left.
            if (IsUpHill)
            {
                x = leftLimitX + Width;
                if (IsThickAtTop)
                {
                    otherX = leftLimitX;
                }
                else
                {
                    otherX = leftLimitX + Width;
                }
            }
            else
            {
                x = leftLimitX;
                if (IsThickAtTop)
                {
                    otherX = leftLimitX + Width;
                }
                else
                {
                    otherX = leftLimitX;
                }
            }

            // calculate bottom
            int firstY = IsUpHill
                ? Height
                : -Depth;
            // The loop walks one row at a time, from LeftSurfaceY to LeftSurfaceY - Height (up) or
            // LeftSurfaceY + Depth (down). The while condition relies on a step of exactly 1.
            int lastY = LeftSurfaceY - firstY;

            // values used for no-jitter calc
            int minimum = 0;
            bool noIn;
            bool noOut;
            noIn = noOut = false;

            // start
            int y = LeftSurfaceY;
            while (y != lastY)
            {
                int lastOtherX = otherX;

                // set next y
                otherX = FillNext(world, x, otherX, y, leftLimitX, noIn, noOut);

                // did I moved?
                if (lastOtherX == otherX)
                {
                    // minimum counts how many rows in a row the moving edge stayed put.
                    ++minimum;
                }
                else
                {
                    minimum = 0;
                }

                // set for next iteration
                if (MinimumBlocksBeforeJitter <= 0)
                {
                    // calc no-jitter
                    if (SingleBlockAvoidance && lastOtherX != otherX)
                    {
                        // calc no-jitter
                        if (lastOtherX > otherX)
                        {
                            // After a move, the direction that would undo it is blocked for the
                            // next row. This keeps back-and-forth one-tile gaps out.
                            noOut = false;
                            noIn = true;
                        }
                        else
                        {
                            noIn = false;
                            noOut = true;
                        }
                    }
                    else
                    {
                        noIn = noOut = false;
                    }
                }
                else
                {
                    // With a threshold set, all movement stays frozen until that many rows have
                    // passed without a move.
                    noIn = noOut = minimum < MinimumBlocksBeforeJitter; // if the minimum after is reached, we re-enable jitter after.
                }

                // increment
                y += IsUpHill ? -1 : 1;
            }

            // set values
            RightSurfaceY = lastY;
        }

        /// <summary>
        /// Fills next set of snails.
        /// </summary>
        /// <param name="world">The <see cref="TerrariaWorld"/> instance that describes the world to generate.</param>
        /// <param name="fromX">Where the I's started or the x-coordinate to start from.</param>
        /// <param name="toX">Where the O's ended or the x-coordinate to end at.</param>
        /// <param name="y">The y-coordinate to fill.</param>
        /// <param name="minX">The minimum x-coordinate.</param>
        /// <param name="noIn">A value indicating whether the snails should fill towards IN or not.</param>
        /// <param name="noOut">A value indicating whether the snails should fill towards OUT or not.</param>
        protected int FillNext(TerrariaWorld world, int fromX, int toX, int y, int minX, bool noIn, bool noOut)
        {
            // When both directions are blocked, the edge stays where it is and the row is filled
            // anyway.
            if (!noIn || !noOut)
            {
                // calculate chances
                double randIn = noIn ? 0 : !IsUpHill ? ChanceToMoveIn : ChanceToMoveOut;
                double randOut = !noOut ? randIn + (!IsUpHill ? ChanceToMoveOut : ChanceToMoveIn) : randIn;

                // set next y
                double rand = WorldGen.Random.NextDouble();
                int val = 0;
                if (rand < randIn)
                {
                    // Next has an exclusive upper bound, so the +1 makes MaximumIn reachable.
                    val = -WorldGen.Random.Next(MinimumIn, MaximumIn + 1);
                }
                else if (rand < randOut)
                {
                    val = WorldGen.Random.Next(MinimumOut, MaximumOut + 1);
                }

                toX += val;
                // The moving edge stays within [minX, minX + Width].
                toX = toX.Limit(minX, minX + Width);
            }

            // fill
            int height = Math.Abs(fromX - toX);
            if (OverrideExistingBlocks)
            {
                world.Fill(IsUpHill ? toX : fromX, y, height, 1, TileType);
            }
            else
            {
                world.FillIfEmpty(IsUpHill ? toX : fromX, y, height, 1, TileType);
            }

            return toX;
        }
    }
}
