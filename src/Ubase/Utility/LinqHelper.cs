/*
 * Adds a lazy DistinctBy that yields, in source order, only the first element for each key; null
 * elements are skipped before keySelector runs. For example, keys 1, 2, 1 yield the first two
 * elements.
 */
using System;
using System.Collections.Generic;

namespace TELVIDEX.Ubase.Utility
{
    public static class LinqHelper
    {
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source,
                                                                        Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                if (element != null && seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }
    }
}
