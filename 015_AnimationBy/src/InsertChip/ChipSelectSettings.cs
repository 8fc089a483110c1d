using System;
using DG.Tweening;
using UnityEngine;

namespace InsertChip
{
    /// <summary>
    /// Serializable lets Unity save and edit these structs inline in the Inspector. Being value
    /// types, a copied settings value never shares later edits with its source.
    /// </summary>
    [Serializable]
    public struct ChipSelectSettings
    {
        public float distanceFactor;
        public float forwardFactorOnSelect;
        public float hitDistanceMultiple;
        public Vector2 sizeFactor;
        public float scaleFactor;
        public float speed;
        public Ease ease;
    }

    [Serializable]
    public struct ChipUnselectSettings
    {
        public float scaleFactor;
        public float speed;
        public Ease ease;
    }

    [Serializable]
    public struct ChipSetSettings
    {
        public float speed;
        public Ease ease;
    }

    [Serializable]
    public struct ChipShowSettings
    {
        public float distanceFactor;
        public Vector2 sizeFactor;
        public float scaleFactor;
        public float delay;
        public float speed;
        public Ease ease;
    }
}
