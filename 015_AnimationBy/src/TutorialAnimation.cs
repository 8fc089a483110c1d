using UnityEngine;

/// <summary>
/// Controller to play or stop current animation on mesh.
/// </summary>
public class TutorialAnimation : TutorialObject
{
    [SerializeField] string playTrigger;
    [SerializeField] string stopTrigger;
    [SerializeField] Animator animator;


    private void Awake()
    {
        base.Awake();
        // The Animator is fetched from this GameObject here, and that replaces any inspector
        // value. Because it comes after base.Awake, the base Awake's Play or Stop call runs before
        // this line.
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Play current animation.
    /// </summary>
    public void Play()
    {
        ChangeAnimationByTrigger(animator, playTrigger);
    }

    /// <summary>
    /// Stop current animation.
    /// </summary>
    public void Stop()
    {
        ChangeAnimationByTrigger(animator, stopTrigger);
    }

    /// <summary>
    /// Reset runs in the editor when the component is added or reset. New animations start stopped.
    /// </summary>
    private void Reset()
    {
        showOnStart = false;
    }
}
