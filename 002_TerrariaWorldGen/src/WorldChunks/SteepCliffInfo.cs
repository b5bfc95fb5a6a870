/*
 * Builds a steep cliff from three chained pieces: a short surface with 0.1 chances to go up or
 * down, a SteepCliff, and a closing surface whose height and depth arguments swap with the chosen
 * direction.
 */
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks
{
  class SteepCliffInfo : SurfaceChunkInfo
  {
    SteepCliffInfo()
    {
      MinWidth = 15;
      MaxWidth = 25;

      MinHeight = 15;
      MaxHeight = 100;
      MinDepth = 15;
      MaxDepth = 100;
    }

    public override string Name => "Steep cliff";

    public override SurfaceChunk MakeChunk(SurfaceGenerator gen, int width, int height, int depth)
    {
      var chunk = new MultiSurfaceChunk(gen);

      // pick order --->
      var isUpHill = gen.Random.NextBool();
      // A zero height forces a downhill cliff and a zero depth forces an uphill one; the coin flip
      // decides only when both are nonzero.
      if(height == 0) isUpHill = false;
      else if(depth == 0) isUpHill = true;

      var chunkHeight = isUpHill ? height : depth;

      var firstSurfaceHeight = (int)(gen.Random.NextDouble(0.05, 0.1) * chunkHeight);
      var firstSurfaceWidth = (int)(width * 0.25 * gen.Random.NextDouble(0.9, 1.1));
      var first = new BasicSurface(gen, firstSurfaceWidth, firstSurfaceHeight, firstSurfaceHeight);
      first.ChanceToGoDown = first.ChanceToGoUp = 0.1;

      // For example, with width 100 the first surface takes 22 to 27 columns, the cliff about half
      // of what remains, and the last surface the rest. The three widths therefore always sum to
      // width.
      var cliffWidth = (int)((width - firstSurfaceWidth) * .5 * gen.Random.NextDouble(0.9, 1.1));
      var cliff = new SteepCliff(gen, cliffWidth, chunkHeight - firstSurfaceHeight, isUpHill);

      var lastSurfaceWidth = width - cliffWidth - firstSurfaceWidth;

      var lastSurfaceHeight = isUpHill ? 0 : firstSurfaceHeight;
      var last = new BasicSurface(gen, lastSurfaceWidth, lastSurfaceHeight, isUpHill ? firstSurfaceHeight : 0);
      last.ChanceToGoDown = last.ChanceToGoUp = 0.1;

      first.TileType = cliff.TileType = last.TileType = TileType;
      first.WallType = cliff.WallType = last.WallType = WallType;

      chunk.Add(first, cliff, last);

      return chunk;
    }


    public static SteepCliffInfo GetNewInstance() => new SteepCliffInfo();
  }
}
