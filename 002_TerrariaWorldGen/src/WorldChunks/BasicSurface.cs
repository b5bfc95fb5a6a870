using System;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks
{
    /// <summary>
    /// An implementation of a <see cref="SurfaceChunk"/> class that provides a basic generation of a surface.
    /// </summary>
    public class BasicSurface : SurfaceChunk
    {
        private int m_iMaxDown;
        private int m_iMaxUp;
        private int m_iMinDown;
        private int m_iMinUp;

        /// <summary>
        /// Initializes a new instance of the <see cref="BasicSurface"/> class.
        /// </summary>
        /// <param name="gen">The <see cref="WorldGenerator"/> used to generate the world.</param>
        /// <param name="width">The width of the <see cref="BasicSurface"/>.</param>
        /// <param name="height">The "height" of the <see cref="BasicSurface"/> since the y-axis is placed on the
        /// top of the world, the <paramref name="height"/> has to depict the the upward motion of the surface
        /// as the "height", as a larger y-value indicates nearby the ground.</param>
        /// <param name="depth">The "depth" of the <see cref="BasicSurface"/> since the y-axis is placed on the
        /// top of the world, the <paramref name="depth"/> has to depict the the downward motion of the surface
        /// as the "depth", as a lesser y-value indicates nearby the sky.</param>
        public BasicSurface(SurfaceGenerator gen, int width, int height, int depth)
            : base(gen, width, height, depth)
        {
            // initials
            m_iMinDown = 1;
            m_iMaxDown = 1;
            m_iMinUp = 1;
            m_iMaxUp = 1;
            SingleBlockAvoidance = true;
        }

        /// <summary>
        /// Gets or sets the chance that the next surface will be uphill or downhill.
        /// </summary>
		[PrintValue]
        public double ChanceToGoUp { get; set; }

        /// <summary>
        /// Gets or sets the chance that the next surface will be downhill or uphill.
        /// </summary>
		[PrintValue]
        public double ChanceToGoDown { get; set; }

        /// <summary>
        /// Gets or sets the maximum vertical amount of next movement to occur when going up.
        /// </summary>
		[PrintValue]
        public int MaximumUp
        {
            get { return m_iMaxUp; }
            set
            {
                // These setters keep Minimum at or below Maximum by dragging the other bound
                // along. Setting MaximumUp to 0 also lowers MinimumUp to 0.
                if (value < MinimumUp)
                {
                    MinimumUp = value;
                }

                m_iMaxUp = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum vertical amount of next movement to occur when going up.
        /// </summary>
		[PrintValue]
        public int MinimumUp
        {
            get { return m_iMinUp; }
            set
            {
                if (value > MaximumUp)
                {
                    MaximumUp = value;
                }

                m_iMinUp = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum vertical amount of next movement to occur when going down.
        /// </summary>
		[PrintValue]
        public int MaximumDown
        {
            get { return m_iMaxDown; }
            set
            {
                if (value < MinimumDown)
                {
                    MinimumDown = value;
                }

                m_iMaxDown = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum vertical amount of next movement to occur when going down.
        /// </summary>
		[PrintValue]
        public int MinimumDown
        {
            get { return m_iMinDown; }
            set
            {
                if (value > MaximumDown)
                {
                    MaximumDown = value;
                }

                m_iMinDown = value;
            }
        }

        /// <summary>
        /// Gets or sets the minumum slope before jitter. If this value is less than or equal 0, it
        /// indicates that the jitter occurs everytime.
        /// </summary>
		[PrintValue]
        public int MinimumBlocksBeforeJitter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the big gaps of slope movements should be avoided or not.
        /// This includes sequences such as "UP->-<->-UP" or "DOWN-<-->-DOWN", where the movements of two
        /// blocks will not occur sequentially. This is usually not a desired behaviour as the two slope
        /// moving sequentially will intersect eachover at some point in the next generation, the only exception
        /// to this is when a boundary of the generation is reached.
        /// </summary>
		[PrintValue]
        public bool SingleBlockAvoidance { get; set; }

        /// <summary>
        /// Gets the name of this <see cref="BasicSurface"/> chunk.
        /// </summary>
        public override string Name
        {
            get { return "Basic Surface"; }
        }

        /// <summary>
        /// Adds this <see cref="BasicSurface"/> chunk to the specified world and location.
        /// </summary>
        /// <param name="world">A <see cref="TerrariaWorld"/> instance describes the world to generate.</param>
        /// <param name="leftLimitX">The starting x-coordinate of this <see cref="BasicSurface"/> instance.</param>
        /// <param name="startY">The starting y-coordinate of this <see cref="BasicSurface"/> instance.</param>
        public override void Generate(TerrariaWorld world, int leftLimitX, int startY)
        {
            // The surface starts at LeftSurfaceY, and each column is filled from the surface down
            // to startY.
            int surfaceY = LeftSurfaceY;
            int minimum = 0; // to be used in non-jitter calculations.

            bool noUp;
            bool noDown;
            noUp = noDown = false; // the variables using the value that indicates whether no move to be used up there should occur or not.
            for (int i = leftLimitX; i < leftLimitX + Width; ++i)
            {
                int lastSurfaceY = surfaceY; // for non-jitter calculations

                surfaceY = FillNext(world, i, surfaceY, startY, noUp, noDown);

                // is non-jitter calculation is needed?
                if (surfaceY == lastSurfaceY)
                {
                    ++minimum;
                }
                else
                {
                    minimum = 0;
                }

                // calculate whether any skips are "needed" or not.
                if (MinimumBlocksBeforeJitter <= 0)
                {
                    // enable non-jitter behaviour
                    if (SingleBlockAvoidance && lastSurfaceY != surfaceY)
                    {
                        // The y axis grows downward, so lastSurfaceY > surfaceY means the surface
                        // rose. Further rises are blocked for the next column to avoid one-tile
                        // steps.
                        if (lastSurfaceY > surfaceY)
                        {
                            noUp = false;
                            noDown = true;
                        }
                        else
                        {
                            noDown = false;
                            noUp = true;
                        }
                    }
                    else
                    {
                        noUp = noDown = false;
                    }
                }
                else
                {
                    // A positive threshold freezes all movement until that many flat columns have
                    // been placed.
                    noUp = noDown = minimum < MinimumBlocksBeforeJitter; // if the minimum after is reached, we re-enable jitter after.
                }
            }

            RightSurfaceY = surfaceY;
        }

        /// <summary>
        /// Fills the next surface and returns the next surface y-coordinate.
        /// </summary>
        /// <param name="world">The <see cref="TerrariaWorld"/> to modify.</param>
        /// <param name="x">The x-coordinate of the surface to modify.</param>
        /// <param name="surfaceY">The current surface y-coordinate.</param>
        /// <param name="lowerLimit">The y-coordinate that limits the downward direction of the surface.</param>
        /// <param name="noUp">A value indicating whether the surface should not increment height or not.</param>
        /// <param name="noDown">A value indicating whether the surface should not decrement height or not.</param>
        protected int FillNext(TerrariaWorld world, int x, int surfaceY, int lowerLimit, bool noUp, bool noDown)
        {
            if (!noUp || !noDown)
            {
                // determine chances
                double randMinus = !noUp ? ChanceToGoUp : 0;
                double randPlus = !noDown ? randMinus + ChanceToGoDown : randMinus;

                // create next number
                double rand = WorldGen.Random.NextDouble();
                if (rand < randMinus)
                {
                    // Next has an exclusive upper bound, so the +1 makes MaximumUp reachable.
                    surfaceY -= WorldGen.Random.Next(MinimumUp, MaximumUp + 1);
                }
                else if (rand < randPlus)
                {
                    surfaceY += WorldGen.Random.Next(MinimumDown, MaximumDown + 1);
                }

                // The surface may climb at most Height above LeftSurfaceY and may never drop below
                // lowerLimit. Depth is not applied here.
                surfaceY = surfaceY.Limit(LeftSurfaceY - Height, lowerLimit);
            }

            // fill
            int height = lowerLimit - surfaceY;
            if (OverrideExistingBlocks)
            {
                world.Fill(x, surfaceY, 1, height, TileType);
            }
            else
            {
                world.FillIfEmpty(x, surfaceY, 1, height, TileType);
            }

            return surfaceY;
        }
    }
}
