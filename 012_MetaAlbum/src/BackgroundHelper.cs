/*
 * Scrolls a RawImage's texture sideways to follow the camera's horizontal movement.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackgroundHelper : MonoBehaviour
{
    [SerializeField] private float speed;

    private float pos;
    private RawImage image;

    private Vector3 m_lastCameraPosition = new Vector3(float.MaxValue, 0, 0);
    [SerializeField] protected Camera m_Camera;
    
    private void Start()
    {
        image = GetComponent<RawImage>();
        pos = image.uvRect.x;
    }

    /// <summary>
    /// Moves the texture by the camera's sideways movement times speed.
    /// </summary>
    private void Update()
    {
        var cameraPosition = m_Camera.transform.position;
        // float.MaxValue marks that no frame has been seen yet, so the first Update only records
        // the camera position; later, a move from x 2 to 5 with speed 0.1 shifts the uv x by 0.3.
        if (m_lastCameraPosition.x != float.MaxValue)
        {
            pos += (cameraPosition.x - m_lastCameraPosition.x) * speed;
            var uvRect = image.uvRect;
            image.uvRect = new Rect(pos, uvRect.y, uvRect.width, uvRect.height);
        }
        m_lastCameraPosition = cameraPosition;
    }
}
