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

    private int[] m_interactionArray;

    /// <summary>
    /// Public accessors let other code change the two end points at runtime.
    /// </summary>
    public Vector3 From { get => m_from; set => m_from = value; }
    public Vector3 To { get => m_to; set => m_to = value; }

    /// <summary>
    /// Where the key now stands between From and To.
    /// </summary>
    public Vector3 Position => m_keyMovingRoot.transform.localPosition;

    public MovingKeyScript.FocusSettings FocusPoint { get; set; }

    /// <summary>
    /// The state of each rod the key is moved along.
    /// </summary>
    public void SetInteractionArray(int[] array)
    {
        m_interactionArray = array;
    }

    private GameObject ReturnClickedObject(out RaycastHit hit)
    {
        GameObject target = null;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
            target = hit.collider.gameObject;
        return target;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && ReturnClickedObject(out _) == m_keyView)
        {
            // The grab keeps the key's depth and where on it the finger took it.
            m_isDrag = true;
            m_screenPosition = Camera.main.WorldToScreenPoint(m_keyMovingRoot.transform.position);
            m_offset = m_keyMovingRoot.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_screenPosition.z));
        }

        if (Input.GetMouseButtonUp(0))
            m_isDrag = false;

        if (!m_isDrag)
            return;

        // The finger's point, laid on the line from From to To and kept between them.
        var world = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_screenPosition.z)) + m_offset;
        var parent = m_keyMovingRoot.transform.parent;
        var local = parent != null ? parent.InverseTransformPoint(world) : world;
        var path = m_to - m_from;
        var t = Mathf.Clamp01(Vector3.Dot(local - m_from, path) / path.sqrMagnitude);
        m_keyMovingRoot.transform.localPosition = Vector3.Lerp(m_from, m_to, t);
    }
}
