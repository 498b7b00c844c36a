/*
 * Adds a predicate-based IndexOf to any IList<T>, which scans from index 0 and returns the first
 * matching position.
 */
using System;
using System.Collections.Generic;

namespace GALDALOR.Sesam.Commons.ElementModel
{
    internal static class ListExtensions
    {
        public static int IndexOf<T>(this IList<T> source, Func<T, bool> predicate)
        {
            for (var i = 0; i < source.Count; i++)
            {
                if (predicate(source[i]))
                {
                    return i;
                }
            }

            // No match, or an empty list, gives -1.
            return -1;
        }
    }
}
