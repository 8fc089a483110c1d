using DG.Tweening;
using UnityEngine;

/// <summary>Tweens of a material's shader properties.</summary>
public static class MaterialExtensions
{
    /// <summary>Moves the material's dissolve property to the value over the duration.</summary>
    public static Tweener DODissolveTime(this Material material, string property, float endValue, float duration)
    {
        return DOTween.To(() => material.GetFloat(property), value => material.SetFloat(property, value), endValue, duration);
    }
}
