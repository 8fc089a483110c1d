using System;
using UnityEngine;

namespace RaldeRa
{
    /// <summary>
    /// Inclusive-looking Min and Max pair used for ranges such as delay, lifetime and reward count.
    /// </summary>
    [Serializable]
    public class Index2D
    {
        public int Min;
        public int Max;
    }

    public static class Index2DExt
    {
        /// <summary>
        /// A value from Min to Max, both included.
        /// </summary>
        public static int Random(this Index2D index)
        {
            return UnityEngine.Random.Range(index.Min, index.Max + 1);
        }
    }
}
