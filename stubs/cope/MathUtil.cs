// Stand-in for the missing cope library: written from its callers in this repository.
using System;

namespace cope
{
    /// <summary>
    /// Small numeric helpers.
    /// </summary>
    public static class MathUtil
    {
        /// <summary>
        /// Clamps value to the range from min to max.
        /// </summary>
        public static int Limit(this int value, int min, int max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>
        /// Clamps value to the range from min to max.
        /// </summary>
        public static double Limit(this double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        /// <summary>
        /// The height at x of the ellipse with the semi-axes a (along x) and b.
        /// </summary>
        public static double Ellipse(double x, double a, double b)
        {
            return b * Math.Sqrt(1 - (x * x) / (a * a));
        }
    }
}
