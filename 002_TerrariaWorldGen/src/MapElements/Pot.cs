/*
 * Places a pot two tiles wide and two tall at the spot FindPlace settles on, and keeps one shared
 * instance for reuse.
 */
using System;

namespace TerrariaWorldGen.MapElements
{
  public class Pot : MapElementPrototype<bool>
  {
    static Pot s_instance;

    public Pot()
      : base(2, 2, true)
    {
    }

    public static Pot Instance => s_instance ?? (s_instance = new Pot());

    public override string Name => "Pot";

    /// <summary>
    /// Places a two-by-two pot, picking one of three variants for the whole pot.
    /// </summary>
    public override bool PlaceAt(int x, int y, TerrariaWorld world, IRandomProvider random)
    {
      if(FindPlace(world, ref x, ref y) == false)
        return false;

      var variant = random.Random.Next(3);
      for(var xx = 0; xx < Width; xx++)
      {
        for(var yy = -1; yy <= 0; yy++)
        {
          // Each variant shifts FrameX by 36. For example, variant 2 in the right column gives 18
          // + 72 = 90. FrameY is 0 for the upper row (yy = -1) and 18 for the lower row.
          var frameX = (short)(xx * 18 + variant * 36);
          var frameY = (short)((yy + 1) * 18);

          world.Tiles[x + xx, y + yy].Type = TileType.Pot;
          world.Tiles[x + xx, y + yy].FrameX = frameX;
          world.Tiles[x + xx, y + yy].FrameY = frameY;
        }
      }

      return true;
    }
  }
}
