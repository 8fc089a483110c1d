using UnityEngine;

/// <summary>
/// A renderer drawn into the blink mask by CameraBlinkingObjects, with the mask material made for
/// it.
/// </summary>
public class DrawRenderer : MonoBehaviour
{
    [SerializeField]
    private Renderer m_renderer;

    public Renderer Renderer => m_renderer != null ? m_renderer : m_renderer = GetComponent<Renderer>();

    public Material Material { get; set; }
}
