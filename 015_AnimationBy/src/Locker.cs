using UnityEngine;

/// <summary>
/// A locker of the room: its top, its back line and its visuals' material.
/// </summary>
public class Locker : MonoBehaviour
{
    [SerializeField] private Transform m_topLocker;
    [SerializeField] private Transform m_backLine;
    [SerializeField] private Material m_visuals;

    public Transform TopLocker => m_topLocker;
    public Transform BackLine => m_backLine;
    public Material Visuals => m_visuals;
}
