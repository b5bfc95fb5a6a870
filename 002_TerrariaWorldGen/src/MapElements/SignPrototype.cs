/*
 * Places signs two tiles square and single jungle plant tiles. A sign's anchor comes from
 * FindPlace, and then Place sets four tiles and registers a Sign in world.Signs so that Save
 * writes it.
 */
using System;

namespace TerrariaWorldGen.MapElements
{
  public class SignPrototype : MapElementPrototype<Sign>
  {
    static SignPrototype s_instance;

    public static MapElementPrototype<Sign> Instance => s_instance ?? (s_instance = new SignPrototype());

    private SignPrototype()
      : base(2, 2, true)
    {
    }

    public override Sign PlaceAt(int x, int y, TerrariaWorld world, IRandomProvider random)
    {
      if(FindPlace(world, ref x, ref y) == false)
        return null;

      return Place(x, y, world);
    }

    public override string Name => "Sign";

    static Sign Place(int x, int y, TerrariaWorld world)
    {
      // The Sign is anchored at the upper-left tile (y - 1) because the tile loops cover rows y -
      // 1 and y.
      var sign = new Sign(x, y - 1, String.Empty);
      world.Signs.Add(sign);

      for(int xx = 0; xx < 2; xx++)
      {
        for(int yy = -1; yy <= 0; yy++)
        {
          var tile = world.Tiles[x + xx, y + yy];
          tile.Active = true;
          tile.Type = TileType.Sign;
          tile.FrameX = (short)(18 * xx);
          tile.FrameY = (short)(18 * (yy + 1));
        }
      }

      return sign;
    }
  }

  public class JunglePlant : MapElementPrototype<bool>
  {
    static JunglePlant s_instance;

    public static JunglePlant Instance => s_instance ?? (s_instance = new JunglePlant());

    public override string Name => "Jungle plant";

    /// <summary>
    /// Writes straight into Tiles without FindPlace, so x and y must already lie inside the grid;
    /// FrameX is one of 0, 18, ..., 90.
    /// </summary>
    public override bool PlaceAt(int x, int y, TerrariaWorld world, IRandomProvider random)
    {
      world.Tiles[x, y].Type = TileType.UndergroundJunglePlant;
      world.Tiles[x, y].FrameX = (short)(random.Random.Next(0, 6) * 18);

      return true;
    }
  }
}
