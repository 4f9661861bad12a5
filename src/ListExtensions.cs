/*
 * Splits a list into consecutive chunks of a given size; the last chunk may be shorter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class ListExtensions {
    /// <summary>
    /// Groups items by index divided by chunkSize: 7 items with size 3 give chunks of 3, 3 and 1. A
    /// size of 0 throws DivideByZeroException.
    /// </summary>
    public static List<List<T>> ChunkBy<T>(this List<T> source, int chunkSize) {
        return source
            .Select((x, i) => new {Index = i, Value = x})
            .GroupBy(x => x.Index/chunkSize)
            .Select(x => x.Select(v => v.Value).ToList())
            .ToList();
    }
}
