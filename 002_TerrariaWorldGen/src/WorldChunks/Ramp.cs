/*
 * Fills a straight slope column by column and sets RightSurfaceY to LeftSurfaceY plus the signed
 * chunk height, which is negative when rising. With Invert set, columns are filled from the
 * slope's own base line instead of from startY.
 */
using System;
using cope;
using cope.Helper;

namespace TerrariaWorldGen.WorldChunks
{
  class Ramp : SurfaceChunk
  {
    public Ramp(SurfaceGenerator gen, int width, int height, bool upHill)
      : base(gen, width, upHill ? height : 0, upHill ? 0 : height)
    {
    }

    [PrintValue]
    public bool IsUpHill => Height > 0;

    public override string Name => "Ramp";

    [PrintValue]
    public bool Invert { get; set; }

    public override void Generate(TerrariaWorld world, int leftLimitX, int startY)
    {
      int chunkHeight = IsUpHill ? -Height : Depth;
      double slope = (double)chunkHeight / Width;

      for(int i = 0; i < Width; i++)
      {
        // This column's offset from the left surface. For example, Width 10 and Depth 5 give slope
        // 0.5, so column 4 lies 2 tiles lower. Math.Round rounds halves to even, so column 5 (2.5)
        // also gives 2.
        int y = (int)Math.Round(i * slope);

        if(Invert)
        {
          var startHeight = LeftSurfaceY;
          var fillTo = y;

          if(IsUpHill)
          {
            startHeight = LeftSurfaceY + chunkHeight;
            fillTo = -(chunkHeight - y);
          }

          if(OverrideExistingBlocks)
            world.Fill(leftLimitX + i, startHeight, 1, fillTo, TileType);
          else
            world.FillIfEmpty(leftLimitX + i, startHeight, 1, fillTo, TileType);
        }
        else
        {
          var fillTo = y - (startY - LeftSurfaceY);

          if(OverrideExistingBlocks)
            world.Fill(leftLimitX + i, startY, 1, fillTo, TileType);
          else
            world.FillIfEmpty(leftLimitX + i, startY, 1, fillTo, TileType);
        }
      }

      RightSurfaceY = LeftSurfaceY + chunkHeight;
    }
  }
}
