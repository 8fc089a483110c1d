using DG.Tweening;
using UnityEngine;

/// <summary>
/// A module that the bomb rotates and zooms to: it lists its interactive parts, says whether it
/// zooms and whether it must be zoomed in, and follows the zoom from its start to its end.
/// </summary>
public abstract class RotationModule : ModuleClass
{
    [SerializeField] protected Transform root;
    [SerializeField] protected bool disposeCamera;
    [SerializeField] protected LayerMask rayLayer;
    [SerializeField] protected float zoomMaxProgress = 1f;
    [SerializeField] protected float zoomDuration = 0.5f;
    [SerializeField] private Vector3 m_zoomOffset;
    [SerializeField] private bool m_needZoomInAfterCompleting;
    [SerializeField] private GameObject[] m_interactObjects = new GameObject[0];

    public override ModuleType ModuleType => ModuleType.RotationModule;

    /// <summary>The module's own interactive parts.</summary>
    public GameObject[] InteractObjects => m_interactObjects;

    public virtual bool ZoomInOnStart => false;
    public virtual bool ZoomSupported => false;
    public virtual bool NeedZoomIn => false;
    public bool NeedZoomInAfterCompleting => m_needZoomInAfterCompleting;

    public override void StartModule()
    {
        SetInteractionArray(InteractObjects);
        base.StartModule();
        if (ZoomInOnStart)
            ApplyZoom(true, m_zoomOffset, 0f);
    }

    /// <summary>
    /// Zooms the bomb to this module (or back out) over zoomDuration, reporting the start, the
    /// progress and the end.
    /// </summary>
    public void RotateAndZoom(bool isZoomIn)
    {
        OnStartRotateAndZoomProcess();
        ApplyZoom(isZoomIn, m_zoomOffset, zoomDuration);
        float progress = 0f;
        DOTween.To(() => progress, p =>
            {
                progress = p;
                OnZoomProgress(isZoomIn ? p : zoomMaxProgress - p);
            }, zoomMaxProgress, zoomDuration)
            .SetEase(Ease.Linear)
            .OnComplete(OnEndRotateAndZoomProcess);
    }

    protected virtual void OnStartRotateAndZoomProcess() { }

    protected virtual void OnEndRotateAndZoomProcess() { }

    protected virtual void OnZoomProgress(float progress) { }
}
