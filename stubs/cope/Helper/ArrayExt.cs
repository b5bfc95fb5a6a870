// Stand-in for the missing cope library: written from its callers in this repository.
using System;
using System.Collections.Generic;

namespace cope.Helper
{
    /// <summary>
    /// Walks parts of two-dimensional arrays indexed [x, y].
    /// </summary>
    public static class ArrayExt
    {
        /// <summary>
        /// The cells w columns wide from column x and h rows down from row y; a negative h gives the
        /// |h| rows above y, leaving row y out. Cells outside the array are left out.
        /// </summary>
        public static IEnumerable<T> Rectangle<T>(this T[,] array, int x, int y, int w, int h)
        {
            if (h < 0)
            {
                y += h;
                h = -h;
            }
            int fromX = Math.Max(x, 0), toX = Math.Min(x + w, array.GetLength(0));
            int fromY = Math.Max(y, 0), toY = Math.Min(y + h, array.GetLength(1));
            for (int i = fromX; i < toX; i++)
            {
                for (int j = fromY; j < toY; j++)
                    yield return array[i, j];
            }
        }

        /// <summary>
        /// Tries func on the cell, then on its neighbours inside the array; returns true at the
        /// first true, else false.
        /// </summary>
        public static bool ApplyToCellAndNeighbors<T>(this T[,] array, int x, int y, Func<T, bool> func)
        {
            return ApplyToCellAndNeighbors(array, x, y, (cx, cy) => func(array[cx, cy]));
        }

        /// <summary>
        /// Tries func with the coordinates of the cell, then of its neighbours inside the array;
        /// returns true at the first true, else false.
        /// </summary>
        public static bool ApplyToCellAndNeighbors<T>(this T[,] array, int x, int y, Func<int, int, bool> func)
        {
            if (Inside(array, x, y) && func(x, y))
                return true;
            for (int dy = -1; dy <= 1; dy++)
            {
                for (int dx = -1; dx <= 1; dx++)
                {
                    if ((dx != 0 || dy != 0) && Inside(array, x + dx, y + dy) && func(x + dx, y + dy))
                        return true;
                }
            }
            return false;
        }

        private static bool Inside<T>(T[,] array, int x, int y)
        {
            return x >= 0 && y >= 0 && x < array.GetLength(0) && y < array.GetLength(1);
        }
    }
}
