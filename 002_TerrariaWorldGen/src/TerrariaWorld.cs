/*
 * Holds a whole world in memory: header values, game and invasion state, a grid of Tile objects,
 * and the chest and sign lists that map elements append to. Generation code edits tiles through
 * the bounding indexer and the Fill, FillIfEmpty and Delete helpers, and queries terrain with
 * GetSurface and FindFirstSolidY. Save and Load stream the same fields in the same order with
 * ASCII encoding, so a field added to one must go at the same position in the other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using cope;
using cope.Helper;

namespace TerrariaWorldGen
{
  public class TerrariaWorld
  {
    /// <summary>
    /// Load calls this directly and then fills every property from the stream. The public
    /// constructor chains here, so both paths start with fresh state, empty chest and sign lists,
    /// and Version 4.
    /// </summary>
    private TerrariaWorld()
    {
      State = new GameState();
      Invasion = new InvasionInfo();

      Chests = new List<MapElements.Chest>();
      Signs = new List<MapElements.Sign>();

      Version = 4;
    }

    /// <summary>
    /// Allocates every tile up front, each with its own coordinates and this world, so neighbour
    /// lookups and fills never meet a null entry. ID comes from a new System.Random with no fixed
    /// seed.
    /// </summary>
    public TerrariaWorld(string name, int maxTilesX, int maxTilesY)
      : this()
    {
      Name = name;
      TilesX = maxTilesX;
      TilesY = maxTilesY;

      Tiles = new Tile[TilesX, TilesY];

      for(int x = 0; x < maxTilesX; x++)
      {
        for(int y = 0; y < maxTilesY; y++)
        {
          Tiles[x, y] = new Tile(x, y, this);
        }
      }

      ID = new Random().Next();
    }

    public int Version { get; protected set; }
    public string Name { get; protected set; }
    public int ID { get; protected set; }

    public int TilesX { get; protected set; }
    public int TilesY { get; protected set; }
    /// <summary>
    /// World bounds at 16 units per tile. Left and Top stay 0 for generated worlds. SetSize
    /// recomputes Right and Bottom on every Save, so the values Load reads are replaced if the
    /// world is saved again.
    /// </summary>
    private int LeftWorld { get; set; }
    private int RightWorld { get; set; }
    private int TopWorld { get; set; }
    private int BottomWorld { get; set; }

    public int ZeroLevel { get; set; }
    public int RockLayer { get; set; }
    public int DungeonX { get; set; }
    public int DungeonY { get; set; }

    public int SpawnTileX { get; set; }
    public int SpawnTileY { get; set; }

    public GameState State { get; protected set; }
    public InvasionInfo Invasion { get; protected set; }

    public Tile[,] Tiles { get; protected set; }
    /// <summary>
    /// Passes both coordinates through LimitXCoordinate and LimitYCoordinate, with bounds 0 and the
    /// last index, before touching the array. Tiles itself does no such bounding.
    /// </summary>
    public Tile this[int x, int y]
    {
      get
      {
        x = LimitXCoordinate(x);
        y = LimitYCoordinate(y);
        return Tiles[x, y];
      }
      set
      {
        x = LimitXCoordinate(x);
        y = LimitYCoordinate(y);
        Tiles[x, y] = value;
      }
    }

    public List<MapElements.Chest> Chests { get; protected set; }
    public List<MapElements.Sign> Signs { get; protected set; }

    /// <summary>
    /// Converts tile counts into world bounds. For example, 4200 columns give RightWorld 67200.
    /// Save calls this first so the header matches the current grid.
    /// </summary>
    private void SetSize()
    {
      BottomWorld = TilesY * 16;
      RightWorld = TilesX * 16;
    }

    public int LimitXCoordinate(int x) => MathUtil.Limit(x, 0, TilesX - 1);
    public int LimitYCoordinate(int y) => MathUtil.Limit(y, 0, TilesY - 1);

    /// <summary>
    /// Writes the header, all tiles, 1000 chest slots, 1000 sign slots and a closing false, in the
    /// order Load reads them. If the file cannot be created, a new Exception is thrown with the
    /// path in Data and the original as the inner exception.
    /// </summary>
    public void Save(string path)
    {
      SetSize();

      FileStream stream = null;
      try
      {
        stream = File.Create(path);
      }
      catch(Exception ex)
      {
        var ex2 = new Exception("Failed to save WorldFile to path. See Inner Exception.", ex);
        ex2.Data["path"] = path;
        if(stream != null) stream.Close();

        throw ex2;
      }

      var writer = new BinaryWriter(stream, Encoding.ASCII);

      writer.Write(Version);
      writer.Write(Name);
      writer.Write(ID);

      writer.Write(LeftWorld);
      writer.Write(RightWorld);
      writer.Write(TopWorld);
      writer.Write(BottomWorld);

      // Height is written before width, and Load reads them in the same order. ZeroLevel and
      // RockLayer are written as doubles, and Load truncates them back to int.
      writer.Write(TilesY);
      writer.Write(TilesX);
      writer.Write(SpawnTileX);
      writer.Write(SpawnTileY);
      writer.Write((double)ZeroLevel);
      writer.Write((double)RockLayer);

      writer.Write(State.Time);
      writer.Write(State.DayTime);
      writer.Write(State.MoonPhase);
      writer.Write(State.BloodMoon);

      writer.Write(DungeonX);
      writer.Write(DungeonY);

      writer.Write(State.DownedBoss1);
      writer.Write(State.DownedBoss2);
      writer.Write(State.DownedBoss3);
      writer.Write(State.ShadowOrbSmashed);
      writer.Write(State.SpawnMeteor);
      writer.Write(State.ShadowOrbCount);

      writer.Write(Invasion.Delay);
      writer.Write(Invasion.Size);
      writer.Write(Invasion.Type);
      writer.Write(Invasion.XCoordinate);

      // Column-major order, with x outer and y inner. Load fills the array with the same nesting,
      // so swapping these loops would scramble the grid.
      for(var i = 0; i < TilesX; i++)
        for(var j = 0; j < TilesY; j++)
          Tiles[i, j].Write(writer);

      var chests = Chests.ToArray();
      // The chest table always has 1000 slots, each a presence flag that may be followed by chest
      // data. For example, 3 chests give true plus data three times and then 997 false flags.
      // Chests beyond the first 1000 are not written.
      for(var i = 0; i < 1000; i++)
      {
        if(chests.Length > i)
        {
          writer.Write(true);
          chests[i].Write(writer);
        }
        else
          writer.Write(false);
      }

      var signs = Signs.ToArray();
      for(var i = 0; i < 1000; i++)
      {
        if(signs.Length > i)
        {
          writer.Write(true);
          signs[i].Write(writer);
        }
        else
          writer.Write(false);
      }

      // A final false after the sign table; Load stops after the signs and does not read it.
      writer.Write(false);

      writer.Flush();
      writer.Close();
    }

    public T PlaceElement<T>(MapElements.MapElementPrototype<T> mep, int x, int y, IRandomProvider random)
    {
      return mep.PlaceAt(x, y, this, random);
    }

    #region Generation helpers
    /// <summary>
    /// Only the start point is bounded; width and height go to ArrayExt.Rectangle unchanged.
    /// Clearing Active directly leaves Type, frames and liquid in place. Type still reports the old
    /// block, but Save writes the tile as inactive.
    /// </summary>
    public void Delete(int fromX, int fromY, int width, int height)
    {
      fromX = LimitXCoordinate(fromX);
      fromY = LimitYCoordinate(fromY);

      foreach(var tile in ArrayExt.Rectangle(Tiles, fromX, fromY, width, height))
      {
        tile.Active = false;
        tile.WallType = WallType.NoWall;
      }
    }

    /// <summary>
    /// Assigning Type goes through the Tile setter. Any type other than Unknown therefore also
    /// marks the tile active and unlit, while filling with TileType.Unknown deactivates it.
    /// </summary>
    public void Fill(int fromX, int fromY, int width, int height, TileType type)
    {
      fromX = LimitXCoordinate(fromX);
      fromY = LimitYCoordinate(fromY);

      foreach(var tile in ArrayExt.Rectangle(Tiles, fromX, fromY, width, height))
      {
        tile.Type = type;
      }
    }

    public void Fill(int fromX, int fromY, int width, int height, WallType type)
    {
      fromX = LimitXCoordinate(fromX);
      fromY = LimitYCoordinate(fromY);

      foreach(var tile in ArrayExt.Rectangle(Tiles, fromX, fromY, width, height))
      {
        tile.WallType = type;
      }
    }

    public void Fill(int fromX, int fromY, int width, int height, TileType type, WallType wallType)
    {
      fromX = LimitXCoordinate(fromX);
      fromY = LimitYCoordinate(fromY);

      foreach(var tile in ArrayExt.Rectangle(Tiles, fromX, fromY, width, height))
      {
        tile.Type = type;
        tile.WallType = wallType;
      }
    }

    /// <summary>
    /// Only tiles whose Active flag is false get both the type and the wall. The type assignment
    /// activates them, so a repeated call skips them unless the type is Unknown.
    /// </summary>
    public void FillIfEmpty(int fromX, int fromY, int width, int height, TileType type, WallType wallType)
    {
      fromX = LimitXCoordinate(fromX);
      fromY = LimitYCoordinate(fromY);

      foreach(var tile in ArrayExt.Rectangle(Tiles, fromX, fromY, width, height))
      {
        if(!tile.Active)
        {
          tile.Type = type;
          tile.WallType = wallType;
        }
      }
    }

    public void FillIfEmpty(int fromX, int fromY, int width, int height, TileType type)
    {
      fromX = LimitXCoordinate(fromX);
      fromY = LimitYCoordinate(fromY);

      foreach(var tile in ArrayExt.Rectangle(Tiles, fromX, fromY, width, height).Where(t => !t.Active))
      {
        tile.Type = type;
      }
    }

    /// <summary>
    /// This overload tests for NoWall rather than Active, so it puts walls behind existing blocks
    /// as well as into empty space.
    /// </summary>
    public void FillIfEmpty(int fromX, int fromY, int width, int height, WallType type)
    {
      fromX = LimitXCoordinate(fromX);
      fromY = LimitYCoordinate(fromY);

      foreach(var tile in ArrayExt.Rectangle(Tiles, fromX, fromY, width, height).Where(t => t.WallType == WallType.NoWall))
      {
        tile.WallType = type;
      }
    }

    /// <summary>
    /// Scans each column in [fromX, toX) from the top down to its first solid tile, through the
    /// bounding indexer. maxY ends as the smallest y found (the highest surface point) and minY as
    /// the largest. median is the rounded mean of the found y values: for example, surfaces at 10,
    /// 12 and 15 give 37 / 3, rounded to 12. A column with no solid tile adds nothing to the sum
    /// but still counts in the divisor. If no column has one, maxY stays TilesY and minY stays -1.
    /// </summary>
    public void GetSurface(int fromX, int toX, out int minY, out int maxY, out int median)
    {
      maxY = TilesY;
      minY = -1;

      int sum = 0;

      for(int x = fromX; x < toX; x++)
      {
        for(int y = 0; y < TilesY; y++)
        {
          if(this[x, y].IsSolid())
          {
            if(y < maxY)
              maxY = y;

            if(y > minY)
              minY = y;

            sum += y;
            break;
          }
        }
      }

      median = (int)Math.Round((double)sum / (toX - fromX));
    }

    /// <summary>
    /// Same scan, but each column is searched only from lowerYLimit up to, but not including,
    /// upperYLimit.
    /// </summary>
    public void GetSurface(int fromX, int toX, int lowerYLimit, int upperYLimit, out int minY, out int maxY, out int median)
    {
      maxY = TilesY;
      minY = -1;

      int sum = 0;

      for(int x = fromX; x < toX; x++)
      {
        for(int y = lowerYLimit; y < upperYLimit; y++)
        {
          if(this[x, y].IsSolid())
          {
            if(y < maxY)
              maxY = y;

            if(y > minY)
              minY = y;

            sum += y;
            break;
          }
        }
      }

      median = (int)Math.Round((double)sum / (toX - fromX));
    }

    public int FindFirstSolidY(int x, int fromY = 0)
    {
      return FindFirstSolidY(x, fromY, TilesY);
    }

    /// <summary>
    /// Returns the first y in [fromY, toY) whose tile is solid and not marked as liquid, or -1 if
    /// there is none. x is bounded but y indexes Tiles directly, so fromY must be at least 0 and
    /// toY at most TilesY.
    /// </summary>
    public int FindFirstSolidY(int x, int fromY, int toY)
    {
      x = LimitXCoordinate(x);

      for(int y = fromY; y < toY; y++)
      {
        var tile = Tiles[x, y];

        if(tile.IsSolid() && !tile.HasLiquid)
          return y;
      }

      return -1;
    }
    #endregion

    #region Loading
    /// <summary>
    /// Opens the file for shared reading and wraps an open failure the same way Save does. It then
    /// reads the fields in Save's order into a world built by the private constructor. The finally
    /// block closes the reader and with it the stream, both on success and on any read error.
    /// </summary>
    public static TerrariaWorld Load(string path)
    {
      FileStream stream = null;

      try
      {
        stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
      }
      catch(Exception ex)
      {
        var ex2 = new Exception("Failed to open WorldFile from path. See Inner Exception.", ex);
        ex2.Data["path"] = path;
        if(stream != null) stream.Close();

        throw ex2;
      }

      var reader = new BinaryReader(stream, Encoding.ASCII);
      try
      {
        TerrariaWorld world = new TerrariaWorld();

        world.Version = reader.ReadInt32();
        world.Name = reader.ReadString();
        world.ID = reader.ReadInt32();

        world.LeftWorld = reader.ReadInt32();
        world.RightWorld = reader.ReadInt32();
        world.TopWorld = reader.ReadInt32();
        world.BottomWorld = reader.ReadInt32();

        world.TilesY = reader.ReadInt32();
        world.TilesX = reader.ReadInt32();
        world.SpawnTileX = reader.ReadInt32();
        world.SpawnTileY = reader.ReadInt32();
        world.ZeroLevel = (int)reader.ReadDouble();
        world.RockLayer = (int)reader.ReadDouble();

        world.State.Time = reader.ReadDouble();
        world.State.DayTime = reader.ReadBoolean();
        world.State.MoonPhase = reader.ReadInt32();
        world.State.BloodMoon = reader.ReadBoolean();

        world.DungeonX = reader.ReadInt32();
        world.DungeonY = reader.ReadInt32();

        world.State.DownedBoss1 = reader.ReadBoolean();
        world.State.DownedBoss2 = reader.ReadBoolean();
        world.State.DownedBoss3 = reader.ReadBoolean();
        world.State.ShadowOrbSmashed = reader.ReadBoolean();
        world.State.SpawnMeteor = reader.ReadBoolean();
        world.State.ShadowOrbCount = reader.ReadByte();

        world.Invasion.Delay = reader.ReadInt32();
        world.Invasion.Size = reader.ReadInt32();
        world.Invasion.Type = reader.ReadInt32();
        world.Invasion.XCoordinate = reader.ReadDouble();

        // every stored tile takes at least four bytes (active, lighted, wall and liquid flags)
        if(world.TilesX < 0 || world.TilesY < 0 ||
           (long)world.TilesX * world.TilesY * 4 > stream.Length - stream.Position)
        {
          var ex = new InvalidDataException("WorldFile tile dimensions do not match the file size.");
          ex.Data["path"] = path;
          throw ex;
        }

        // Allocated only after the size check, so a corrupt header cannot ask for a grid the file
        // could not hold. For example, 8400 by 2400 tiles need at least 80,640,000 bytes left.
        world.Tiles = new Tile[world.TilesX, world.TilesY];

        for(var i = 0; i < world.TilesX; i++)
          for(var j = 0; j < world.TilesY; j++)
            world.Tiles[i, j] = Tile.Read(reader, i, j, world);

        // Always reads all 1000 chest flags and then all 1000 sign flags, matching the fixed
        // tables Save writes; only slots flagged true carry data.
        for(var i = 0; i < 1000; i++)
        {
          if(reader.ReadBoolean())
            world.Chests.Add(MapElements.Chest.Read(reader));
        }

        for(var i = 0; i < 1000; i++)
        {
          if(reader.ReadBoolean())
            world.Signs.Add(MapElements.Sign.Read(reader));
        }

        return world;
      }
      finally
      {
        reader.Close();
      }
    }
    #endregion

    #region Classes
    public class GameState
    {
      #region ctor
      internal GameState()
      {
        ResetTime();
      }
      #endregion

      public double Time { get; set; }
      public bool DayTime { get; set; }
      public int MoonPhase { get; set; }
      public bool DownedBoss1 { get; set; }
      public bool DownedBoss2 { get; set; }
      public bool DownedBoss3 { get; set; }
      public bool ShadowOrbSmashed { get; set; }
      public bool SpawnMeteor { get; set; }
      public byte ShadowOrbCount { get; set; }
      public bool BloodMoon { get; set; }

      public void ResetTime()
      {
        DayTime = true;
        MoonPhase = 0;
        Time = 13500;
        BloodMoon = false;
      }
    }

    public class InvasionInfo
    {
      public int Delay { get; set; }
      public int Size { get; set; }
      public int Type { get; set; }
      public double XCoordinate { get; set; }
    }

    /// <summary>
    /// A single grid cell that knows its coordinates and its world. Its neighbour properties return
    /// null past the grid edge, whereas the world indexer bounds the coordinates instead.
    /// </summary>
    public sealed class Tile
    {
      private readonly TerrariaWorld m_world;

      private TileType m_type;

      #region ctor
      internal Tile(int x, int y, TerrariaWorld world)
      {
        FrameX = -1;
        FrameY = -1;

        X = x;
        Y = y;

        m_world = world;
        Lighted = true;
      }
      #endregion

      public int X { get; private set; }
      public int Y { get; private set; }

      public bool Active { get; set; }
      public bool Reserved { get; set; }

      public short FrameX { get; set; }
      public short FrameY { get; set; }

      public bool IsLava { get; set; }
      public bool Lighted { get; set; }
      public bool HasLiquid { get; set; }

      /// <summary>
      /// Setting any type other than Unknown activates the tile and clears Lighted; Unknown
      /// deactivates it and leaves Lighted alone. Read depends on this: it sets Type after reading
      /// the active flag and reads Lighted only afterwards, so the stored light value is the one
      /// kept.
      /// </summary>
      public TileType Type
      {
        get { return m_type; }
        set
        {
          if(value != TileType.Unknown)
          {
            Active = true;
            Lighted = false;
          }
          else
          {
            Active = false;
          }

          m_type = value;
        }
      }
      public WallType WallType { get; set; }

      public Tile UpperLeftNeighbor
      {
        get
        {
          if(this.X > 0 && this.Y > 0)
            return m_world.Tiles[this.X - 1, this.Y - 1];
          else
            return null;
        }
      }
      public Tile LowerLeftNeighbor
      {
        get
        {
          if(this.X > 0 && this.Y < m_world.TilesY - 1)
            return m_world.Tiles[this.X - 1, this.Y + 1];
          else
            return null;
        }
      }
      public Tile LeftNeighbor
      {
        get
        {
          if(this.X > 0)
            return m_world.Tiles[this.X - 1, this.Y];
          else
            return null;
        }
      }
      public Tile UpperRightNeighbor
      {
        get
        {
          if(this.X < m_world.TilesX - 1 && this.Y > 0)
            return m_world.Tiles[this.X + 1, this.Y - 1];
          else
            return null;
        }
      }
      public Tile LowerRightNeighbor
      {
        get
        {
          if(this.X < m_world.TilesX - 1 && this.Y < m_world.TilesY - 1)
            return m_world.Tiles[this.X + 1, this.Y + 1];
          else
            return null;
        }
      }
      public Tile RightNeighbor
      {
        get
        {
          if(this.X < m_world.TilesX - 1)
            return m_world.Tiles[this.X + 1, this.Y];
          else
            return null;
        }
      }
      public Tile UpperNeighbor
      {
        get
        {
          if(this.Y > 0)
            return m_world.Tiles[this.X, this.Y - 1];
          else
            return null;
        }
      }
      public Tile LowerNeighbor
      {
        get
        {
          if(this.Y < m_world.TilesY - 1)
            return m_world.Tiles[this.X, this.Y + 1];
          else
            return null;
        }
      }

      public Tile this[Orientation dir]
      {
        get
        {
          switch(dir)
          {
            case Orientation.Up:
              return UpperNeighbor;
            case Orientation.Down:
              return LowerNeighbor;
            case Orientation.Left:
              return LeftNeighbor;
            case Orientation.Right:
              return RightNeighbor;
            default:
              return null;
          }
        }
      }

      /// <summary>
      /// Reads one cell in the layout Write produces. The order is: active flag; type byte, plus
      /// two shorts for frame-important types; lighted flag; wall flag plus wall byte; liquid flag
      /// plus amount byte and lava flag. Only an amount of exactly 255 sets HasLiquid. For example,
      /// a stored 128 still consumes the lava flag but yields no liquid.
      /// </summary>
      public static Tile Read(BinaryReader reader, int x, int y, TerrariaWorld world)
      {
        var tile = new Tile(x, y, world);

        tile.Active = reader.ReadBoolean();
        if(tile.Active)
        {
          tile.Type = (TileType)reader.ReadByte();

          if(TileHelper.IsFrameImportant(tile.Type))
          {
            tile.FrameX = reader.ReadInt16();
            tile.FrameY = reader.ReadInt16();
          }
        }

        tile.Lighted = reader.ReadBoolean();

        if(reader.ReadBoolean())
          tile.WallType = (WallType)reader.ReadByte();

        if(reader.ReadBoolean())
        {
          tile.HasLiquid = reader.ReadByte() == 255;
          tile.IsLava = reader.ReadBoolean();
        }

        return tile;
      }

      /// <summary>
      /// Mirrors Read field by field. The liquid amount is always written as 255, so HasLiquid
      /// survives a round trip, and a WallType of 0 writes only a false flag.
      /// </summary>
      public void Write(BinaryWriter writer)
      {
        writer.Write(Active);
        if(Active)
        {
          writer.Write((byte)Type);

          if(TileHelper.IsFrameImportant(Type))
          {
            writer.Write(FrameX);
            writer.Write(FrameY);
          }
        }

        writer.Write(Lighted);

        if(WallType > 0)
        {
          writer.Write(true);
          writer.Write((byte)WallType);
        }
        else
          writer.Write(false);

        if(HasLiquid)
        {
          writer.Write(true);
          writer.Write((byte)(HasLiquid ? 255 : 0));
          writer.Write(IsLava);
        }
        else
          writer.Write(false);
      }

      public bool IsSolid()
      {
        return Active && TileHelper.IsSolid(Type);
      }

      public bool IsSolidOnTop()
      {
        return Active && TileHelper.IsSolidOnTop(Type);
      }
    }
    #endregion
  }
}
