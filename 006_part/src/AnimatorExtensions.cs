using UnityEngine;

/// <summary>
/// Animator steps a coroutine yields: each acts at once and the coroutine goes on the next frame.
/// </summary>
public static class AnimatorExtensions
{
    public static object Active(this Animator animator, bool active)
    {
        animator.gameObject.SetActive(active);
        return null;
    }

    public static object ToTrigger(this Animator animator, string trigger)
    {
        animator.SetTrigger(trigger);
        return null;
    }
}
