using UnityEngine;

/// <summary>
/// Camera drag input for the collection screen; the per-frame work belongs in Update.
/// </summary>
public class AlbumInputController : MonoBehaviour
{
    [SerializeField] private Transform m_cameraTarget;
    [SerializeField] private float m_inputSpeed;
    [SerializeField] private Transform m_p1;
    [SerializeField] private Transform m_p2;
    [SerializeField] private float m_sensitivity;
    private Vector3 m_previousMousePosition;
    /// <summary>
    /// Mouse position from the previous frame, kept so each frame can measure drag movement.
    /// </summary>
    private float m_time;
    
    private void Update() { }
}
