/*
 * Builds a bell-curve slope one column at a time. The constructor stores the amplitude as Height
 * when rising or as Depth when falling, and Generate sets RightSurfaceY from it.
 */
using System;
using cope;

namespace TerrariaWorldGen.WorldChunks
{
  public class GaussSlope : SurfaceChunk
  {
    public GaussSlope(SurfaceGenerator gen, int width, int height, bool isUphill)
      : base(gen, width, isUphill ? height : 0, isUphill ? 0 : height)
    {
    }

    [PrintValue]
    public bool IsUphill => Height > 0;

    public override string Name => "Gauss slope";

    public override void Generate(TerrariaWorld world, int leftLimitX, int startY)
    {
      double center = Width;
      if(!IsUphill)
        center = 0.0;

      var sigma = Width / 3.0;

      int baseY;
      if(IsUphill)
        baseY = LeftSurfaceY;
      else
        baseY = LeftSurfaceY + Depth;

      var amplitude = Math.Max(Height, Depth);

      for(var i = 0; i < Width; i++)
      {
        // A Gaussian with sigma Width / 3, centred on the right edge when uphill and the left edge
        // when downhill. For example, Width 30, amplitude 10 and i = 20 uphill give 10 * exp(-100
        // / 200), about 6.
        var fillHeight = (int)(amplitude * Math.Exp(-Math.Pow(i - center, 2.0) / (2.0 * sigma * sigma)));
        fillHeight += startY - baseY;
        var x = i + leftLimitX;

        if(OverrideExistingBlocks)
          world.Fill(x, startY, 1, -fillHeight, TileType);
        else
          world.FillIfEmpty(x, startY, 1, -fillHeight, TileType);
      }

      if(IsUphill)
        RightSurfaceY = LeftSurfaceY - Height;
      else
        RightSurfaceY = LeftSurfaceY + Depth;
    }
  }
}
