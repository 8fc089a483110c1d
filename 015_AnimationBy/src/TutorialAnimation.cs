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
        // The Animator is fetched from this GameObject here, and that replaces any inspector
        // value. It comes before base.Awake, whose Play or Stop call uses it.
        animator = GetComponent<Animator>();
        base.Awake();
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
