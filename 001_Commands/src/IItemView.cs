/*
 * Display settings for an item view: a scale multiplier and an optional rotation override.
 */
using UnityEngine;

public interface IItemView
{
    float MultipleScale { get; }
    bool NeedOverrideRotation { get; }
    Vector3 OverrideRotation { get; }
}
