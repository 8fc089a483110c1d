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
    /// <summary>
    /// Mouse position from the previous frame, kept so each frame can measure drag movement.
    /// </summary>
    private Vector3 m_previousMousePosition;
    /// <summary>
    /// Where the camera target stands between m_p1 (0) and m_p2 (1).
    /// </summary>
    private float m_time;
    
    /// <summary>
    /// A drag to the left moves the target from m_p1 towards m_p2; the camera target follows it at m_inputSpeed.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
            m_previousMousePosition = Input.mousePosition;
        if (Input.GetMouseButton(0))
        {
            var delta = Input.mousePosition - m_previousMousePosition;
            m_previousMousePosition = Input.mousePosition;
            m_time = Mathf.Clamp01(m_time - delta.x * m_sensitivity);
        }
        var target = Vector3.Lerp(m_p1.position, m_p2.position, m_time);
        m_cameraTarget.position = Vector3.Lerp(m_cameraTarget.position, target, m_inputSpeed * Time.deltaTime);
    }
}
