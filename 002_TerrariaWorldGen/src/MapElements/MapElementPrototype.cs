/*
 * Abstract base for placeable map objects whose PlaceAt returns a type-specific result. It holds a
 * footprint size and a flag for searching around a requested cell. CanBePlacedAt tests one
 * footprint against world bounds, emptiness and solid ground. The FindPlace overloads run that
 * test on a cell or, through ApplyToCellAndNeighbors, on nearby cells, and write the fitting
 * coordinates back through ref.
 */
using System.Linq;
using cope.Helper;

namespace TerrariaWorldGen.MapElements
{
    public abstract class MapElementPrototype<T>
    {
        #region Ctor

        protected MapElementPrototype(int width, int height, bool checkNeighbours)
        {
            Width = width;
            Height = height;
            CheckNeighbours = checkNeighbours;
        }

        protected MapElementPrototype()
        {
            Width = 1;
            Height = 1;
            CheckNeighbours = false;
        }
        #endregion

        #region Properties

        protected int Height
        {
            get;
            set;
        }

        protected int Width
        {
            get;
            set;
        }

        protected bool CheckNeighbours
        {
            get;
            set;
        }
        #endregion

        #region Methods

        #region PlaceAt

        public abstract string Name
        {
            get;
        }
        public abstract T PlaceAt(int lowerLeftX, int lowerLeftY, TerrariaWorld world, IRandomProvider random);
        #endregion

        /// <summary>
        /// Treats (x, y) as the lower-left cell; the y - h &gt;= 0 bound and the negative height
        /// passed to Rectangle place the footprint toward smaller y, and row y + 1 must be solid
        /// under every column. For example x = 10, y = 50, w = 2, h = 3 needs 12 &lt; TilesX, 51
        /// &lt; TilesY and 47 &gt;= 0, then an empty, liquid-free rectangle and solid tiles at (10,
        /// 51) and (11, 51).
        /// </summary>
        protected virtual bool CanBePlacedAt(TerrariaWorld world, int x, int y, int w, int h)
        {
            if (x + w >= world.TilesX)
                return false;
            if (y + 1 >= world.TilesY || y - h < 0)
                return false;

            if (world.Tiles.Rectangle(x, y, w, -h).All(t => !t.Active && !t.HasLiquid))
            {
                for (int i = 0; i < w; i++)
                {
                    if (!world.Tiles[x + i, y + 1].IsSolid())
                        return false;
                }
                return true;
            }
            return false;
        }

        protected bool FindPlace(TerrariaWorld world, ref int x, ref int y, int width, int height)
        {
            // -1 marks that nothing fitted, and x and y change only when the callback recorded a
            // fitting cell.
            int px = -1;
            int py = -1;
            world.Tiles.ApplyToCellAndNeighbors(x, y,
                                                (cx, cy) =>
                                                    {
                                                        // Returning true reports to ApplyToCellAndNeighbors
                                                        // that this cell fits.
                                                        if (CanBePlacedAt(world, cx, cy, width, height))
                                                        {
                                                            px = cx;
                                                            py = cy;
                                                            return true;
                                                        }
                                                        return false;
                                                    });
            if (px == -1 || py == -1)
                return false;
            x = px;
            y = py;
            return true;
        }

        protected bool FindPlace(TerrariaWorld world, ref int x, ref int y)
        {
            // Without neighbour search only the given cell is tested, and x and y are left as
            // passed in.
            if (!CheckNeighbours)
                return CanBePlacedAt(world, x, y, Width, Height);

            int px = -1;
            int py = -1;
            world.Tiles.ApplyToCellAndNeighbors(x, y,
                                                (cx, cy) =>
                                                    {
                                                        if (CanBePlacedAt(world, cx, cy, Width, Height))
                                                        {
                                                            px = cx;
                                                            py = cy;
                                                            return true;
                                                        }
                                                        return false;
                                                    });
            if (px == -1 || py == -1)
                return false;
            x = px;
            y = py;
            return true;
        }
        #endregion
    }
}
