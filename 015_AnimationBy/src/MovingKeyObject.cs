using UnityEngine;

/// <summary>
/// A key dragged by touch; From and To are the two set points it moves between.
/// </summary>
public class MovingKeyObject : MonoBehaviour
{
    public bool Focused { get; set; }
    [SerializeField] private GameObject m_keyMovingRoot;
    [SerializeField] private GameObject m_keyView;

    [SerializeField] private Vector3 m_from;
    [SerializeField] private Vector3 m_to;

    private bool m_isDrag;

    private Vector3 m_screenPosition;
    private Vector3 m_offset;

    /// <summary>
    /// Public accessors let other code change the two end points at runtime.
    /// </summary>
    public Vector3 From { get => m_from; set => m_from = value; }
    public Vector3 To { get => m_to; set => m_to = value; }
    private GameObject ReturnClickedObject(out RaycastHit hit)
    {
        hit = default;
        return default;
    }

    // Update is called once per frame
    void Update()
    {
    }
}
