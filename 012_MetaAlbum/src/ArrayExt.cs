/*
 * Extension helpers that copy a slice of an array or return a reordered copy of it.
 */
using System;
using System.Linq;
using UnityEngine;

public static class ArrayExt 
{
    public static T[] SubArray<T>(this T[] data, int index, int length){
        T[] result = new T[length];
        Array.Copy(data, index, result, 0, length);
        return result;
     }

    public static T[] Shuffle<T>(this T[] array)
    {
        var rnd = new System.Random();
        // Sorts by a random key for each element, so the input array itself is not changed.
        return array.OrderBy(x => rnd.Next()).ToArray();
    }
}
