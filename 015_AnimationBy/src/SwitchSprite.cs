/*
 * Cycles a sprite renderer through a list of sprites, each flagged correct or not, and raises
 * m_onSetCorrect with the flag of the sprite now shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public partial class SwitchSprite : MonoBehaviour
{
    [SerializeField] private UnityEventBool m_onSetCorrect;

    [SerializeField] private List<SpriteObject> spriteObjects;

    [SerializeField] private SpriteRenderer spriteRenderer;

    private int index = 0;

    private void Awake()
    {
        if (spriteRenderer == null)
            spriteRenderer = GetComponent<SpriteRenderer>();
    }

    [Serializable]
    public class SpriteObject
    {
        public Sprite Sprite;
        public bool IsCorrect;
    }

    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset; an empty list gets one
    /// entry built from the renderer's current sprite.
    /// </summary>
    private void Reset()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

        if (spriteObjects.Count > 0) return;

        spriteObjects.Add(new SpriteObject
        {
            Sprite = spriteRenderer ? spriteRenderer.sprite : null,
            IsCorrect = UnityEngine.Random.value > 0
        });
    }

    public void Switch(int dir = 1)
    {
        // With fewer than two sprites nothing changes and no event fires.
        if (spriteObjects.Count <= 1) return;

        index += dir;

        // Wraps once rather than by modulo: with three sprites, 2 + 1 gives 0 and 0 - 1 gives 2.
        if (index >= spriteObjects.Count)
            index = 0;
        else if (index < 0)
            index = spriteObjects.Count - 1;

        var spriteObject = spriteObjects[index];

        spriteRenderer.sprite = spriteObject.Sprite;
        m_onSetCorrect?.Invoke(spriteObject.IsCorrect);
    }
}
