// Stand-in for the missing cope library: written from its callers in this repository.
using System;

namespace cope.Helper
{
    /// <summary>
    /// Draws from a <see cref="Random"/> in ranges and shapes. Every result stays between its two
    /// bounds, which may come in either order.
    /// </summary>
    public static class RandomExt
    {
        /// <summary>
        /// Uniform between min and max; min when both are equal.
        /// </summary>
        public static double NextDouble(this Random random, double min, double max)
        {
            return min + random.NextDouble() * (max - min);
        }

        /// <summary>
        /// True or false at even odds.
        /// </summary>
        public static bool NextBool(this Random random)
        {
            return random.Next(2) == 0;
        }

        /// <summary>
        /// True with the given probability: always at 1, never at 0.
        /// </summary>
        public static bool NextBool(this Random random, double chance)
        {
            return random.NextDouble() < chance;
        }

        /// <summary>
        /// Clustered around the middle of the range: the mean of three uniform draws.
        /// </summary>
        public static double NextNormal(this Random random, double min, double max)
        {
            double t = (random.NextDouble() + random.NextDouble() + random.NextDouble()) / 3;
            return min + t * (max - min);
        }

        /// <summary>
        /// Weighted toward max: the density grows linearly from min to max.
        /// </summary>
        public static double NextQuadratic(this Random random, double min, double max)
        {
            return min + Math.Sqrt(random.NextDouble()) * (max - min);
        }

        /// <summary>
        /// Weighted toward both ends: a draw clustered around the middle, shifted by half the range.
        /// </summary>
        public static double NextInverseBell(this Random random, double min, double max)
        {
            double t = NextNormal(random, 0, 1);
            t = t < 0.5 ? t + 0.5 : t - 0.5;
            return min + t * (max - min);
        }
    }
}
