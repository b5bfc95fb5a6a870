/*
 * Makes a hole from a mountain chunk. Height is always 0, depth comes from GetDepth with MinDepth
 * 20 and MaxDepth 40, and the width bounds given to GetWidth are 1.5 and 2 times the depth, capped
 * by MaxChunkWidth. For example, depth 30 gives bounds 45 and 60.
 */
using cope.Helper;
using System;

namespace TerrariaWorldGen.WorldChunks
{
  public class SteepHoleSurfaceInfo : MountainSurfaceInfo
  {
    protected SteepHoleSurfaceInfo()
    {
      MinHeight = 0;
      MaxHeight = 0;
      MinWidth = 50;
      MinDepth = 20;
      MaxDepth = 40;
    }

    public override string Name => "Steep hole";

    public override void GetDimensions(SurfaceGenerator gen, out int width, out int height, out int depth)
    {
      height = 0;
      depth = GetDepth(gen);

      width = GetWidth(gen, (int)(1.5 * depth), Math.Min(2*depth, gen.MaxChunkWidth));
    }

    public override SurfaceChunk MakeChunk(SurfaceGenerator gen, int width, int height, int depth)
    {
      // Depth is passed in as the base's height, and then the mountain's parts are reversed.
      var chunk = base.MakeChunk(gen, width, depth, height) as Mountain;
      chunk.InvertChunkOrder();

      return chunk;
    }

    public static SteepHoleSurfaceInfo GetNewInstance() => new SteepHoleSurfaceInfo();
  }
}
