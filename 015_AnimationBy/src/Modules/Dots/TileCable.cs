using System;
using System.Collections.Generic;
using UnityEngine;

namespace Module.Dots
{
    /// <summary>The cable drawn over a cell, as its points.</summary>
    [Serializable]
    public class TileCable
    {
        [SerializeField] private List<Vector3> m_points = new List<Vector3>();

        public void RemoveAllPoints() => m_points.Clear();
    }
}
