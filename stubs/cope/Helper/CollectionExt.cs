// Stand-in for the missing cope library: written from its callers in this repository.
using System;
using System.Collections.Generic;

namespace cope.Helper
{
    /// <summary>
    /// List and sequence helpers.
    /// </summary>
    public static class CollectionExt
    {
        /// <summary>
        /// Adds all the items.
        /// </summary>
        public static void Add<T>(this List<T> list, params T[] items)
        {
            list.AddRange(items);
        }

        /// <summary>
        /// The index of the last item that matches, or -1 when none does.
        /// </summary>
        public static int LastIndex<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0, last = -1;
            foreach (var item in source)
            {
                if (predicate(item))
                    last = index;
                index++;
            }
            return last;
        }
    }
}
