using UnityEngine;

/// <summary>
/// The project's layers, each able to test whether an object lies in it.
/// </summary>
public static class MF_Layers
{
    public static readonly Layer Default = new Layer(0);

    public readonly struct Layer
    {
        private readonly int m_index;

        public Layer(int index) => m_index = index;

        public int Mask => 1 << m_index;

        /// <summary>Whether the object is in this layer; false for no object.</summary>
        public bool HasMask(GameObject gameObject) => gameObject != null && ((1 << gameObject.layer) & Mask) != 0;
    }
}
