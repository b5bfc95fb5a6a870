/*
 * A slope chunk that turns the surface back once the last surface y comes within 30 tiles of
 * SurfaceLevel or SkyLevel. It can then be placed and gets weight multiplier 1000; otherwise the
 * multiplier is 0.
 */
using System;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks
{
  public class EdgeAvoidanceSlopeInfo : RandomSlopeInfo
  {
    const int MIN_EDGE_DISTANCE = 30;

    static EdgeAvoidanceSlopeInfo s_instance;

    public static EdgeAvoidanceSlopeInfo Instance => s_instance ?? (s_instance = new EdgeAvoidanceSlopeInfo());

    private EdgeAvoidanceSlopeInfo()
    {
      IsNonOptional = true;
      Weight = 1.0;
      MinWidth = 10;
      MaxWidth = 25;
      MinDepth = 0;
      MinHeight = 0;
      MaxDepth = 45;
      MaxHeight = 45;
      Alias = "edge avoidance";

      m_slopeSelector.UseGaussSlope = true;
      m_slopeSelector.UseJitterSlope = true;
      m_slopeSelector.UseSineSlope = true;
    }

    public override bool CanBePlaced(SurfaceGenerator gen)
    {
      return NeedsDownhill(gen) || NeedsUphill(gen);
    }

    private static bool NeedsUphill(SurfaceGenerator gen)
    {
      return gen.SurfaceLevel - gen.LastSurfaceY < MIN_EDGE_DISTANCE;
    }

    private static bool NeedsDownhill(SurfaceGenerator gen)
    {
      return gen.LastSurfaceY - gen.SkyLevel < MIN_EDGE_DISTANCE;
    }

    /// <summary>
    /// Uphill slopes get no depth, so GetHeight supplies the rise. For example, SurfaceLevel 300
    /// and LastSurfaceY 280 differ by 20, which is below 30, so the depth is 0 and the height is
    /// drawn from 30 up to MaxHeight 45.
    /// </summary>
    public override int GetDepth(SurfaceGenerator gen)
    {
      if(NeedsUphill(gen))
        return 0;
      return gen.Random.Next(MIN_EDGE_DISTANCE, MaxDepth);
    }

    public override int GetHeight(SurfaceGenerator gen)
    {
      if(NeedsDownhill(gen))
        return 0;
      return gen.Random.Next(MIN_EDGE_DISTANCE, MaxHeight);
    }

    public override double GetWeightMultiplier(SurfaceGenerator gen)
    {
      if(CanBePlaced(gen))
        return 1000.0;
      return 0.0;
    }

    public override string Name => "Edge avoidance slope";

    public override SurfaceChunk MakeChunk(SurfaceGenerator gen, int width, int height, int depth)
    {
      // Repeats the uphill test so that only the matching dimension reaches the slope selector:
      // height when rising, depth when falling.
      var wantsUphill = gen.SurfaceLevel - gen.LastSurfaceY < MIN_EDGE_DISTANCE;

      return m_slopeSelector.MakeSlope(gen, width, wantsUphill ? height : depth, wantsUphill, TileType);
    }
  }
}
