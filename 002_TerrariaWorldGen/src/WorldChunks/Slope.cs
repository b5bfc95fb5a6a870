using System;
using cope;

namespace TerrariaWorldGen.WorldChunks
{
    /// <summary>
    /// An implementation of a <see cref="SurfaceChunk"/> that alters the height in one direction only.
    /// </summary>
    public class Slope : BasicSurface
    {
        private const int MAX_STEEPNESS = 100;
        private const int BASE_MAX_DELTA = 1;
        private const double STEEPNESS_SCALING = 0.008;
        private const double MAX_DELTA_SCALING = 0.1;
        private const double HIGH_BASE_CHANCE = 0.35;
        private const double LOW_BASE_CHANCE = 0.01;

        /// <summary>
        /// Initializes a new instance of the <see cref="Slope"/> class.
        /// </summary>
        /// <param name="gen">The <see cref="WorldGenerator"/> used to generate this <see cref="Slope"/>
        /// instance.</param>
        /// <param name="width">The width of the <see cref="Slope"/>.</param>
        /// <param name="height">The height of the <see cref="Slope"/>.</param>
        /// <param name="steepness">The steepness of the <see cref="Slope"/>. A positive value makes the slope go
        /// up, a negative value makes it go down.</param>
        public Slope(SurfaceGenerator gen, int width, int height, int steepness)
            : base(gen, width, steepness > 0 ? height : 0, steepness < 0 ? height : 0)
        {
            bool goingThinner = steepness > 0;
            if (!goingThinner)
            {
                steepness = -steepness;
            }

            // The steepness is stored unsigned and capped at 100.
            steepness = steepness.Limit(0, MAX_STEEPNESS);
            // The main chance is 0.35 plus up to 0.8 at full steepness, scaled by a random factor
            // and capped at 0.99. At steepness 50 it falls between 0.35 and 0.75.
            double baseChance = Math.Min(HIGH_BASE_CHANCE + (steepness * STEEPNESS_SCALING * gen.Random.NextDouble()), 0.99);

            // The maximum step per column is 1 + steepness / 10, truncated. Steepness 50 gives 6
            // and steepness 100 gives 11.
            int baseMaxDelta = (int)(BASE_MAX_DELTA + (steepness * MAX_DELTA_SCALING));

            if (goingThinner)
            {
                // The opposite direction keeps a 1 percent chance, so slopes are not perfectly
                // monotonic.
                ChanceToGoDown = LOW_BASE_CHANCE;
                ChanceToGoUp = baseChance;
                MaximumUp = baseMaxDelta;
            }
            else
            {
                ChanceToGoUp = LOW_BASE_CHANCE;
                ChanceToGoDown = baseChance;
                MaximumDown = baseMaxDelta;
            }
        }

        /// <summary>
        /// Gets the name of this <see cref="Slope"/> chunk.
        /// </summary>
        public override string Name
        {
            get { return "Slope"; }
        }
    }
}
