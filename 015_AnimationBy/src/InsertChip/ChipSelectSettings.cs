/*
 * Groups the tuning values for chip select, unselect, set and show animations into plain structs
 * that Unity can serialize and edit in the inspector, with DOTween Ease values naming each easing
 * curve. The structs hold only data, so assigning one copies all of its values.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace InsertChip
{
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
        public bool IsActiveOptionalWire;
        public bool IsSimulateWhenOutsideBounds;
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

        /// <summary>
        /// This second group of show values is the only one the constructor fills.
        /// </summary>
        public Vector3 OriginPosition;
        public Vector3 ShowPosition;
        public Vector3 ShowRotation;
        public float RotationSpeed;
        public Vector3 TargetScale;
        public float ShowDuration;
        public Ease ShowEaseType;

        /// <summary>
        /// Chaining to this() zeroes every field first, so the six fields above OriginPosition keep
        /// their defaults (0, Vector2.zero and the default Ease) while only the seven passed values
        /// are set.
        /// </summary>
        public ChipShowSettings(Vector3 originPosition, Vector3 showPosition, Vector3 showRotation, float rotationSpeed,
            Vector3 targetScale, float showDuration, Ease showEaseType) : this()
        {
            OriginPosition = originPosition;
            ShowPosition = showPosition;
            ShowRotation = showRotation;
            RotationSpeed = rotationSpeed;
            TargetScale = targetScale;
            ShowDuration = showDuration;
            ShowEaseType = showEaseType;
        }
    }
}
