using System;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks
{
  class SteepCliff : SurfaceChunk
  {
    public SteepCliff(SurfaceGenerator gen, int width, int height, bool upHill)
      : base(gen, width, upHill ? height : 0, upHill ? 0 : height)
    {
    }

    public override string Name => "Steep cliff";

    [PrintValue]
    public bool IsUpHill => Height > 0;

    /// <summary>
    /// Draws the cliff as a ramp, optionally mirrored so the drop faces the other way.
    /// </summary>
    public override void Generate(TerrariaWorld world, int leftLimitX, int startY)
    {
      var chunkHeight = IsUpHill ? Height : Depth;

      // IsUphill is regarding the ramp-containing surface
      // Invert = new surface is uphill, remaining surface is downhill
      var invert = WorldGen.Random.NextBool(0.5);
      var newIsUphill = IsUpHill;

      var startHeight = LeftSurfaceY;

      // When inverted, the ramp is built in the opposite direction from the other surface level,
      // and the solid block below is filled afterwards.
      if(invert)
      {
        newIsUphill = !newIsUphill;

        if(IsUpHill)
          startHeight = LeftSurfaceY - chunkHeight;
        else
          startHeight = LeftSurfaceY + chunkHeight;
      }

      var first = new Ramp(WorldGen, Width, chunkHeight, newIsUphill);
      first.LeftSurfaceY = startHeight;
      first.Invert = invert;
      first.TileType = TileType;
      first.OverrideExistingBlocks = OverrideExistingBlocks;

      // Must run before RightSurfaceY is set, because the fill below depends on it.
      first.Generate(world, leftLimitX, startY);

      // update surface y coordinates
      if(IsUpHill)
        RightSurfaceY = LeftSurfaceY - chunkHeight;
      else
        RightSurfaceY = LeftSurfaceY + chunkHeight;

      // fill uphill part which is at the left side of the world but has its surface at LeftSurfaceY
      if(invert)
      {
        int fillTo;
        // The block is filled up to whichever of the two surface levels is higher, measured
        // relative to startY.
        if(IsUpHill)
          fillTo = LeftSurfaceY - startY;
        else
          fillTo = RightSurfaceY - startY;

        if(OverrideExistingBlocks)
          world.Fill(leftLimitX, startY, Width, fillTo, TileType);
        else
          world.FillIfEmpty(leftLimitX, startY, Width, fillTo, TileType);
      }
    }
  }
}
