using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The room around the bomb with its lockers.
/// </summary>
public class RoomsController : MonoBehaviour
{
    [SerializeField] private List<Locker> m_lockers = new List<Locker>();

    public static RoomsController Instance { get; private set; }

    public List<Locker> Lockers => m_lockers;

    private void Awake()
    {
        Instance = this;
    }
}
