using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the visual effects: an instance of the effect's prefab at the requested point and scale,
/// removed after its lifetime.
/// </summary>
public class VFXManager : MonoBehaviour
{
    [Serializable]
    public class Effect
    {
        public TypeVFX type;
        public GameObject prefab;
        public float lifetime = 1f;
    }

    public static VFXManager instance;

    [SerializeField] private List<Effect> m_effects = new List<Effect>();

    private void Awake()
    {
        instance = this;
    }

    public void PlayEffect(VFXRequest request)
    {
        Effect effect = m_effects.Find(e => e.type == request.type);
        if (effect == null || effect.prefab == null)
            return;
        GameObject instance = Instantiate(effect.prefab, request.pos, Quaternion.identity);
        instance.transform.localScale = Vector3.one * request.effectScale;
        Destroy(instance, effect.lifetime);
    }
}
