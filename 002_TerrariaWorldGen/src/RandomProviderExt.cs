/*
 * Draws a value between min and max, choosing the sampling method on the provider's Random
 * according to the requested DistributionType.
 */
using System;
using cope.Helper;

namespace TerrariaWorldGen
{
    public static class RandomProviderExt
    {
        public static double GetRandomValue(this IRandomProvider rand, double min, double max, DistributionType distribution)
        {
            switch (distribution)
            {
                case DistributionType.NoPreference:
                    return rand.Random.NextDouble(min, max);

                case DistributionType.PreferExtremeValues:
                    return rand.Random.NextInverseBell(min, max);

                case DistributionType.PreferLargeValues:
                    return rand.Random.NextQuadratic(min, max);

                case DistributionType.PreferMediumValues:
                    return rand.Random.NextNormal(min, max);

                case DistributionType.PreferSmallValues:
                    // Reuses the large-value sampler with min and max swapped, so the preference
                    // points at min instead.
                    return rand.Random.NextQuadratic(max, min);

                default:
                    // Reached only by values outside the five handled members, such as an integer
                    // cast to the enum.
                    throw new Exception("Unknown DistributionType: " + distribution);
            }
        }
    }
}
