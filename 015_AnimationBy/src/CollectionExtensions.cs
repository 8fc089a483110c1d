/*
 * Extension helpers: ForEach runs an action on each item in turn, and CheckContainsObject looks a
 * GameObject up in an array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CollectionExtensions
{
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (T item in source)
            action(item);
    }

    /// <summary>
    /// Whether the array holds this very object.
    /// </summary>
    public static bool CheckContainsObject(this GameObject[] objects, GameObject target)
    {
        // IndexOf returns -1 when absent, so any index from 0 means found.
        return Array.IndexOf(objects, target) >= 0;
    }
}
