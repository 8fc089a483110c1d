using UnityEngine;
using UnityEngine.UI;

public class BackgroundHelper : MonoBehaviour
{
    [SerializeField] private float speed;

    private float pos;
    private RawImage image;

    /// <summary>
    /// Starts at float.MaxValue so it differs from any real camera position.
    /// </summary>
    private Vector3 m_lastCameraPosition = new Vector3(float.MaxValue, 0, 0);
    [SerializeField] protected Camera m_Camera;
    
    private void Start() { }

    private void Update() { }
}
