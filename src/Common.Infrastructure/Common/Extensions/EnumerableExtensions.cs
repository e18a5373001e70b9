/*
 * True only for a non-null sequence with at least one element; null gives false instead of
 * throwing.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common.Infrastructure.Common.Extensions
{
    public static class EnumerableExtensions
    {
        public static bool HasItems<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }
    }
}
