using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The parking-jam scene: Horde counts the screws started in it, ScrewDrivers holds those taken out.
/// </summary>
public class ParkingJamSceneController : MonoBehaviour
{
    public static ParkingJamSceneController Instance { get; private set; }

    public int Horde;
    public readonly List<ScrewCross> ScrewDrivers = new List<ScrewCross>();

    private void Awake()
    {
        Instance = this;
    }
}
