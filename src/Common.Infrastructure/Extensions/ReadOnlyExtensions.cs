/*
 * Copies a sequence into a new list and wraps it read-only, so later changes to the source don't
 * show through.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common.Infrastructure.Extensions
{
    public static class ReadOnlyExtensions
    {
        public static IReadOnlyList<T> ToExtendedReadOnly<T>(this IEnumerable<T> source)
        {
            return source.ToList().AsReadOnly();
        }
    }
}
