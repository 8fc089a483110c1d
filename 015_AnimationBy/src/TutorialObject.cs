using System.Collections;
using UnityEngine;

/// <summary>
/// Abstract tutorial object.
/// </summary>
public abstract class TutorialObject : MonoBehaviour
{
    public bool showOnStart;

    bool IsActive;

    IEnumerator couroutine;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    public virtual void Awake()
    {
        // Which action runs depends on the component actually attached. A TutorialText fades its
        // mesh, and a TutorialAnimation fires its trigger. Any other subclass only logs a warning.
        if (showOnStart)
        {
            if (GetComponent<TutorialText>())
                ShowTextFast(GetComponent<MeshRenderer>());
            else if (GetComponent<TutorialAnimation>())
            {
                GetComponent<TutorialAnimation>().Play();
                IsActive = true;
            }
            else
                Debug.LogWarning("TutorialObject not found");
        }
        else
        {
            if (GetComponent<TutorialText>())
                HideTextFast(GetComponent<MeshRenderer>());
            else if (GetComponent<TutorialAnimation>())
            {
                GetComponent<TutorialAnimation>().Stop();
                IsActive = false;
            }
            else
                Debug.LogWarning("TutorialObject not founded");
        }
    }

    /// <summary>
    /// Show mesh with fade animation.
    /// </summary>
    /// <param name="_text">Mesh.</param>
    /// <param name="_duration">Fade animation duraton.</param>
    public virtual void ShowText(MeshRenderer _text, float _duration)
    {
        // Only one fade runs at a time. The old one is stopped so two coroutines never write the
        // alpha at once.
        if (couroutine != null)
        {
            StopCoroutine(couroutine);
        }

        couroutine = TextAlphaChange(_text, true, _duration);
        StartCoroutine(couroutine);
    }

    /// <summary>
    /// Hide mesj with fade animation.
    /// </summary>
    /// <param name="_text">Mesh.</param>
    /// <param name="_duration">Fade animation duraton.</param>
    public virtual void HideText(MeshRenderer _text, float _duration)
    {
        if (couroutine != null)
        {
            StopCoroutine(couroutine);
        }

        couroutine = TextAlphaChange(_text, false, _duration);
        StartCoroutine(couroutine);
    }

    /// <summary>
    /// Show mesh immediately.
    /// </summary>
    /// <param name="_text">Mesh.</param>
    public virtual void ShowTextFast(MeshRenderer _text)
    {
        if (couroutine != null)
        {
            StopCoroutine(couroutine);
        }

        // The colour is white with full alpha. This overwrites any tint set on the material.
        SetTextColor(_text, new Color(1, 1, 1, 1));
        IsActive = true;
    }

    /// <summary>
    /// Hide mesh immediately.
    /// </summary>
    /// <param name="_text">Mesh.</param>
    public virtual void HideTextFast(MeshRenderer _text)
    {
        if (couroutine != null)
        {
            StopCoroutine(couroutine);
        }

        SetTextColor(_text, new Color(1, 1, 1, 0));
        IsActive = false;
    }

    /// <summary>
    /// Change animation on current object.
    /// </summary>
    /// <param name="_animator">Animator.</param>
    /// <param name="_trigger">Animator trigger.</param>
    public virtual void ChangeAnimationByTrigger(Animator _animator, string _trigger)
    {
        // SetTrigger with a name the Animator does not have raises no exception.
        _animator.SetTrigger(_trigger);
    }

    /// <summary>
    /// Each step removes deltaTime and then writes the alpha. Example: with a duration of 1 and a
    /// step of 0.25, showing gives 0.25, 0.5, 0.75, 1. A duration of zero or less skips the loop,
    /// so the alpha stays unchanged.
    /// </summary>
    IEnumerator TextAlphaChange(MeshRenderer _text, bool _isShow, float _duration)
    {

        float fade;
        float timer = _duration;

        while (timer > 0)
        {
            timer -= Time.deltaTime;
            // On the last step timer can drop below zero. The fade then passes the end, for
            // example 1.1 when showing.
            fade = (_isShow == true) ? 1 - timer / _duration : timer / _duration;
            SetTextColor(_text, new Color(1, 1, 1, fade));
            // The next step waits for a fixed update but still advances by Time.deltaTime.
            yield return new WaitForFixedUpdate();
        }
    }

    void SetTextColor(MeshRenderer _text, Color _color)
    {
        // Renderer.material creates a per-renderer material instance, so the fade affects only
        // this object.
        _text.material.SetColor("_Color", _color);
    }
}
