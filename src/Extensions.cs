/*
 * Adds a Clone extension that builds a new list from each element's own Clone result, in the same
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal static class Extensions
{
    public static IList<T> Clone<T>(this IList<T> listToClone) where T : ICloneable
        => listToClone.Select(item => (T)item.Clone()).ToList();
}
