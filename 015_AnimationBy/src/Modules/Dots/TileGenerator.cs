using System;
using UnityEngine;

namespace Module.Dots
{
    /// <summary>The dot a path starts or ends on, of its colour; white on a plain cell.</summary>
    [Serializable]
    public class TileGenerator
    {
        public Color Color = Color.white;
    }
}
