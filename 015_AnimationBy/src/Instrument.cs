/*
 * Drives a tool that appears, follows an interaction target and disappears, exposing whether it is
 * busy through a reactive property. StartInteract binds it to a module's type and optional
 * interfaces and starts a coroutine that plays the appear clip. ContinueInteract accepts only the
 * same module type. StartDisappear clears the target, raises OnEndInteract and plays the disappear
 * clip before its callback. A new interaction is refused until StartDisappear has cleared the
 * current target.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using UnityEngine;

using UniRx;
using DG.Tweening;

public class Instrument : MonoBehaviour
{
    public event Action<Instrument>             OnEndInteract;

    [SerializeField] private Animation _targetAnim;
    [SerializeField] private string _appearAnimName;
    [SerializeField] private string _disappearAnimName;
    [SerializeField] private GameObject[] _objectsNotForPreview;

    public interface IInteractable
    {
        bool IsModuleActive { get; }
        bool IsInteractable { get; }
        bool IsForceInteractable { get; }
    }

    public interface IInteractablePosition
    {
        Vector3 Position { get; }
    }

    /// <summary>
    /// True whenever a target object is set.
    /// </summary>
    public IReadOnlyReactiveProperty<bool> IsInteraction => _lastInteractObject.Select(o => o != null).ToReadOnlyReactiveProperty();
    private IReactiveProperty<GameObject> _lastInteractObject { get; } = new ReactiveProperty<GameObject>(null);

    public ModuleType Type { get; private set; }

    public IInteractable LastInteractable => _lastInteractable;
    private IInteractable _lastInteractable = null;
    
    private IInteractablePosition _lastInteractablePos = null;

    public void StartInteract(ModuleClass moduleClass, GameObject targetInteractObject, bool initialInteraction = false)
    {
        // Refuses to start while a previous target is still set.
        if(_lastInteractObject.Value != null)
        {
            Debug.LogError("Cannot start interaction because last interaction isn't after finish" + gameObject.name);
            return;
        }

        if (initialInteraction)
            this.gameObject.SetActive(true);

        _lastInteractObject.Value = targetInteractObject;
        Type = moduleClass.ModuleType;
        // Each interface reference is null when the module does not implement it.
        _lastInteractable = (moduleClass is IInteractable) ? (moduleClass as IInteractable) : null;
        _lastInteractablePos = (moduleClass is IInteractablePosition) ? (moduleClass as IInteractablePosition) : null;
        StartCoroutine(InteractWithObject());
    }

    public void StartDisappear(Action onDisappeared = null)
    {
        _lastInteractObject.Value = null;
        OnEndInteract?.Invoke(this);

        // With no Animation component the callback runs at once.
        if (_targetAnim == null)
        {
            onDisappeared?.Invoke();
            return;
        }

        // Enables the named state and makes its clip the default, so the argument-less Play plays
        // it.
        AnimationState state = _targetAnim[_disappearAnimName];
        state.enabled = true;
        _targetAnim.clip = state.clip;
        _targetAnim.Play();

        // Checks isPlaying every frame and invokes the callback only once, on the first frame the
        // clip has stopped.
        _targetAnim.ObserveEveryValueChanged(a => a.isPlaying)
            .Where(isPlaying => isPlaying == false)
            .First()
            .Subscribe(_ => onDisappeared?.Invoke());
    }

    private IEnumerator InteractWithObject()
    {
        if (_targetAnim != null)
        {
            AnimationState state = _targetAnim[_appearAnimName];
            state.enabled = true;
            _targetAnim.clip = state.clip;
            _targetAnim.Play();

            // Yields each frame until the appear clip ends, and only then clears the clip and
            // activates the objects hidden in preview.
            while (_targetAnim.isPlaying == true)
            {
                yield return null;
            }

            _targetAnim.clip = null;
            _objectsNotForPreview.ForEach(x => x.SetActive(true));
        }
    }

    private void RefreshTransform(bool firstRefresh = false)
    {
        if (_lastInteractablePos != null)
        {
            // On a first refresh an interactable module puts the tool at the local origin instead
            // of the module's position.
            if (firstRefresh == true)
                transform.localPosition = _lastInteractable != null && _lastInteractable.IsInteractable == true ? Vector3.zero :
                    _lastInteractablePos.Position;
            else
                transform.localPosition = _lastInteractablePos.Position;
        }
    }

    public bool ContinueInteract(ModuleClass moduleClass, GameObject interactObject)
    {
        // A different module type is rejected and leaves the current target unchanged.
        if (Type != moduleClass.ModuleType)
        {
            Debug.LogError("Module is not binded");
            return false;
        }

        _lastInteractObject.Value = interactObject;
        RefreshTransform(false);

        return true;
    }
    
    public void StartPreview()
    {
        // Moves every child renderer onto the preview sorting layer.
        gameObject.GetComponentsInChildren<Renderer>().ForEach(x => x.sortingLayerName = Constants.PREVIEW_LAYER);
    }
}
